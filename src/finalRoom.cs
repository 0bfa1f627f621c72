using UnityEngine;

/// <summary>
/// Level 5's last room: its enemies come in at "final1", and the machine is reachable once all
/// of them are dead.
/// </summary>
public class finalRoom : MonoBehaviour
{
    public GameObject[] enemies;
    public GameObject machine;
    int deadCount;
    bool ended;

    public void Start1()
    {
        for (int i = 0; i < enemies.Length; i++)
        {
            enemies[i].SetActive(true);
        }
    }

    public void checkEnemy()
    {
        deadCount++;
        if (deadCount >= enemies.Length)
        {
            machine.SetActive(true);
        }
    }

    public void endMachine()
    {
        if (!ended)
        {
            ended = true;
            GameObject.Find("GameController").GetComponent<GamePlayController>().NEXTXXX5();
        }
    }
}
