using UnityEngine;

namespace RenroRex
{
    /// <summary>
    /// Movement buffs: speed change, frozen and fly flags, each with its own remaining time.
    /// </summary>
    public class BuffMoveData : MonoBehaviour
    {
        /// <summary>
        /// 峈桥雄氝樓折苤
        /// </summary>
        public bool IsMove;
        /// <summary>
        /// 氝樓折苤蛁
        /// </summary>
        public float Delta_Speed;
        /// <summary>
        /// 氝樓折苤潔
        /// </summary>
        public float MoveLeftTime;

        /// <summary>
        /// 凳苤
        /// </summary>
        public bool IsFrozen;
        /// <summary>
        /// 壺昳折苤
        /// </summary>
        public bool IsFly;
        /// <summary>
        /// 氝樓折苤譆
        /// </summary>
        public Enum_Unit_State Delta_State;
        /// <summary>
        /// 凳苤瑩珋潔
        /// </summary>
        public float FrozenLeftTime;

        /// <summary>
        /// 壺昳瑩珋潔
        /// </summary>
        public float FlyLeftTime;
    }
}
