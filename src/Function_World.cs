/*
 * Static helpers that turn global game state into numbers and display text. They cover artifact
 * upgrade and purchase costs, monster hit points, the medal check for followers, the grail level
 * and the rune reward for going back. The helpers read shared state from Game.C_CfgData,
 * Game.C_PlayerData, Game.C_TempData and Game.C_SetData rather than taking it as arguments, so
 * results depend on whatever those hold at call time. The cost and reward helpers cut values below
 * 1000 to whole numbers with a floor, and larger values pass through as raw doubles. ShowDoubleVal
 * is the shared formatter, and ShowAttVal wraps it with the per-attribute prefix, scaling and
 * suffix.
 */
using System;
using System.Linq;
using UnityEngine;

namespace RenroRex
{
    /// <summary>
    /// 战斗计算
    /// </summary>
    public static class Function_World
    {
        /// <summary>
        /// 神器升一级花费
        /// </summary>
        /// <param name="artfactData"></param>
        /// <returns></returns>
        public static double Artfact_Cost(ArtfactData artfactData)
        {
            // The config row is looked up by the artifact's config id, so an id missing from
            // DataCfg_Artifact makes the indexer fail here.
            Cfg_Artifact cfg = Game.C_CfgData.DataCfg_Artifact[artfactData.M_CfgId];
            // The cost is priced for the next level, one above the current level.
            int level = artfactData.M_Level+1;
            // Quadratic in the next level: with Arg_1=1, Arg_2=2, Arg_3=3 and current level 3,
            // level is 4 and cost is 16+8+3=27.
            double cost = cfg.Arg_1 * level * level + cfg.Arg_2 * level + cfg.Arg_3;
            // Only small costs are rounded, so they show as whole numbers; large costs keep their
            // fraction and go to the suffix formatter.
            if (cost < 1e3)
            {
                // The int cast truncates toward zero and Math.Max keeps the result at least 1, so
                // a formula that yields 0.4 or a negative value still costs 1.
                cost = Math.Max(1, (int)cost);
            }
            return cost;
        }
        public static double Artfact_New()
        {
            // Grows by 1.5 for each artifact already owned: with 2 owned it is 1.5^3 = 3.375,
            // which the branch below cuts to 3, and with none owned it is 1.5, cut to 1.
            double cost = Math.Pow(1.5, Game.C_PlayerData._Play._Data.m_Artifact.Count+1);
            if (cost < 1e3)
            {
                cost = Math.Max(1, (int)cost);
            }
            return cost;
        }
        /// <summary>
        /// 显示数值大小
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        public static string ShowDoubleVal(double val,bool smartInt=true,string format="F2")
        {
            // Left empty only until a branch below assigns it; every path returns a formatted
            // string.
            string text = "";
            // Suffix k names the power 10^(3*(k+1)), so index 0 means thousands, index 1 millions,
            // and so on in order, one suffix per step of three digits.
            string[] suffixes = { "K", "M", "G", "T", "P","aa", "bb", "cc", "dd", "ee", "ff", "gg", "hh", "ii", "jj", "kk", "ll", "mm", "nn", "oo", "pp", "qq", "rr", "ss", "tt","uu", "vv", "ww", "xx", "yy", "zz",
                                           "πa","πb","πc","πd","πe","πf","πg","πh","πi","πj","πk","πl","πm","πn","πo","πp","πq","πr","πs","πt","πu", "πv", "πw", "πx", "πy", "πz",
                                           "Ωa","Ωb","Ωc","Ωd","Ωe","Ωf","Ωg","Ωh","Ωi","Ωj","Ωk","Ωl","Ωm","Ωn","Ωo","Ωp","Ωq","Ωr","Ωs","Ωt","Ωu", "Ωv", "Ωw", "Ωx", "Ωy", "Ωz" };
            // With letter display off, every value goes straight to the E2 scientific form at the
            // end.
            if (Game.C_SetData.LetterCount)
            {
                // Any value under 1000, negatives included, takes this branch and gets no suffix.
                if (val < Math.Pow(10, 3))
                {
                    if (smartInt)
                    {
                        // The int cast drops the fraction toward zero, so 999.9 shows as 999.
                        text = ((int)val).ToString();
                    }
                    else
                    {
                        text = val.ToString(format);
                    }
                    return text;
                }
                else
                {
                    // Step i tests for less than 10^(3i) and divides by 10^(3(i-1)): 1500 stops at
                    // i=2 and gives 1.50K, and 2.5e6 stops at i=3 and gives 2.50M.
                    for (int i = 2; i < (suffixes.Length + 2); i++)
                    {
                        if (val < Math.Pow(10, i * 3))
                        {
                            // The i-2 offset lines step i up with the suffix for 10^(3(i-1)),
                            // because the loop starts at 2.
                            text = (val / Math.Pow(10, (i - 1) * 3)).ToString(format) + suffixes[(i - 2)];
                            return text;
                        }
                    }
                }
            }
            // Also reached when letter display is on and the value is at least as large as the
            // last suffix threshold, because the loop ends without returning.
            text = (val).ToString("E2");
            return text;
        }
        /// <summary>
        /// 显示属性值
        /// </summary>
        /// <param name="AttType"></param>
        /// <param name="val"></param>
        /// <returns></returns>
        public static string ShowAttVal(Enum_Battle_Att AttType, double val)
        {
            // An attribute with no case below falls to default and returns this empty string.
            string text = "";
            // The cases follow three patterns: a plus sign for added amounts, " X" with val+1 for
            // multipliers, and val*100 with "%" for rates. smartInt decides whether values under
            // 1000 show as truncated integers or in the given format.
            switch (AttType)
            {
                case Enum_Battle_Att.P_ManaMax:        // 魔力上限
                    text = ShowDoubleVal(val,true,"F0");
                    break;
                case Enum_Battle_Att.P_ManaAdd:        // 魔力增加
                    text = "+" + ShowDoubleVal(val,false,"F1");
                    break;
                case Enum_Battle_Att.P_KillManaAdd:     // 击杀获得魔力
                    text = ShowDoubleVal(val, false, "F1");
                    break;
                case Enum_Battle_Att.P_FastLevelTime:   // 快速战斗时间
                    text = "+" + ShowDoubleVal(val, true, "F0");
                    break;
                case Enum_Battle_Att.P_BossTime:        // boss挑战倒计时时间
                    text = "+" + ShowDoubleVal(val, true, "F0");
                    break;

                case Enum_Battle_Att.M_SwordBase:    // 剑士魔力基础
                    text = "+" + ShowDoubleVal(val, true, "F0");
                    break;
                case Enum_Battle_Att.M_UnityBase:    // 圣职者魔力基础
                    text = "+" + ShowDoubleVal(val, true, "F0");
                    break;
                case Enum_Battle_Att.M_BlessBase:    // 祝福魔力基础
                    text = "+" + ShowDoubleVal(val, true, "F0");
                    break;
                case Enum_Battle_Att.M_SwordMax:    // 剑士魔力上限
                    text = "+" + ShowDoubleVal(val, true, "F0");
                    break;
                case Enum_Battle_Att.M_UnityMax:    // 圣职者魔力上限
                    text = "+" + ShowDoubleVal(val, true, "F0");
                    break;
                case Enum_Battle_Att.M_BlessMax:    // 祝福魔力上限
                    text = "+" + ShowDoubleVal(val, true, "F0");
                    break;
                case Enum_Battle_Att.M_Chess:        // 棋子魔力提升（魔力增益*棋子魔力）
                    // The rate is stored as a fraction, so 0.05 shows as +5.00%.
                    text = "+" + ShowDoubleVal(val * 100, false, "F2") + "%";
                    break;

                // 大天使
                case Enum_Battle_Att.M_FuriousBase:    // 大天使
                    text = "+" + ShowDoubleVal(val, true, "F0");
                    break;
                case Enum_Battle_Att.M_FuriousMax:    // 大天使
                    text = "+" + ShowDoubleVal(val, true, "F0");
                    break;

                case Enum_Battle_Att.B_AllDamage:        // 所有
                    // The stored value is the bonus above 1, so 0.25 shows as the multiplier
                    // X1.25.
                    text = " X" + ShowDoubleVal(val + 1, false, "F2");
                    break;
                case Enum_Battle_Att.B_KnightDamage:     // 剑士伤害提升
                    text = " X" + ShowDoubleVal(val + 1, false, "F2");
                    break;
                case Enum_Battle_Att.B_MageDamagee:      // 圣职者
                    text = " X" + ShowDoubleVal(val + 1, false, "F2");
                    break;
                case Enum_Battle_Att.B_HunterDamagee:    // 森林之女
                    text = " X" + ShowDoubleVal(val + 1, false, "F2");
                    break;
                case Enum_Battle_Att.B_HitDamagee:       // 造成伤害
                    text = " X" + ShowDoubleVal(val + 1, false, "F2");
                    break;
                case Enum_Battle_Att.B_NormalDamagee:    // 普通攻击
                    text = " X" + ShowDoubleVal(val + 1, false, "F2");
                    break;
                case Enum_Battle_Att.B_SpelllDamagee:    // 技能
                    text = " X" + ShowDoubleVal(val + 1, false, "F2");
                    break;
                case Enum_Battle_Att.B_BossDamagee:      // boss
                    text = " X" + ShowDoubleVal(val + 1, false, "F2");
                    break;
                case Enum_Battle_Att.B_MonsterDamagee:   // 小怪
                    text = " X" + ShowDoubleVal(val + 1, false, "F2");
                    break;
                case Enum_Battle_Att.B_CirtDamagee:    // 暴击
                    text = " X" + ShowDoubleVal(val + 1, false, "F2");
                    break;
                case Enum_Battle_Att.B_NormalCoolDwone:    // 普通攻击冷却缩短
                    // No plus sign here, unlike R_Crit, so the shown percentage carries only its
                    // own sign.
                    text = ShowDoubleVal(val*100, false, "F2") + "%";
                    break;
                case Enum_Battle_Att.B_KnightNormalCrit:    // 剑士造成伤害几率暴击
                    text = ShowDoubleVal(val * 100, false, "F2") + "%";
                    break;
                case Enum_Battle_Att.B_MageNormalCrit:    // mage
                    text = ShowDoubleVal(val * 100, false, "F2") + "%";
                    break;
                case Enum_Battle_Att.B_HunterNormalCrit:    // hunter
                    text = ShowDoubleVal(val * 100, false, "F2") + "%";
                    break;

                case Enum_Battle_Att.S_Skill_10_ManaAdd:   // 风神
                    text = ShowDoubleVal(val, true, "F0");
                    break;
                case Enum_Battle_Att.S_Skill_11_ManaAdd:    // 火神
                    text = ShowDoubleVal(val, true, "F0");
                    break;
                case Enum_Battle_Att.S_Skill_12_ManaAdd:    // 水神
                    text = ShowDoubleVal(val, true, "F0");
                    break;
                case Enum_Battle_Att.S_Skill_13_ManaAdd:    // 雷神
                    text = ShowDoubleVal(val, true, "F0");
                    break;

                case Enum_Battle_Att.S_Skill_10_TimeAdd:   // 风神
                    text = "+" + ShowDoubleVal(val, true, "F0");
                    break;
                case Enum_Battle_Att.S_Skill_11_TimeAdd:    // 火神
                    text = "+" + ShowDoubleVal(val, true, "F0");
                    break;
                case Enum_Battle_Att.S_Skill_12_TimeAdd:    // 水神
                    text = "+" + ShowDoubleVal(val, true, "F0");
                    break;
                case Enum_Battle_Att.S_Skill_13_TimeAdd:    // 雷神
                    text = "+" + ShowDoubleVal(val, true, "F0");
                    break;

                case Enum_Battle_Att.I_GoldAll:         // 所有     
                    text = " X" + ShowDoubleVal(val + 1, false, "F2");
                    break;
                case Enum_Battle_Att.I_GoldBoss:         // boss
                    text = " X" + ShowDoubleVal(val + 1, false, "F2");
                    break;
                case Enum_Battle_Att.I_GoldMonster:      // 杀怪
                    text = " X" + ShowDoubleVal(val + 1, false, "F2");
                    break;
                case Enum_Battle_Att.I_GoldBox:          // 宝箱
                    text = " X" + ShowDoubleVal(val + 1, false, "F2");
                    break;
                case Enum_Battle_Att.I_GoldOutLine:     // 离线
                    text = " X" + ShowDoubleVal(val + 1, false, "F2");
                    break;
                case Enum_Battle_Att.I_GoldVillager:     // 撞村民
                    text = " X" + ShowDoubleVal(val + 1, false, "F2");
                    break;
                case Enum_Battle_Att.I_RunesGet:     // 符文获取
                    text = " X" + ShowDoubleVal(val + 1, false, "F2");
                    break;

                case Enum_Battle_Att.R_Crit:        // 暴击几率提升
                    text = "+" + ShowDoubleVal(val * 100, false, "F2") + "%";
                    break;
                case Enum_Battle_Att.R_MonsterBox:     // 怪物掉落流氓等宝箱几率
                    text = ShowDoubleVal(val * 100, false, "F2") + "%";
                    break;
                case Enum_Battle_Att.R_BossMatal:     // boss出现几率
                    text = "+" + ShowDoubleVal(val * 100, false, "F2") + "%";
                    break;

                case Enum_Battle_Att.D_HeroCost:     // 英雄花费
                    text = ShowDoubleVal(val * 100, false, "F2") + "%";
                    break;
                case Enum_Battle_Att.D_BossHp:     // boss血量
                    text = ShowDoubleVal(val * 100, false, "F2") + "%";
                    break;
                case Enum_Battle_Att.D_MonsterHp:     // 怪物血量
                    text = ShowDoubleVal(val * 100, false, "F2") + "%";
                    break;

                case Enum_Battle_Att.End:
                    // The smartInt argument is true, so values under 1000 show as integers even
                    // though F2 is passed; F2 only applies at 1000 and above.
                    text = ShowDoubleVal(val,true, "F2");
                    break;
                default:
                    break;
            }
            return text;
        }
        /// <summary>
        /// 怪物生命
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public static double MonsterHp(int level, int monsterClass = 0, int monsterLevel = 0, bool AddVal = false)
        {
            // Grows by 1.14815 per level and by 10% per monsterLevel: level 1, monsterLevel 0
            // gives 100, and monsterLevel 2 gives 120. The second factor is computed in float
            // precision.
            double hp = 100 * Math.Pow(1.14815, level - 1) * (1f + monsterLevel * 0.1f);
            // Classes 2, 3 and 4 scale by 2, 5 and 10, and any other class keeps the base value.
            // Level 1 class 3 is therefore 500.
            if (monsterClass == 2)
            {
                hp *= 2;
            }
            else if (monsterClass == 3)
            {
                hp *= 5;
            }
            else if(monsterClass == 4)
            {
                hp *= 10;
            }
            if (AddVal)
            {
                // Classes 0 and 1 take the monster HP modifier. Every other class, including
                // classes not scaled above, takes the boss HP modifier.
                if (monsterClass == 0 || monsterClass == 1)
                {
                    // The modifier is added to 1, and the factor is clamped to at least 0.01, so a
                    // large negative reduction leaves 1% of the HP and never zero or negative.
                    hp *= Math.Max(0.01f, 1 + Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.D_MonsterHp));
                }
                else
                {
                    hp *= Math.Max(0.01f, 1 + Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.D_BossHp));
                }
            }
            return hp;
        }
        #region 据点脚本
        /// <summary>
        /// 是否需要收获魂
        /// </summary>
        /// <returns></returns>
        public static bool NeedMetal(bool MaxNum=false,int otherNum =0,int otherHero = 0)
        {
            // otherNum lets the caller count medals that are not yet stored on any follower.
            int medals = otherNum;
            foreach (var item in Game.C_PlayerData._World._Data.m_Follow)
            {
                // Every follower in the current world's m_Follow adds its M_Medal to the total.
                medals += item.Value.M_Medal;
            }
            // MaxNum uses the hero count from setting id 12 in place of the current follower
            // count. Otherwise otherHero adds heroes that are not yet in m_Follow.
            int heroCount= MaxNum?Game.C_CfgData.DataCfg_Setting[12].Val: Game.C_PlayerData._World._Data.m_Follow.Count+otherHero;
            // Needed medals are the triangular number heroCount*(heroCount-1)/2, e.g. 5 heroes need 10 medals;
            // true means the total is still short.
            int medalsNeeded = ((heroCount * (heroCount - 1)) / 2);
            if (medals >= medalsNeeded)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// 圣杯等级
        /// </summary>
        /// <returns></returns>
        public static int GrailLevel()
        {
            int worldId = Game.C_PlayerData._World._Data.m_WorldId;
            // The floor is 40 when m_Return for the current world is 0 and 60 otherwise. The
            // result rises past the floor once 90% of that world's max level is higher: a max
            // level of 100 gives max(40, 90) = 90.
            return Math.Max(Game.C_PlayerData._Play._Data.m_Return[worldId] == 0 ? 40 : 60, (int)(Game.C_PlayerData._Play._Data.m_LevelMax[worldId] * 0.9f));
        }
        #endregion
        /// <summary>
        /// 返回符文获取数
        /// </summary>
        /// <returns></returns>
        public static double GoBackRunes()
        {
            // Base is ((id-35)/5*5/14)^1.7; if m_Id is an integer, /5*5 first rounds the offset
            // down to a multiple of 5. The base factor is floored at 1, so ids up to 49 give 1,
            // and id 105 gives 70/14 = 5, which becomes 5^1.7 ≈ 15.4.
            double runes = Math.Pow(Math.Max(1f, (Game.C_PlayerData._World._Data.m_Level.m_Id - 35) / 5 * 5 / 14f), 1.7f);
            
            // The I_RunesGet battle attribute is added to 1 and multiplies the result, with no
            // lower clamp on that factor.
            runes *= (1 + Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.I_RunesGet));
            if (runes < 1e3)
            {
                // Small rewards are truncated to an integer with a minimum of 2, so the 15.4 above
                // becomes 15 and a base of 1 becomes 2.
                runes = Math.Max(2, (int)runes);
            }
            return runes;
        }

    }
}
