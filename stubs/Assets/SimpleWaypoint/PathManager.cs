// Stand-in of the Simple Waypoint System's path: its waypoints in order.
using UnityEngine;

public class PathManager : MonoBehaviour
{
    public Transform[] waypoints;
}
