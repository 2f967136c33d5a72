using UnityEngine;

namespace RenroRex
{
    /// <summary>
    /// Jump or knockback motion state; M_LastState holds the state to return to afterwards.
    /// </summary>
    public class BuffJumpData : MonoBehaviour
    {
        /// <summary>
        /// Z鰓揣醴梗
        /// </summary>
        public float M_Speed_Z;
        /// <summary>
        /// Y鰓揣醴梗
        /// </summary>
        public float M_Speed_Y;
        /// <summary>
        /// 笢橢醴梗
        /// </summary>
        public float M_JumpSpeed_G;
        /// <summary>
        /// 時潔
        /// </summary>
        public float M_Time;
        /// <summary>
        /// 奻炵怀堤ㄩㄗ悜彆ㄘҰㄗ數
        /// </summary>
        public Enum_Unit_State M_LastState;
        public bool M_Pass;
    }
}
