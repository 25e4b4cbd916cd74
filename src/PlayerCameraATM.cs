/// <summary>
/// The second follow camera, on cam_[1]. It follows the car the same way as PlayerCamera and shares its
/// _distance and _height.
/// </summary>
public class PlayerCameraATM : PlayerCamera
{
}
