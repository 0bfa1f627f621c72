// Stand-in of the standard assets' SmoothFollow camera: eases toward its target's position and rotation.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float damping = 5f;

    public void SetTarget(Transform newTarget)
    {
        target = newTarget;
    }

    void LateUpdate()
    {
        if (!target)
            return;
        transform.position = Vector3.Lerp(transform.position, target.position, damping * Time.deltaTime);
        transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, damping * Time.deltaTime);
    }
}
