/*
 * Awake copies the inspector list into a static anyone can read.
 */
using UnityEngine;

public class AI_POINTS : MonoBehaviour
{
    public static Transform[] points_list_static;
    public Transform[] points_list;

    void Awake()
    {
        points_list_static = points_list;
    }
}
