/*
 * Probe settings read by A3_ViewSystem. Any range below 0.01 turns that probe off, and for the box
 * only M_Box_Range_X is checked.
 */
using UnityEngine;

namespace RenroRex
{
    public class EntityViewData : MonoBehaviour
    {
        //视野范围数据
        public int M_Sphere_Type;//球范围探测 探测单位类型 0敌方单位 1我方单位 2射线球探测
        public float M_Sphere_Range;
        public float M_Ray_Range;
        public float M_Box_Range_X;
        public float M_Box_Range_Z;

        public float M_TimeNow;
        public float M_TimeMax;
    }
}
