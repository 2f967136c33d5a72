/*
 * Holds, as plain public fields on a Unity component, a float time value, a dictionary of double
 * values keyed by int, and a list of BuffData entries.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RenroRex
{
    public class BuffAttData : MonoBehaviour
    {
        /// <summary>
        /// 夼扂奀潔
        /// </summary>
        public float m_Updata_Time;
        /// <summary>
        /// 缂昢鏃乱离
        /// </summary>
        public Dictionary<int, double> m_Att_Data = new Dictionary<int, double>();
        /// <summary>
        /// 鏃乱伎
        /// </summary>
        public List<BuffData> m_ListBuff = new List<BuffData>();
    }
}
