/*
 * Turns OriginTransform about its up axis by the virtual horizontal axis, at RotationSpeed degrees
 * per second at full deflection.
 */
using UnityEngine;

namespace Examples.Scenes.TouchpadCamera
{
    public class RotateCamera : MonoBehaviour {
        public Transform OriginTransform;
        public float RotationSpeed = 15f;

        public void Update()
        {
            var axis = CnControls.CnInputManager.GetAxis("Horizontal");
            OriginTransform.Rotate(Vector3.up, axis*Time.deltaTime*RotationSpeed);
        }
    }
}
