// Stand-in of the minimap package's canvas: the transform the map centres on.
using UnityEngine;

public class MapCanvasController : MonoBehaviour
{
    public Transform playerTransform;

    public void ChangeTarget(Transform target)
    {
        playerTransform = target;
    }
}
