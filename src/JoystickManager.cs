/*
 * Turns joystick events into movement orders for one unit. IniMoveTarget binds the unit and its
 * EntityBaseData; until then both handlers return at once. A drag turns the unit to the stick's
 * angle and sets Move with the Move animation, which AnimatorPlay then plays. Release returns it
 * to Normal and Idle.
 */
using UnityEngine;

namespace RenroRex
{
public class JoystickManager : MonoBehaviour
{
    public Joystick joystick;

    private Transform MoveTarget;
    private EntityBaseData MoveTargetBaseData;
    // Use this for initialization

    void Start()
    {
        joystick.OnTouchMove += OnJoystickMove;
        joystick.OnTouchUp += OnJoystickUp;
    }
    public void IniMoveTarget(Transform target)
    {
        MoveTarget = target;
        MoveTargetBaseData = target.GetComponent<EntityBaseData>();
    }
    void OnJoystickMove(JoystickData joystickData)
    {
        if (MoveTarget == null)
        {
            return ;
        }

        // A drag cuts an attack short, while units in any other state ignore the stick.
        if (MoveTargetBaseData.M_State == Enum_Unit_State.Normal || MoveTargetBaseData.M_State == Enum_Unit_State.Attack)
        {
            MoveTargetBaseData.M_State = Enum_Unit_State.Move;
        }
        if (MoveTargetBaseData.M_State != Enum_Unit_State.Move)
        {
            return;                                          //如果不是移动状态直接返回
        }
        // Only yaw comes from the stick; pitch and roll are zeroed.
        MoveTarget.eulerAngles = new Vector3(0, joystickData.angle360, 0);

        MoveTargetBaseData.M_Order = Enum_Unit_State.Move;
        MoveTargetBaseData.M_State = Enum_Unit_State.Move;
        MoveTargetBaseData.M_AnimState = Enum_UnitAnim.Move;
    }
    void OnJoystickUp()
    {
        if (MoveTarget == null)//关卡过关后为释放
        {
            return;
        }

        // The order resets on every release, but the state only from Move or Attack, so other
        // states run on.
        MoveTargetBaseData.M_Order = Enum_Unit_State.Normal;
        if (MoveTargetBaseData.M_State == Enum_Unit_State.Move || MoveTargetBaseData.M_State == Enum_Unit_State.Attack)
        {
            MoveTargetBaseData.M_State = Enum_Unit_State.Normal;
            MoveTargetBaseData.M_AnimState = Enum_UnitAnim.Idle;
        }
    }
}
}
