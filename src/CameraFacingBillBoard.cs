/*
 * Each frame, turns this object to match the main camera's rotation so it faces the view with the
 * same up direction; the camera is found in Start by the MainCamera tag.
 */
using UnityEngine;

public class CameraFacingBillBoard : MonoBehaviour {
public Camera main_Camera;
void Start()
{
    main_Camera = GameObject.FindWithTag("MainCamera").transform.GetComponent<Camera>();
}
        void Update()
    {
        transform.LookAt(transform.position + main_Camera.transform.rotation *Vector3.forward,
            main_Camera.transform.rotation * Vector3.up);
    }
}
