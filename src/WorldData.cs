/*
 * Holds the world save. WorldData loads, creates, saves and deletes a WorldSaveData under the name
 * SaveWorld through C_PlayerData, and WorldSaveData carries the progress fields plus the methods
 * that change gold, mana and heroes. Those methods post ItemUpData, WorldMana or Hero messages so
 * listeners can redraw, and gold gains also add to a running total in m_SumGold. Battle attributes
 * from C_TempData scale gold gains and cap mana.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;


namespace RenroRex
{
    /// <summary>
    /// 世界数据
    /// </summary>
    public class WorldData
    {
        public WorldSaveData _Data;
        /// <summary>
        /// File name for this save, used alike by delete, save and load.
        /// </summary>
        string SaveName = "SaveWorld";
        /// <summary>
        /// 删除存档
        /// </summary>
        public void _DeleteWorldData()
        {
            // Only the stored file is removed; _Data in memory stays as it is until _IniWorldData
            // runs again.
            Game.C_PlayerData.DestroyPersistentData(SaveName);
        }
        /// <summary>
        /// 存档
        /// </summary>
        public void _SaveWorldSaveData()
        {
            Debug.Log("SaveWorldData");
            Game.C_PlayerData.SavePersistentData<WorldSaveData>(SaveName, _Data);
        }
        /// <summary>
        /// 读档
        /// </summary>
        public void _IniWorldData()
        {
            // Starts from a default struct, which the loaded file replaces when one exists.
            _Data = new WorldSaveData();
            if (Game.C_PlayerData.ExistPersistentData(SaveName))
            {
                _Data = JsonConvert.DeserializeObject<WorldSaveData>(Game.C_PlayerData.LoadPersistentData(SaveName));
                // Puts the saved seed back into C_RandSeed rather than drawing a new one.
                Game.C_RandSeed.Seed = _Data.m_Seed;
            }
            else
            {
                // A new world draws a fresh seed and stores it in the save, so later loads restore
                // that same seed.
                Game.C_RandSeed._IniSeed();
                _Data.m_Seed = Game.C_RandSeed.Seed;
                _Data.m_Skill = new Dictionary<int, SkillData>();
                _Data.m_Follow = new Dictionary<int, HeroData>();
                _Data.m_SeletFairy = new Dictionary<int, int>();
                _Data.m_MailBox = new Dictionary<int, int>();
                _Data.m_Level = new LevelData(1, 1);
                // Hero 1 becomes the first follower; this comes after m_Follow is created because
                // GetNewHero adds to it.
                _Data.GetNewHero(1);
                //初始技能
                _Data.m_Skill.Add(1, new SkillData(1, 1));
                _Data.m_Skill.Add(10, new SkillData(10, 0));
                _Data.m_Skill.Add(11, new SkillData(11, 0));
                _Data.m_Skill.Add(12, new SkillData(12, 0));
                _Data.m_Skill.Add(13, new SkillData(13, 0));
                _Data.m_Skill.Add(20, new SkillData(20, 1));
                _Data.m_Skill.Add(21, new SkillData(21, 1));
                _Data.m_Skill.Add(22, new SkillData(22, 1));

                _Data.m_Mana = 100f;
                _Data.m_Gold = 0f;
                _Data.m_World_Att = new Dictionary<int, double>();

                // Every attribute index below Enum_Battle_Att.End gets an entry of 0, so reading
                // any attribute by key finds one; the lines after set the non-zero defaults.
                for (int i = 0; i < (int)Enum_Battle_Att.End; i++)
                {
                    _Data.m_World_Att.Add(i, 0f);
                }
                _Data.m_World_Att[(int)Enum_Battle_Att.P_ManaMax] = 100f;
                _Data.m_World_Att[(int)Enum_Battle_Att.P_ManaAdd] = 1f;
                _Data.m_World_Att[(int)Enum_Battle_Att.P_KillManaAdd] = 2f;
                _Data.m_World_Att[(int)Enum_Battle_Att.P_BossTime] = 30f;
                _Data.m_World_Att[(int)Enum_Battle_Att.M_Chess] = 0.5f;
                _Data.m_World_Att[(int)Enum_Battle_Att.M_SwordBase] = 1f;
                _Data.m_World_Att[(int)Enum_Battle_Att.M_SwordMax] = 10f;
                _Data.m_World_Att[(int)Enum_Battle_Att.M_UnityBase] = 1f;
                _Data.m_World_Att[(int)Enum_Battle_Att.M_UnityMax] = 10f;
                _Data.m_World_Att[(int)Enum_Battle_Att.M_BlessBase] = 1f;
                _Data.m_World_Att[(int)Enum_Battle_Att.M_BlessMax] = 10f;
                _Data.m_World_Att[(int)Enum_Battle_Att.M_FuriousBase] = 1f;
                _Data.m_World_Att[(int)Enum_Battle_Att.M_FuriousMax] = 10f;
                // Saving straight away means the next call finds the file and takes the load
                // branch.
                _SaveWorldSaveData();
            }
        }
    }

    #region 世界存档

    /// <summary>
    /// 世界存档
    /// </summary>

    [Serializable]
	public struct WorldSaveData
	{
		//世界ID
		public int m_WorldId;
		//关卡ID
		public LevelData m_Level;
		//神杯
		public bool m_Grail;
        //金币
        public Double m_Gold;

        public Double m_Mana;

        //设定随机数
        public UInt64 m_Seed;

        public Dictionary<int,int> m_SeletFairy;

        #region 技能-手动
        //技能魔晶
        public double m_SumGold;
        /// <summary>
        /// 主动技能
        /// </summary>
        public Dictionary<int, SkillData> m_Skill;
        #endregion
        #region ☺英雄数据-手动
        //跟随的英雄Id
        public Dictionary<int, HeroData> m_Follow;


        //世界属性
        public Dictionary<int, double> m_World_Att;
        //邮箱数量统计
        public Dictionary<int, int> m_MailBox;

        #endregion

        #region ☺球
        /// <summary>
        /// 花费金币
        /// </summary>
        /// <param name="val"></param>
        public void C_Gold_Cost(double val)
        {
            // Zero or negative amounts return early with no change and no message.
            if (val <= 0)
            {
                return;
            }
            m_Gold -= val;
            Game.C_MsgEvent.SendMessage(EnumEvenKey.ItemUpData, new EvenK_V("CostGold", 0));
            if (m_Gold > m_SumGold * 1.1f)
            {
                m_Level.m_Id = 1;
            }
        }
        /// <summary>
        /// 获取金币
        /// </summary>
        /// <param name="num">数量</param>
        /// <param name="Show">是否显示</param>
        public double C_Gold_Get(int num, bool Show = false, bool OutAward = false)
        {
            //取值
            int v_LevelId = Game.C_PlayerData._World._Data.m_Level.m_Id;
            // Gold scales with the current level's monster HP: num times MonsterHp times 0.01,
            // times 1 plus I_GoldAll, and also times 1 plus I_GoldOutLine when OutAward is true.
            // For example, num 5 with HP 300 gives 15, and I_GoldAll 0.2 raises that to 18.
            // Results under 1000 are rounded up with a floor of 1, so 0.3 gives 1 and 12.4 gives
            // 13; larger results keep their fraction.
            double v_Result = (num * Function_World.MonsterHp(v_LevelId) * 0.01f);
            v_Result *= (1 + Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.I_GoldAll));
            //外场加成
            if (OutAward)
            {
                v_Result *= (1 + Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.I_GoldOutLine));
            }
            //向上取整
            if (v_Result < 1000) { v_Result = Math.Max(1, Math.Ceiling(v_Result)); }
            //存档
            if (!Show)
            {
                // With Show true the amount is only computed and returned; gold, m_SumGold and the
                // messages are left untouched.
                m_Gold += v_Result;
                //根据是否显示
                if (Game.C_SetData.GoldGetShow)
                {
                    Game.C_UI._ShowAtt(Vector2.zero, (int)Enum_Battle_Att.I_GoldAll, v_Result);
                    Game.C_UI._ShowItem(Vector2.zero, "Gold");
                }
                Game.C_MsgEvent.SendMessage(EnumEvenKey.ItemUpData, new EvenK_V("GetGold", 0));
                m_SumGold += v_Result;
            }
            return v_Result;
        }
        public void C_Gold_Get(Vector3 pos, int monsterClass)
        {
            // Per-kill gold is 1% of the monster HP for this level and class. Class 1 is
            // multiplied by 100 and uses I_GoldBox, class 0 uses I_GoldMonster, and any other
            // class uses I_GoldBoss, each on top of I_GoldAll. Rounding matches the other
            // overload.
            double v_Result = (Function_World.MonsterHp(Game.C_PlayerData._World._Data.m_Level.m_Id, monsterClass) * 0.01f);
            if (monsterClass == 1) { v_Result *= 100f; }
            v_Result *= (1 + Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.I_GoldAll));
            if (monsterClass == 0)
            {
                v_Result *= (1 + Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.I_GoldMonster));
            }
            else if (monsterClass == 1)
            {
                v_Result *= (1 + Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.I_GoldBox));
            }
            else
            {
                v_Result *= (1 + Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.I_GoldBoss));
            }
            //向上取整
            if (v_Result < 1000) { v_Result = Math.Max(1, Math.Ceiling(v_Result)); }
            //存档
            m_Gold += v_Result;
            //根据是否显示
            if (Game.C_SetData.GoldGetShow)
            {
                Game.C_UI._ShowAtt(pos, (int)Enum_Battle_Att.I_GoldAll, v_Result);
                Game.C_UI._ShowItem(pos, "Gold");
            }
            Game.C_MsgEvent.SendMessage(EnumEvenKey.ItemUpData, new EvenK_V("GetGold", 0));
            m_SumGold += v_Result;
        }
        /// <summary>
        /// 花费魔晶
        /// </summary>
        /// <param name="val"></param>
        public void C_Mana_Cost(Double val)
        {
            // Subtracts val as given and posts a WorldMana CostMana message.
            m_Mana -= val;
            Game.C_MsgEvent.SendMessage(EnumEvenKey.WorldMana, new EvenK_V("CostMana", 0));
        }
        /// <summary>
        /// 获取魔晶
        /// </summary>
        /// <param name="val">数量</param>
        public void C_Mana_Get(Double val)
        {
            if (val <= 0)
            {
                return;
            }
            // The sum is capped at P_ManaMax from the battle attributes; for example 95 plus 10
            // with a max of 100 leaves 100.
            m_Mana += val;
            //限制
            m_Mana = Math.Min(Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.P_ManaMax), m_Mana);
            Game.C_MsgEvent.SendMessage(EnumEvenKey.WorldMana, new EvenK_V("GetMana", 0));
        }
        #endregion

        #region ☺英雄数据
        /// <summary>
        /// 获取新英雄
        /// </summary>
        /// <param name="cfgId"></param>
        public void GetNewHero(int cfgId)
        {
            //获取数量
            int v_Num = Game.C_PlayerData._World._Data.m_Follow.Count + 1;
            //添加
            m_Follow.Add(cfgId, new HeroData(cfgId, v_Num));
            //学习第一个技能
            int v_SkillId = Game.C_CfgData.DataCfg_Hero[cfgId].HeroSkill[0];
            // Dictionary.Add throws if cfgId is already in m_Follow. The number passed to HeroData
            // is the follower count plus one, and the hero's first configured skill is learned at
            // once.
            m_Follow[cfgId].HeroSkillLearn(v_SkillId);
            //通信
            Game.C_MsgEvent.SendMessage(EnumEvenKey.Hero, new EvenK_V("GetNewHero", cfgId));
            // Each new hero is saved straight away, including hero 1 during the first
            // _IniWorldData, which saves again at its end.
            Game.C_PlayerData._World._SaveWorldSaveData();
        }
        #endregion
	}
    #endregion
}
