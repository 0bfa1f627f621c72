using UnityEngine;

public class pkgCam3 : MonoBehaviour
{
    public GameObject cam;

    public void init()
    {
        // Shows the camera sequence; the enemies surrender and the level is won after it.
        cam.SetActive(true);
        GameObject.Find("GameController").GetComponent<GamePlayController>().surrenderW();
    }
}
