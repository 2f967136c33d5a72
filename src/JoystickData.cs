/*
 * Angle and power values a joystick move reports to JoystickManager.
 */
namespace RenroRex
{
public class JoystickData
{
    public float radians;
    public float angle;
    public float angle360;
    public float power;
}
}
