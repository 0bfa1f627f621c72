// Stand-in of the third-person orbit camera package: orbits its player by the mouse axes.
using UnityEngine;

public class ThirdPersonOrbitCamBasic : MonoBehaviour
{
    public Transform player;
    public Vector3 pivotOffset = new Vector3(0f, 1.7f, 0f);
    public Vector3 camOffset = new Vector3(0f, 0.5f, -3f);
    public float minVerticalAngle = -60f;
    public float maxVerticalAngle = 30f;
    public static float Y_ROTZ;
    float angleV;

    void Start()
    {
        Y_ROTZ = player.eulerAngles.y;
    }

    void LateUpdate()
    {
        // statics_ holds the look speeds, which the hero lowers while aiming.
        Y_ROTZ += Input.GetAxis("Mouse X") * statics_.INPUT_X;
        angleV = Mathf.Clamp(angleV + Input.GetAxis("Mouse Y") * statics_.INPUT_Y, minVerticalAngle, maxVerticalAngle);
        Quaternion aim = Quaternion.Euler(-angleV, Y_ROTZ, 0f);
        transform.rotation = aim;
        transform.position = player.position + Quaternion.Euler(0f, Y_ROTZ, 0f) * pivotOffset + aim * camOffset;
    }

    public void SetFOV(float customFOV)
    {
        GetComponent<Camera>().fieldOfView = customFOV;
    }
}
