using UnityEngine;

/// <summary>
/// Control panels by mode: controls[0] on foot (1), controls[1] in the car (2), controls[2] at the
/// ATM (3).
/// </summary>
public class GamePlayUIController : MonoBehaviour
{
    public static int playerMode = 1;
    public static bool isStart;
    public GameObject[] controls;

    public void ShowControls()
    {
        for (int i = 0; i < controls.Length; i++)
        {
            controls[i].SetActive(i == playerMode - 1);
        }
        // The run counts as started while controls show, and the swimmers take control with it.
        isStart = true;
        GamePlayController.PRO_CONTROL = true;
        GamePlayController.AI_CONTROL = true;
    }

    public void HideControls()
    {
        for (int i = 0; i < controls.Length; i++)
        {
            controls[i].SetActive(false);
        }
        isStart = false;
        GamePlayController.PRO_CONTROL = false;
        GamePlayController.AI_CONTROL = false;
    }
}
