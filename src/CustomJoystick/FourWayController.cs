/*
 * Snaps analog stick input to one of four camera-relative directions and moves the object along it
 * each frame. Awake caches the main camera's transform, which Update then uses to turn the chosen
 * local direction into world space.
 */
using UnityEngine;

namespace CustomJoystick
{
    public class FourWayController : MonoBehaviour
    {
        private Transform _mainCameraTransform;

        private Vector3[] directionalVectors =
        {
            Vector3.forward,
            Vector3.back,
            Vector3.right,
            Vector3.left
        };

        private void Awake()
        {
            _mainCameraTransform = Camera.main.transform;
        }

        private void Update()
        {
            var inputDir = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), 0, CnControls.CnInputManager.GetAxis("Vertical"));
            // Squared input length below 1e-05 counts as a centred stick, so nothing moves.
            if (inputDir.sqrMagnitude < 1e-05f)
            {
                return;
            }

            var closest = directionalVectors[0];
            var closestDot = Vector3.Dot(inputDir, closest);
            // Keeps the direction with the largest dot product. For input (0.6, 0, 0.8), forward
            // scores 0.8 and right scores 0.6, so forward wins; on a tie the earlier entry stays.
            for (var i = 1; i < directionalVectors.Length; i++)
            {
                var dot = Vector3.Dot(inputDir, directionalVectors[i]);
                if (dot > closestDot)
                {
                    closest = directionalVectors[i];
                    closestDot = dot;
                }
            }

            var dir = _mainCameraTransform.TransformDirection(closest);
            dir.y = 0; // We don't want this to move us in the air.
            dir.Normalize();
            // The direction is normalized and scaled by deltaTime, so speed is one unit per second
            // whatever the stick deflection.
            transform.position += dir*Time.deltaTime;
        }
    }
}
