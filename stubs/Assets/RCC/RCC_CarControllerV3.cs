// Stand-in of the Realistic Car Controller's car: drives from the Vertical and Horizontal axes while canControl is set.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
    public float maxspeed = 20f;
    public float steerAngle = 40f;

    void FixedUpdate()
    {
        if (!canControl)
            return;
        float throttle = Input.GetAxis("Vertical");
        if (throttle != 0f)
        {
            transform.Rotate(0f, Input.GetAxis("Horizontal") * steerAngle * Time.deltaTime, 0f);
        }
        transform.Translate(Vector3.forward * throttle * maxspeed * Time.deltaTime);
    }
}
