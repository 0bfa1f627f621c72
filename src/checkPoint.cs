/*
 * Holds only a static checkpoint count shared by every instance.
 */
using UnityEngine;

public class checkPoint : MonoBehaviour
{
    public static int number_of_checkpoints;
}
