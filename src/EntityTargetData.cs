/*
 * Filters read by A4_TargetSystem to decide which seen units can be targeted.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RenroRex
{
    public class EntityTargetData : MonoBehaviour
    {
        public bool Dialogue;
        // 目标单位数据
        public float Range_Attack;//攻击距离 小于0时无限距离
        /// <summary>
        /// A value of 1 limits the nearest-target choice to targets a ray reaches unobstructed,
        /// whenever any exist.
        /// </summary>
        public int TargetSelet;
        public List<int> Carp_List = new List<int>();
        public List<Enum_UnitType> Type_List = new List<Enum_UnitType>();
        public List<int> Id_Need = new List<int>();
        public List<int> Id_Not = new List<int>();
    }
}
