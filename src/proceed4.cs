/*
 * Its init activates the portal object given in the inspector.
 */
using UnityEngine;

public class proceed4 : MonoBehaviour
{
    public GameObject portal;

    public void init()
    {
        portal.SetActive(true);
    }
}
