using UnityEngine;

/// <summary>
/// A box that opens when its guard dies; only the box chosen to hold the map shows it.
/// </summary>
public class mapInBox : MonoBehaviour
{
    public bool consistMap;
    public GameObject lid;
    public GameObject map;

    public void OPEN_NOW()
    {
        lid.SetActive(false);
        if (consistMap)
        {
            map.SetActive(true);
        }
    }
}
