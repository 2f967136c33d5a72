/*
 * Shared enumerations for units, levels, languages, layers, story unlocks and battle attributes. A
 * member without an explicit value takes the previous value plus one, starting at 0. Unity
 * serializes enum fields by their integer value, so inserting or reordering members changes what
 * already-stored values mean.
 */
namespace RenroRex
{
    /// <summary>
    /// 单元动作
    /// </summary>
    [System.Serializable]
    public enum Enum_UnitAnim
    {
        Idle = 0,
        Move,
        Attack,
        Enter,
        Hut,
        Dead,
    }
    /// <summary>
    /// 单元类型
    /// </summary>
    [System.Serializable]
    public enum Enum_UnitType
    {
        /// <summary>
        /// Each unit type has a fixed value from 0 to 7, so members can be reordered here without
        /// changing their numbers.
        /// </summary>
        Skill = 0,
        Hero = 1,
        Unit = 2,
        Prop = 3,
        Wall = 4,
        Hole = 5,
        Bullet = 6,
        Summon =7,
    }
    /// <summary>
    /// 单元状态
    /// </summary>
    [System.Serializable]
    public enum Enum_Unit_State
    {
        /// <summary>
        /// 移动
        /// </summary>
        Move = 0,
        /// <summary>
        /// 攻击
        /// </summary>
        Attack = 1,
        /// <summary>
        /// 普通
        /// </summary>
        Normal = 2,
        /// <summary>
        /// 冰冻
        /// </summary>
        Frozen = 3,
        /// <summary>
        /// 睡眠
        /// </summary>
        Sleep = 4,
        /// <summary>
        /// 飞行
        /// </summary>
        Fly = 5,
        /// <summary>
        /// 死亡
        /// </summary>
        Dead = 6,
    }
    /// <summary>
    /// Only Normal is pinned to 0; Boss, Repeat and Stroy follow as 1, 2 and 3.
    /// </summary>
    [System.Serializable]
    public enum Enum_Level_Type
    {
        /// <summary>
        /// 普通关卡
        /// </summary>
        Normal = 0,
        /// <summary>
        /// Boss关卡
        /// </summary>
        Boss,
        /// <summary>
        /// 重复关卡
        /// </summary>
        Repeat,
        /// <summary>
        /// 剧情关卡
        /// </summary>
        Stroy,
    }
    /// <summary>
    /// 语言选择
    /// </summary>
    public enum Enum_Language
    {
        /// <summary>
        /// Languages count up from English at 0 to Japanese at 8.
        /// </summary>
        English = 0,
        Chinese,
        ChineseTraditional,
        German,
        French,
        Spanish,
        Korean,
        Russian,
        Japanese,
    }
    /// <summary>
    /// GameLayer
    /// </summary>
    public enum Enum_GameLayer
    {
        /// <summary>
        /// Layer values start at 9 rather than 0 and run to 12, so a cast to int yields those
        /// numbers and not list positions.
        /// </summary>
        Unit = 9,
        Wall = 10,
        Hole = 11,
        Prop = 12,
    }
    /// <summary>
    /// 玩法对应剧情解锁
    /// </summary>
    [System.Serializable]
    public enum Enum_Story
    {
        /// <summary>
        /// No explicit values: SkillLock is 0 and ShopLock is 4, so adding a member anywhere but
        /// the end shifts the later ones.
        /// </summary>
        SkillLock,
        HeroLock,
        WorldLock,
        Artifact,
        ShopLock,
    }
    /// <summary>
    /// 战斗属性
    /// </summary>
    [System.Serializable]
    public enum Enum_Battle_Att 
    { 
        P_ManaMax = 1,
        P_ManaAdd = 2,
        P_KillManaAdd = 3,
        P_FastLevelTime = 4,
        P_BossTime = 5,

        M_SwordBase=21,
        M_UnityBase = 22,
        M_BlessBase = 23,
        M_SwordMax=24,
        M_UnityMax=25,
        M_BlessMax=26,
        M_Chess =27,
        M_FuriousBase = 28,
        M_FuriousMax = 29,

        B_AllDamage = 40,
        B_KnightDamage=41,
        B_MageDamagee=42,
        B_HunterDamagee=43,
        B_HitDamagee=44,
        B_NormalDamagee = 45,
        B_SpelllDamagee=46,
        B_BossDamagee=47,
        B_MonsterDamagee=48,
        B_CirtDamagee=49,
        B_NormalCoolDwone = 50,
        B_KnightNormalCrit =51,
        B_MageNormalCrit = 52,
        B_HunterNormalCrit =53,

        S_Skill_10_ManaAdd= 61,
        S_Skill_11_ManaAdd =62,
        S_Skill_12_ManaAdd = 63,
        S_Skill_13_ManaAdd = 64,
        S_Skill_10_TimeAdd =65,
        S_Skill_11_TimeAdd = 66,
        S_Skill_12_TimeAdd = 67,
        S_Skill_13_TimeAdd = 68,

        I_GoldAll = 81,
        I_GoldBoss = 82,
        I_GoldMonster = 83,
        I_GoldBox = 84,
        I_GoldOutLine = 85,
        I_GoldVillager = 86,
        I_RunesGet = 87,

        R_Crit = 101,
        R_MonsterBox = 102,
        R_BossMatal = 103,

        D_HeroCost = 121,
        D_BossHp = 122,
        D_MonsterHp = 123,

        /// <summary>
        /// End sits at 140, above the highest attribute, D_MonsterHp at 123.
        /// </summary>
        End = 140, 
    }
}
