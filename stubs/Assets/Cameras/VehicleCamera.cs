// Stand-in of the vehicle camera package: follows its target from behind at distance and height, pitched by Angle.
using UnityEngine;

public class VehicleCamera : MonoBehaviour
{
    public Transform target;
    public float distance = 6f;
    public float height = 2f;
    public float Angle = 10f;

    void LateUpdate()
    {
        if (!target)
            return;
        transform.position = target.position - target.forward * distance + Vector3.up * height;
        transform.rotation = Quaternion.Euler(Angle, target.eulerAngles.y, 0f);
    }
}
