namespace RenroRex
{
    /// <summary>
    /// Enums compared with config cells; the config tables use these numbers.
    /// </summary>
    public enum Enum_Skill_Type
    {
        Skill = 0,
        Lv = 1,
        P = 2,
    }
    public enum Enum_Hero_Class
    {
        Knight = 0,
        Mage = 1,
        Hunter = 2,
    }
    public enum Enum_AttackDamage
    {
        Damage_Normal = 0,
        Damage_Physics = 1,
    }
    public enum Enum_Chille
    {
        WeaponReplace = 1,
    }
    public enum EnumDir
    {
        Up = 0,
        Down = 1,
        Left = 2,
        Right = 3,
    }
    /// <summary>
    /// Battle event types; 5 and 10 are used as literals elsewhere and stay free.
    /// </summary>
    public enum Enum_BattleEven
    {
        Die = 0,
        Relive = 1,
        HP50 = 2,
        ShieldOut = 3,
        ReceivesTreatment = 4,
    }
    /// <summary>
    /// 0 means no knock-back.
    /// </summary>
    public enum Enum_Attack_Fly
    {
        FigitA = 1,
        FigitB,
        FigitC,
        FigitE,
        FigitF,
        FigitG,
    }
    public enum Enum_Summon
    {
        Double = 0,
        Ray = 1,
    }
    public enum Enum_Summon_MoveMethod
    {
        AngleMT = 0,
        AngleTM,
        Round,
        Space,
        Lightning,
    }
}
