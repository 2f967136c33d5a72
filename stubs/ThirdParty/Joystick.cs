// Stands in for the asset-store virtual joystick script: only the events the game subscribes to.
// Nothing drives it here, so they are never raised.
using System;
using UnityEngine;
using RenroRex;

public class Joystick : MonoBehaviour
{
#pragma warning disable 67
    public event Action<JoystickData> OnTouchMove;
    public event Action OnTouchUp;
#pragma warning restore 67
}
