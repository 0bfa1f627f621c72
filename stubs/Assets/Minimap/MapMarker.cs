// Stand-in of the minimap package's marker: whether the object shows on the map.
using UnityEngine;

public class MapMarker : MonoBehaviour
{
    public bool isActive = true;
}
