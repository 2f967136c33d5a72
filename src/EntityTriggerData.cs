/*
 * Trigger settings for a skill: counts bounding how often it fires and lists describing which
 * units qualify, held as public fields with no logic of their own.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RenroRex
{
    /* 触发系统相关 */
    public class EntityTriggerData : MonoBehaviour
    {
        //技能触发方式
        public int TriggerType;
        public int AmmoNumRe;//使用子弹的间隔为0时 技能触发间隔
        public int TriggerNum;//基础触发次数
        public int TriggerCont;//触发累加
        public int TriggerNumMax;//最多触发次数

        public List<int> Carp_List = new List<int>();
        public List<Enum_UnitType> Type_List = new List<Enum_UnitType>();
        public List<int> Class_List = new List<int>();
        public List<int> CfgId_List = new List<int>();
        public List<int> Id_Need = new List<int>();
        public List<int> Id_Not = new List<int>();
    }
}
