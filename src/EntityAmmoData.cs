using UnityEngine;

namespace RenroRex
{
    /// <summary>
    /// Ammo counters for a unit: current number, number needed and trigger and destroy settings.
    /// </summary>
    public class EntityAmmoData : MonoBehaviour
    {
        /// <summary>
        /// 菮燴菮菉
        /// </summary>
        public int M_SelfTrigger;
        /// <summary>
        /// 菮燴厒
        /// </summary>
        public int M_Num;
        /// <summary>
        /// 菮燴敕渕
        /// </summary>
        public int M_NumNeed;
        /// <summary>
        /// 鞫刻狟埭
        /// </summary>
        public int M_AutoDestroy;
    }
}
