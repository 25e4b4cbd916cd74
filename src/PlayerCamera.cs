using UnityEngine;

/// <summary>
/// Follows the player's car: each frame it stands _distance behind and _height above the car and looks at
/// it. GamePlay sets both from cameraP when the level loads.
/// </summary>
public class PlayerCamera : MonoBehaviour
{
    public static float _distance;
    public static float _height;

    void LateUpdate()
    {
        Transform car = ParkingTrigger.PlayerCar.transform;
        transform.position = car.position - car.TransformDirection(Vector3.forward) * _distance + new Vector3(0, _height, 0);
        transform.LookAt(car);
    }
}
