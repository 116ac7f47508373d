// Stand-ins for the asset-store plug-ins: the joystick and the car controller keep only the flags
// that the game sets; the touch library gives Finger.cs the types it is built on.
using UnityEngine;

public class ETCJoystick : MonoBehaviour
{
    public bool activated = true, visible = true;
}

public class RCCCarControllerV2 : MonoBehaviour
{
    public bool steeringWheelControl, useAccelerometerForSteer;
}

namespace HedgehogTeam.EasyTouch
{
    public class BaseFinger { }

    public class EasyTouch
    {
        public enum GestureType { None }
        public enum SwipeDirection { None }
    }
}
