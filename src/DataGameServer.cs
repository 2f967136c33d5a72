/*
 * Holds the hero, level and skill records and the rules that act on them. It reads config tables
 * and player and world save data through the static Game hub and announces changes through
 * Game.C_MsgEvent. HeroData prices levels and skills from config curves, charges gold, unlocks
 * skill slots by level and computes displayed damage through a chain of multipliers. LevelData is
 * a small state machine: clears move Normal toward Boss, a Boss win or a story ending moves the
 * scene on, and a Boss loss falls back to Repeat. Most of its transitions save world and player
 * data before broadcasting. SkillData spends gold to level a skill and mana to turn it into timed
 * buffs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace RenroRex
{
    /// <summary>
    /// Timed attribute modifier handed to Game.C_TempData.Battle.C_AddBuff; SkillUes builds these
    /// with the skill's duration and save id 0.
    /// </summary>
    public class BuffData//Buff数据
    {
        public float m_Time;
        public Enum_Battle_Att m_AttType;
        public double m_AttVal;
        public int m_SaveId;
        public BuffData(float _time,Enum_Battle_Att _attType,double _attVal,int _saveId)
        {
            m_Time = _time;
            m_AttType = _attType;
            m_AttVal = _attVal;
            m_SaveId = _saveId;
        }
    }
    [Serializable]
    public struct AreaUnit  //区域Unity数据
    {
        public int M_id;
        public Vector3 M_Pos;
        public Vector3 M_Rot;
        public AreaUnit(int _id, Vector3 _Pos, Vector3 _Rot)
        {
            M_id = _id;
            M_Pos = _Pos;
            M_Rot = _Rot;
        }
    }
    [Serializable]
    public class HeroData
    {
        public int M_CfgId;
        public int M_IndexId;
        public int M_Level;
        public int M_Medal;
        /// <summary>
        /// Attribute bonuses keyed by integer attribute id. HeroSkillLearn adds to them with +=,
        /// which on a Dictionary throws for a key not seeded here, and HeroDamage reads one of them
        /// per attack type.
        /// </summary>
        public Dictionary<int,double> M_HeroAtt;
        public List<int> M_HeroSkill;
        /// <summary>
        /// Skill ids unlocked by level but not yet learned; HeroSkillLearn moves an id from here
        /// into M_HeroSkill.
        /// </summary>
        public List<int> M_LearnSkill;
        public HeroData(int cfgId,int indexId,int level = 1,int medal = 0)
        {
            M_CfgId = cfgId;
            M_IndexId = indexId;
            M_Level = level;
            M_Medal = medal;
            M_HeroAtt = new Dictionary<int, double>() {{44,0}, {45, 0}, {46, 0},{47,0}, {48, 0}, {49, 0},{101,0}  };
            M_HeroSkill = new List<int>();
            M_LearnSkill = new List<int>();
        }

        /// <summary>
        /// Uses the second configured icon once the hero's config id is in the player's
        /// m_HeroPowerUp list, else the first; GetHeroEnity picks the entity in the same way.
        /// </summary>
        public int GetHeroIcon()//获取英雄Icon
        {
            if (Game.C_PlayerData._Play._Data.m_HeroPowerUp.Contains(M_CfgId))
            {
                return Game.C_CfgData.DataCfg_Hero[M_CfgId].Icon[1];
            }
            else
            {
                return Game.C_CfgData.DataCfg_Hero[M_CfgId].Icon[0];
            }
        }
        public int GetHeroEnity()//获取英雄实体
        {
            if (Game.C_PlayerData._Play._Data.m_HeroPowerUp.Contains(M_CfgId))
            {
                return Game.C_CfgData.DataCfg_Hero[M_CfgId].Enity[1];
            }
            else
            {
                return Game.C_CfgData.DataCfg_Hero[M_CfgId].Enity[0];
            }
        }
        /// <summary>
        /// Type 1 skills add ArgVal to the shared world attribute EffectArg and broadcast a
        /// WorldAtt refresh. Type 2 skills add it to this hero's own M_HeroAtt entry, and other
        /// types change no attribute. Gold is only charged when the cost is positive, so skills
        /// with learnLevel 0 are free.
        /// </summary>
        public void HeroSkillLearn(int heroSkillId)//技能学习
        {
            Cfg_HeroSkill heroSkill = Game.C_CfgData.DataCfg_HeroSkill[heroSkillId];
            if (heroSkill.SkillType == 1)
            {
                Game.C_PlayerData._World._Data.m_World_Att[heroSkill.EffectArg] += heroSkill.ArgVal;
                Game.C_MsgEvent.SendMessage(EnumEvenKey.BattleAttUpData,new EvenK_V("WorldAtt",0));
            }

            if (heroSkill.SkillType == 2)
            {
                M_HeroAtt[heroSkill.EffectArg] += heroSkill.ArgVal;
            }
            if (SkillLearnCost(heroSkillId) > 0)
            {
                Game.C_PlayerData._World._Data.C_Gold_Cost(SkillLearnCost(heroSkillId));
            }
            // The Contains check only clears a pending entry when there is one; the id is recorded
            // as learned either way.
            M_HeroSkill.Add(heroSkillId);
            if (M_LearnSkill.Contains(heroSkillId))
            {
                M_LearnSkill.Remove(heroSkillId); 
            }
            Game.C_MsgEvent.SendMessage(EnumEvenKey.HeroUpData,new EvenK_V("GetSkill",M_CfgId));
        }
        public void HeroLevelUp(int num = 1)//英雄升级
        {
            // Sums the price of each step. LevelUPCost(i) uses exponent M_Level+i-2, so from level
            // 5 with num 2 it adds the costs at exponents 4 and 5, the same as pricing 5→6 and 6→7
            // one at a time.
            double _LevelUp_Cost = 0;
            for (int i = 1; i <= num; i++)
            {
                 _LevelUp_Cost += LevelUPCost(i);
            }
            // All or nothing: if the total is unaffordable, nothing is charged, the level stays
            // and no event is sent.
            if (Game.C_PlayerData._World._Data.m_Gold < _LevelUp_Cost)
            {
                return;
            }
            Game.C_PlayerData._World._Data.C_Gold_Cost(_LevelUp_Cost) ;
            M_Level += num;
            // Skill slot thresholds by hero level. The next slot unlocks once the level reaches
            // the entry indexed by the number of unlocked slots, learned and pending, and only one
            // slot is queued per call even if several thresholds are passed.
            List<int> skillLevel = new List<int>() {0,20,50,100,200,500};
            if (M_HeroSkill.Count+M_LearnSkill.Count < skillLevel.Count && M_Level >= skillLevel[M_HeroSkill.Count+M_LearnSkill.Count])
            {
                // The queued skill comes from the hero config's HeroSkill list at the same index
                // as the threshold just passed.
                M_LearnSkill.Add(Game.C_CfgData.DataCfg_Hero[M_CfgId].HeroSkill[M_HeroSkill.Count+M_LearnSkill.Count]);
            }
            Game.C_MsgEvent.SendMessage(EnumEvenKey.HeroUpData,new EvenK_V("LevelUp",M_CfgId));
        }
        public void HeroMetalGet()//英雄获得勋章
        {
            M_Medal++;
            Game.C_MsgEvent.SendMessage(EnumEvenKey.HeroUpData,new EvenK_V("GetMetal",M_CfgId));
        }
        /// <summary>
        /// Returns the damage shown for AttackType 0, 1 or 2; any other value skips the attack-type
        /// multipliers. With nextLevelAdd it instead returns the gain from one more level: it
        /// computes at level+1 and subtracts a plain recursive call at the current level.
        /// </summary>
        public double HeroDamage(int AttackType = 0,bool nextLevelAdd = false)//英雄属性面板展示
        {
            Cfg_Hero Basedata = Game.C_CfgData.DataCfg_Hero[M_IndexId];
            double hero_Damage;
            int level = M_Level;
            if (nextLevelAdd)
            {
                level++;
            }
            // Index 1 and index 2 use a linear base up to levels 55 and 30. Beyond those levels,
            // and for every other index, the base is Damage_Val·Damage_Arg^(level-1). For example,
            // index 1 at level 10 gives 19.
            if (M_IndexId == 1&&level <= 55)
            {
                hero_Damage = level+9;
            }else if (M_IndexId == 2&&level <= 30)
            {
                hero_Damage = level+16;
            }else
            {
                hero_Damage = Basedata.Damage_Val * Math.Pow(Basedata.Damage_Arg, level - 1);
            }
            
            if (M_Medal > 0)
            {
                hero_Damage *=HeroMetalDamage();
            }
            // Multipliers stack as products. First comes the global damage bonus, then the bonus
            // matching the config's HeroClass (none for other classes). Last comes the attack-type
            // bonus from both battle attributes and this hero's M_HeroAtt.
            hero_Damage *= (1+Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.B_AllDamage));
            if (Basedata.HeroClass == (int)Enum_Hero_Class.Knight)
            {
                hero_Damage *= (1+Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.B_KnightDamage));
            } else if (Basedata.HeroClass == (int)Enum_Hero_Class.Mage)
            {
                hero_Damage *= (1+Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.B_MageDamagee));
            }else if (Basedata.HeroClass == (int)Enum_Hero_Class.Hunter)
            {
                hero_Damage *= (1+Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.B_HunterDamagee));
            }
            
            if (AttackType == 0)
            {
                hero_Damage *=( 1+Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.B_NormalDamagee));
                hero_Damage *= (1+M_HeroAtt[(int)Enum_Battle_Att.B_NormalDamagee]);
            }else if (AttackType == 1)
            {
                hero_Damage *=( 1+Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.B_HitDamagee));
                hero_Damage *= (1+M_HeroAtt[(int)Enum_Battle_Att.B_HitDamagee]);
            }else if (AttackType == 2)
            {
                hero_Damage *=( 1+Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.B_SpelllDamagee));
                hero_Damage *= (1+M_HeroAtt[(int)Enum_Battle_Att.B_SpelllDamagee]);
            }

            if (nextLevelAdd)
            {
                // Both calls apply identical multipliers, so the result is just the base change
                // times their product; index 1 going from 10 to 11 gives (20-19) times the
                // product.
                hero_Damage -= HeroDamage(AttackType);
            }
            return hero_Damage;
        } 
        /// <summary>
        /// Returns 0 for no medals, though HeroDamage only calls it when M_Medal is above 0.
        /// Otherwise it reads setting 13's ValArray and takes the difference between the entries at
        /// M_IndexId-1+M_Medal and M_IndexId-1. It raises 1000 to that difference divided by
        /// 66.666, so equal entries give 1. Index plus medal count must stay inside the array.
        /// </summary>
        public double HeroMetalDamage()//勋章提升计算公式
        {
            double multiplier = 0;
            int metal = M_Medal;
            if (metal == 0)
            {
                multiplier = 0;
            }
            else
            {
                int[] medalLevels = Game.C_CfgData.DataCfg_Setting[13].ValArray;
                multiplier = Math.Pow(1000, (medalLevels[metal + M_IndexId - 1] - medalLevels[M_IndexId - 1]) / 66.666f );
            }

            return multiplier;
        }
        /// <summary>
        /// Price of one level step: Cost_Val·Cost_Arg^level·1000^(level/100), scaled by 1 plus the
        /// D_HeroCost battle attribute but never below 1% of that. With Setlevel given the exponent
        /// is Setlevel-1. Otherwise it is M_Level+levelUp-2, so the default call prices the step up
        /// from the current level.
        /// </summary>
        public double LevelUPCost(int levelUp = 1,int Setlevel = -1)//升级费用计算
        {
            Cfg_Hero Basedata = Game.C_CfgData.DataCfg_Hero[M_IndexId];
            double _LevelUp_Cost;
            var level = Setlevel-1;
            if (Setlevel == -1)
            {
                level =M_Level+levelUp-2;
            }
            _LevelUp_Cost = Basedata.Cost_Val * Math.Pow(Basedata.Cost_Arg, level);
            _LevelUp_Cost *= Math.Pow(1000, level / 100f);
            _LevelUp_Cost *= Math.Max(0.01f,1+Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.D_HeroCost));
            // Prices under 1000 are truncated to whole gold with a floor of 1, so 0.4 becomes 1
            // and 12.7 becomes 12; larger prices keep their fraction.
            if (_LevelUp_Cost < 1000)
            {
                _LevelUp_Cost = Math.Max(1, (int)_LevelUp_Cost);
            }
            return _LevelUp_Cost;
        }
        /// <summary>
        /// A skill with learnLevel 0 costs nothing. Otherwise it costs ten times the one-step level
        /// price at exponent learnLevel-1, whatever the hero's current level.
        /// </summary>
        public double SkillLearnCost(int Skill)//技能升级费用计算
        {
            if (Game.C_CfgData.DataCfg_HeroSkill[Skill].learnLevel == 0)
            {
                {
                    return 0;
                }
            }
            int _learnLevel = Game.C_CfgData.DataCfg_HeroSkill[Skill].learnLevel;
            return LevelUPCost(1,_learnLevel)*10;
        }

    }
    /// <summary>
    /// Because this is a struct, its methods change only the instance they are called through, and
    /// passing this as an EvenK_V payload boxes a copy of the state at send time.
    /// </summary>
    public struct LevelData//关卡数据
    {
        public int m_Id;
        public int m_AreaId;
        public Enum_Level_Type m_Type;
        public int m_Monster;
        public int m_MonsterMax;
        public bool m_Sart;
        public LevelData(int _Id,int _AreaId = 1,Enum_Level_Type _Type = Enum_Level_Type.Normal,int _Monster = 0,int _MonsterMax = 2,bool _Sart = true)
        {
            m_Id = _Id;
            m_AreaId = _AreaId;
            m_Type = _Type;
            m_Monster = _Monster;
            m_MonsterMax = _MonsterMax;
            m_Sart = _Sart;
        }

        /// <summary>
        /// Reads the id from the world's saved m_Level, not from this instance's m_Id, and buckets
        /// it to a config row. Ids up to 5 stay as they are and 6–9 map to 5. Ids 10–99 round down
        /// to the ten (37 → 30), and 100 and above round down to the fifty (173 → 150).
        /// </summary>
        public Cfg_Level GetCfgLevel()//获取关卡数据
        {
            int id = Game.C_PlayerData._World._Data.m_Level.m_Id;
             if (id > 5)
             {
                 if (id< 10)
                 {
                     id = 5;
                 } else if (id < 100)
                 {
                     id = id/10*10;
                 }
                 else
                 {
                     id = id/50*50 ;
                 }
             }
             return  Game.C_CfgData.DataCfg_Level[id];
        }
        public bool SetStory()//获取关卡地图
        {
            Cfg_Level levelData = GetCfgLevel();
            int returnCount = Game.C_PlayerData._Play._Data.m_Return[Game.C_PlayerData._World._Data.m_WorldId];
            // A story scene plays once: it is chosen only if it is configured for this world and
            // not yet seen. returnCount is used as an index into Story.
            if (returnCount <= 3 &&levelData.Story[returnCount] > 0 && !Game.C_PlayerData._Play._Data.m_Story.Contains(levelData.Story[returnCount]))
            {
               
               
                m_AreaId = levelData.Story[returnCount];
                m_Type = Enum_Level_Type.Stroy;
                
                return true;
            }
            // The map group is the tens digit within each block of 50, so it runs 0–4; id 73 gives
            // 23/10 = 2. One entry is drawn at random from that group's '#'-separated list and
            // parsed as the area id.
            int mapId = (Game.C_PlayerData._World._Data.m_Level.m_Id % 50) / 10;
            m_AreaId = int.Parse(Game.C_RandSeed.Array_RandSelet(levelData.Maps[mapId].Split('#'), false,1)[0]);
            return false;
        }
        /// <summary>
        /// Boss becomes Repeat and anything else becomes Normal before SetStory may switch to a
        /// story scene; SetStory sets m_Type itself, so its result is not used here.
        /// </summary>
        public void StartLevel()//关卡启动
        {
            if (m_Type ==Enum_Level_Type.Boss)
            {
                m_Type = Enum_Level_Type.Repeat;
            }else{
                m_Type = Enum_Level_Type.Normal;
            }
            SetStory();
            m_Sart = true;
            Game.C_MsgEvent.SendMessage(EnumEvenKey.WorldLevel,new EvenK_V("StartLevel",this));
            
        }
        /// <summary>
        /// Story levels don't advance the id, so finishing one replays the same level number. The
        /// id is clamped to setting 15's Val, and the world's best is raised when exceeded. The
        /// monster count restarts at the config's MonterMax.
        /// </summary>
        public void NewLevel()//新建关卡
        {
            if (m_Type != Enum_Level_Type.Stroy)
            {
                m_Id += 1;
            }

            if (m_Id > Game.C_CfgData.DataCfg_Setting[15].Val)
            {
                m_Id = Game.C_CfgData.DataCfg_Setting[15].Val;
            }
            Cfg_Level levelData = GetCfgLevel();
            if (m_Id > Game.C_PlayerData._Play._Data.m_LevelMax[Game.C_PlayerData._World._Data.m_WorldId])
            {
                Game.C_PlayerData._Play._Data.m_LevelMax[Game.C_PlayerData._World._Data.m_WorldId] = m_Id ;
            }
            m_Monster = 0;
            m_MonsterMax = levelData.MonterMax;
            m_Sart = false;
            // SetStory also picks the area; when it returns false the type falls back to Normal,
            // so a Boss or Repeat type never carries into a new level.
            if (!SetStory())
            {
                m_Type = Enum_Level_Type.Normal;
            }
            Game.C_PlayerData._World._SaveWorldSaveData();
            Game.C_PlayerData._Play._SavePlayData();
        }
        public void RepeatLevel()//重复本关
        {
            m_Sart = false;
            Game.C_PlayerData._World._SaveWorldSaveData();
            Game.C_PlayerData._Play._SavePlayData();
            Game.C_MsgEvent.SendMessage(EnumEvenKey.WorldLevel,new EvenK_V("StartLevel",this));

        }
        public void BossLevel()//Boss关卡
        {
            m_Type = Enum_Level_Type.Boss;
            m_Sart = false;
            Game.C_TempData.Battle.BossWaitLock = false;
            Game.C_PlayerData._World._SaveWorldSaveData();
            Game.C_PlayerData._Play._SavePlayData();
            Game.C_MsgEvent.SendMessage(EnumEvenKey.WorldLevel,new EvenK_V("StartLevel",this));
        }
        public void BossLevelLose(bool show = true)//Boss失败关卡
        {
            
            m_Type = Enum_Level_Type.Repeat;
            m_Sart = true;
            Game.C_TempData.Battle.BossWaitLock = false;
            if (show)
            {
                Game.C_UI._ShowTip(311);
            }

            Game.C_PlayerData._World._SaveWorldSaveData();
            Game.C_PlayerData._Play._SavePlayData();
            Game.C_MsgEvent.SendMessage(EnumEvenKey.WorldLevel,new EvenK_V("StartLevel",this));
        }
        /// <summary>
        /// Called per cleared wave. Repeat replays through the world's stored level, and Boss
        /// advances with NewLevel and starts a scene move. Normal counts up and enters the boss
        /// fight once m_Monster reaches m_MonsterMax; with max 2, the second clear triggers
        /// BossLevel. Story and other types do nothing here.
        /// </summary>
        public void MonsterClear()//怪物关卡重置
        {
            if (m_Type == Enum_Level_Type.Repeat)
            {
                Game.C_PlayerData._World._Data.m_Level.RepeatLevel();
                return;
            }

            if (m_Type == Enum_Level_Type.Boss)
            {
                NewLevel();
                Game.C_TempData.Battle.BossWaitLock = false;
                // MoveSceneLock stays set until SceneMoveFinish clears it.
                Game.C_TempData.Battle.MoveSceneLock = true;
                Game.C_MsgEvent.SendMessage(EnumEvenKey.WorldLevel,new EvenK_V("SceneMove",0));
                return;
            }

            if (m_Type == Enum_Level_Type.Normal)
            {
                m_Monster++;
                if (m_Monster >= m_MonsterMax)
                {
                    BossLevel();
                }
                else
                {
                    m_Sart = false;
                    Game.C_PlayerData._World._SaveWorldSaveData();
                    Game.C_PlayerData._Play._SavePlayData();
                    Game.C_MsgEvent.SendMessage(EnumEvenKey.WorldLevel,new EvenK_V("StartLevel",this));
                }
            }
        }
        /// <summary>
        /// Shows the UIBattle_NewPlayer form only for level ids listed in m_NewPlayer, then
        /// releases the scene lock and starts the level.
        /// </summary>
        public void SceneMoveFinish()//场景移动完成
        {
            if (Game.C_PlayerData._Play._Data.m_NewPlayer.Contains(m_Id))
            {
                Game.C_UI._ShowUIForms("04_UIPrefab/04_Battle/UIBattle_NewPlayer");
                Game.C_MsgEvent.SendMessage(EnumEvenKey.UI,new EvenK_V("UIBattle_NewPlayer",m_Id));
            }
            Game.C_TempData.Battle.MoveSceneLock = false;
            Game.C_MsgEvent.SendMessage(EnumEvenKey.WorldLevel,new EvenK_V("StartLevel",this));
        }
        /// <summary>
        /// Records the story as seen, so SetStory won't pick it again. Ids up to 10 also send
        /// unlock and red-tip updates and set flag storyId to 1. Ids of 1000 and above leave the
        /// story, pick a random map the way SetStory does and start a scene move. Ids from 11 to
        /// 999 are only recorded and saved.
        /// </summary>
        public void StroyFinish(int storyId)//剧情通过
        {
            Game.C_PlayerData._Play._Data.m_Story.Add(storyId);
            if (storyId <= 10)
            {
                Game.C_MsgEvent.SendMessage(EnumEvenKey.StoryLock,new EvenK_V("StoryLock",0));
                Game.C_PlayerData._Play._Data.m_RedTip[storyId] = 1;
                Game.C_MsgEvent.SendMessage(EnumEvenKey.RedTip,new EvenK_V("RedTip",0));
            }
            Game.C_PlayerData._Play._SavePlayData();
            if (storyId >= 1000)
            {
                m_Type = Enum_Level_Type.Normal;
                m_Sart = false;
                int mapId = (Game.C_PlayerData._World._Data.m_Level.m_Id % 50) / 10;
                m_AreaId = int.Parse(Game.C_RandSeed.Array_RandSelet(GetCfgLevel().Maps[mapId].Split('#'), false,1)[0]);
                Game.C_TempData.Battle.MoveSceneLock = true;
                Game.C_MsgEvent.SendMessage(EnumEvenKey.WorldLevel,new EvenK_V("SceneMove",0));
            }
        }
    }
    /// <summary>
    /// Board piece: its scene transform, id, grid cell taken from the Vector2Int (x into _X, y into
    /// _Y) and three counters.
    /// </summary>
    public class ChessData
    {
        public Transform Obj;
        public int _Id;
        public int _X;
        public int _Y;
        public int _Num;
        public int _BlessNum;
        public int _FuriousNum;
        public ChessData(Transform obj,int id,Vector2Int pos,int num,int blessNum,int furiousNum)
        {
            this.Obj = obj;
            this._Id = id;
            this._X = pos.x;
            this._Y = pos.y;
            this._Num = num;
            this._BlessNum = blessNum;
            this._FuriousNum = furiousNum;
        }
         
    }

    public struct ChessMerge
    {
        public Transform Obj;
        public Transform ObjTar;
        public ChessMerge(Transform _Obj,Transform _ObjTar)
        {
            Obj = _Obj;
            ObjTar = _ObjTar;
        }
    }
    public struct ChessEffect
    {
        public int EffectType;
        public int Arg1;
        public int Arg2;
        public int Arg3;
        public int Arg4;
        public ChessEffect(int type,int arg1 = 0,int arg2 = 0,int arg3 = 0,int arg4 = 0)
        {
            EffectType = type;
            Arg1 = arg1;
            Arg2 = arg2;
            Arg3 = arg3;
            Arg4 = arg4;
        }
    }
    [Serializable]
    public class SkillData
    {
        public int M_CfgId;
        public int M_Level;
        public float M_CoolDown;
        public SkillData(int Id,int level)
        {
            M_CfgId = Id;
            M_Level = level;
            M_CoolDown = 0;
        }
        /// <summary>
        /// Gold price of the next level: the config's CostVal entry at the current M_Level fed
        /// through Function_World.MonsterHp, times 0.1, so CostVal needs one entry per level that
        /// can be bought.
        /// </summary>
        public double SkillUpCost()//技能升级费用
        {
            return Function_World.MonsterHp(Game.C_CfgData.DataCfg_Skill[M_CfgId].CostVal[M_Level], 0, 0, false) * 0.1f;
        }
        /// <summary>
        /// Charges only when affordable; reaching level 1 unlocks the skill and broadcasts
        /// GetSkill, while later levels send no event.
        /// </summary>
        public void SkillLevelUp()//技能升级
        {
            double cost = SkillUpCost();
            if (Game.C_PlayerData._World._Data.m_Gold < cost)
            {
                return;
            }
            M_Level++;
            Game.C_PlayerData._World._Data.C_Gold_Cost(cost);
            if (M_Level == 1)
            {
                Game.C_MsgEvent.SendMessage(EnumEvenKey.Skill,new EvenK_V("GetSkill",M_CfgId));
            }
        }
        /// <summary>
        /// Does nothing when mana is short. Each BuffAttType entry becomes one buff, paired with
        /// BuffAttVal at the same index, and all of them last GetCoolDown.
        /// </summary>
        public void SkillUes()//技能使用
        {
            if (CostMana()>Game.C_PlayerData._World._Data.m_Mana) { return; }
            Game.C_PlayerData._World._Data.C_Mana_Cost(CostMana());
            Cfg_Skill skillData = Game.C_CfgData.DataCfg_Skill[M_CfgId];
            for (int i = 0; i < skillData.BuffAttType.Length; i++)
            {
                Game.C_TempData.Battle.C_AddBuff(new BuffData(GetCoolDown(),(Enum_Battle_Att)skillData.BuffAttType[i],skillData.BuffAttVal[i],0)); 
            }
            Game.C_MsgEvent.SendMessage(EnumEvenKey.Skill,new EvenK_V("SkillUes",M_CfgId));
        }
        public float GetCoolDown()//技能冷却
        {
            Cfg_Skill skillData = Game.C_CfgData.DataCfg_Skill[M_CfgId];
            // Base time plus per-level time plus an int battle attribute chosen by config, also
            // cached in M_CoolDown. For example, base 5, 1 per level, level 3 and attribute 0 give
            // 8.
            M_CoolDown = skillData.BuffBaseTime+skillData.BuffLevelAddTime*M_Level+
                         Game.C_TempData.Battle.C_GetAtt_Int((Enum_Battle_Att)skillData.BuffAttAddTime);
            return M_CoolDown;
        }
        public int CostMana()//技能消耗
        {
            Cfg_Skill skillData = Game.C_CfgData.DataCfg_Skill[M_CfgId];
            // The config base plus an int battle attribute chosen by config; SkillUes calls this
            // twice, once to check mana and once to charge it.
            return skillData.UesVal + Game.C_TempData.Battle.C_GetAtt_Int((Enum_Battle_Att)skillData.UesAttVal);
        }
    }
}
