using UnityEngine;

public class heroStates : MonoBehaviour
{
    public static GameObject player;
    public static GameObject enemySoundManager;
    public GameObject soundManager;

    void Awake()
    {
        // Copies the hero and the inspector sound object to statics the enemies read in Start.
        player = gameObject;
        enemySoundManager = soundManager;
    }
}
