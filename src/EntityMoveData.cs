/*
 * B2_AutoMoveSystem lets a unit chase its seen target only when TargetMove is true.
 */
using UnityEngine;
namespace RenroRex
{
    public class EntityMoveData : MonoBehaviour
    {
        public bool Slip;//是否扩散
        public int Type;//阵型
        public bool TargetMove;//跟随目标移动
        public float Speed;
        public float FlySpeed;//飞机移动速度
    }
}
