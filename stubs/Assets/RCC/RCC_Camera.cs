// Stand-in of the Realistic Car Controller's camera: follows playerCar from behind.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
    public float distance = 6f;
    public float height = 2f;

    void LateUpdate()
    {
        if (!playerCar)
            return;
        transform.position = playerCar.position - playerCar.forward * distance + Vector3.up * height;
        transform.LookAt(playerCar);
    }
}
