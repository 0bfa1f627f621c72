using UnityEngine;

/// <summary>
/// chasers[N-1] holds level N's chasers.
/// </summary>
public class chaseManager : MonoBehaviour
{
    public GameObject[] chasers;

    public void level_init_ALL()
    {
        chasers[playerPrefz.getCurrentLevel() - 1].SetActive(true);
    }
}
