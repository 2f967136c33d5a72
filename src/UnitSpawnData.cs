/*
 * Holds spawn data on a GameObject: a Uid counter starting at 1, lists of UnitIniData and
 * ChilleIniData entries, and an array of transforms.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RenroRex
{
    /* 单位生成数据 */
    public class UnitSpawnData : MonoBehaviour
    {
        //总单位数 单位id
        public int Uid = 1;

        public List<UnitIniData> List_UnitSpawn = new List<UnitIniData>();
        public List<ChilleIniData> List_ChilleSpawn = new List<ChilleIniData>();

        public Transform[] m_BattleTra;
    }
}
