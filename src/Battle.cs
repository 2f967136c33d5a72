/*
 * Keeps the player's battle stats as four tables keyed by Enum_Battle_Att: artifact, hero and
 * skill-buff bonuses, plus the world stats in C_PlayerData._World. Ini_Battle_Att must run once
 * before any read. It borrows the buff table and buff list from the BuffAttData component on the
 * object tagged TagWorldBuff, zero-fills every stat, then rebuilds the artifact table. C_AddBuff
 * and C_ArtifactUpData change the tables, and both getters add the four sources for one stat.
 */
using static RenroRex.Game;
using System.Collections.Generic;
using UnityEngine;

namespace RenroRex
{
    public class Battle
    {
        public int AdsId = 0;//0概率掉落其他的广告。1可以掉落其他广告道具鬼婆

        //战斗开始停止一切怪物操作
        public bool Pause = false;
        //释放技能锁
        public bool EffectLock = false;
        //等待Boss出生锁
        public bool BossWaitLock = false;
        //切换场景锁
        public bool MoveSceneLock = false;
        //技能Buff属性
        public Dictionary<int, double> m_Att_Buff = null;
        //神器属性
        public Dictionary<int, double> m_Att_Artifact = new Dictionary<int, double>();
        //英雄
        public Dictionary<int, double> m_Att_Hero = new Dictionary<int, double>();
        /// <summary>
        /// The same list object the BuffAttData component holds, so buffs added here also appear in
        /// that component's list.
        /// </summary>
        private List<BuffData> m_ListBuff;
        public void Ini_Battle_Att()
        {
            GameObject tag = GameObject.FindGameObjectWithTag("TagWorldBuff");
            // Shares the component's dictionary rather than copying it, so C_AddBuff also changes
            // the component's data.
            m_Att_Buff = tag.transform.GetComponent<BuffAttData>().m_Att_Data;
            m_ListBuff = tag.transform.GetComponent<BuffAttData>().m_ListBuff;
            // Add throws on an existing key, so this method must run only once per Battle, and the
            // borrowed buff table must not already hold these keys.
            for (int i = 0; i < (int)Enum_Battle_Att.End; i++)
            {
                m_Att_Artifact.Add(i, 0);
            }
            for (int i = 0; i < (int)Enum_Battle_Att.End; i++)
            {
                m_Att_Hero.Add(i, 0);
            }
            for (int i = 0; i < (int)Enum_Battle_Att.End; i++)
            {
                m_Att_Buff.Add(i, 0);
            }
            // Replaces the zeros just written with the current artifact totals.
            C_ArtifactUpData();
        }
        public void C_AddBuff(BuffData buff)
        {
            // A stat's buff total is the running sum of every buff value added for it; the key
            // exists because Ini_Battle_Att zero-filled all stats.
            m_Att_Buff[(int)buff.m_AttType] += buff.m_AttVal;
            m_ListBuff.Add(buff);
        }
        public double C_GetAtt_Double(Enum_Battle_Att att)
        {
            // A missing key in any source is logged and makes the whole result 0 rather than a
            // partial sum.
            if (!C_PlayerData._World._Data.m_World_Att.ContainsKey((int)att))
            {
                Debug.Log(att);
                return 0;
            }
            if (!m_Att_Artifact.ContainsKey((int)att))
            {
                Debug.Log(att);
                return 0;
            }
            if (!m_Att_Hero.ContainsKey((int)att))
            {
                Debug.Log(att);
                return 0;
            }
            if (!m_Att_Buff.ContainsKey((int)att))
            {
                Debug.Log(att);
                return 0;
            }
            return m_Att_Artifact[(int)att] + m_Att_Hero[(int)att] + m_Att_Buff[(int)att] + C_PlayerData._World._Data.m_World_Att[(int)att];

        }

        /// <summary>
        /// Unlike C_GetAtt_Double there are no key checks here, so a stat missing from any table
        /// throws KeyNotFoundException.
        /// </summary>
        public int C_GetAtt_Int(Enum_Battle_Att att)
        {
            //返点圆整
            double Val = m_Att_Artifact[(int)att] + m_Att_Hero[(int)att] + m_Att_Buff[(int)att] + C_PlayerData._World._Data.m_World_Att[(int)att];
            return DoubleToInt(Val);
        }

        public void C_ArtifactUpData()
        {
            // Clearing and refilling makes this a full rebuild, so calling it again after an
            // artifact levels up does not count old levels twice.
            m_Att_Artifact.Clear();
            for (int i = 0; i < (int)Enum_Battle_Att.End; i++)
            {
                m_Att_Artifact.Add(i, 0);
            }
            foreach (var Kv in C_PlayerData._Play._Data.m_Artifact)
            {
                Cfg_Artifact _Artifact = C_CfgData.DataCfg_Artifact[Kv.Value.M_CfgId];
                //通用是40
                m_Att_Artifact[(int)Enum_Battle_Att.B_AllDamage] += _Artifact.UpAtt * Kv.Value.M_Level;

                // The second bonus goes to the stat named by the config row; for example
                // UpAtt2_Vall 0.5 at level 4 adds 2 to that stat.
                m_Att_Artifact[_Artifact.UpAtt2_Type] += _Artifact.UpAtt2_Vall * Kv.Value.M_Level;
            }
            // Listeners hear about the change only after the rebuild is complete.
            C_MsgEvent.SendMessage(EnumEvenKey.BattleAttUpData, new EvenK_V("ArtifactAtt", 0));
        }

        //四舍五入方法
        private int DoubleToInt(double val)
        {
            // Rounds half away from zero: 2.5 gives 3, 2.4 gives 2 and -2.5 gives -3.
            if (val >= 0)
            {
                return (int)(val + 0.5);
            }
            else
            {
                return (int)(val - 0.5);
            }
        }
    }


}
