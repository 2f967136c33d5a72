/*
 * Plain data carriers for spawning units, child entities and effects, for floating damage numbers,
 * battle events, summons, targets and move orders, plus one grid-room helper. Only AreaData has
 * logic. It places a square room of _Length cells on a grid by its integer _X/_Z coordinates. It
 * lists wall cell positions, either the full closed outline or the edge pieces left around
 * three-cell gaps on sides flagged open. Every position passes through LocalToWorld, so walls and
 * GetCenter share the same room center.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RenroRex
{
    public class UnitIniData  //单位实例化参数
    {
        public int UnitId_Cfg;
        public int Battle_Layer;
        public int Carp;
        public double Hp;
        public double HpMax;
        public int Hero_Class;
        public Battle_Attack_Val _Battle_Attack_Val;
        public Enum_UnitType UnitType;
        public Vector3 pos;
        public Vector3 rot;
        /// <summary>
        /// Callers that never set Scale get (1,1,1) rather than the zero vector a Vector3 field
        /// would otherwise hold.
        /// </summary>
        public Vector3 Scale=Vector3.one;
        public Enum_Unit_State UnitState;
        public Enum_Unit_State BaseState;
        public Vector3 IniTargetPos;
        public Transform IniTarget;
        public Transform ParentTarget;
        public EntityBaseData FollowTarget;
        public EntityBaseData DamageOrigin;
        public bool NoTargetAttack;
        //特殊标识
        public float Range_Z;
        public float Range_X;
        public Vector3 Effect_Star;
        public Vector3 Effect_End;
        public Transform MountMaster;
    }
    public struct ChilleIniData  //子实体实例化参数
    {
        public int Type;
        public int Id_Cfg;
        public Transform EntityParent;
        public ChilleIniData(Transform parent,int id,int type)
        {
            Id_Cfg = id;
            EntityParent = parent;
            Type = type;
        }
    }
    public class ArtfactData
    {
        public int M_CfgId;
        public int M_Level;
        public ArtfactData(int cfgId,int level)
        {
            M_CfgId = cfgId;
            M_Level = level;
        }
    }
    public struct  Battle_Attack_Val //攻击数值参考
    {
        public int m_Attack_Bless;
        public int m_Attack_Furious;
        public int m_Level;
        public double m_HpMax;
        /// <summary>
        /// Every argument is optional, so a value built with no arguments has all four fields at
        /// zero.
        /// </summary>
        public Battle_Attack_Val(int attack_Bless = 0,int levle = 0, double hpMax = 0,int attack_Furious = 0)
        {
            m_Attack_Bless = attack_Bless;
            m_Level = levle;
            m_HpMax = hpMax;
            m_Attack_Furious = attack_Furious;
        }
    }
    public class DamageText  //伤害浮动字参数
    {
        public Vector3 M_Pos;
        public double M_Val;
        public int M_Type;
        public bool M_Crit;
        public float M_Delay;
        public DamageText(Vector3 _Pos, double _Val, int _Type = 0, bool _Crit = false,float delay = 0)
        {
            M_Pos = _Pos;
            M_Val = _Val;
            M_Type = _Type;
            M_Crit = _Crit;
            M_Delay = delay;
        }
    }
    public class EffectIniData  //特效实例化参数
    {
        public int Type;
        public int Id;
        public float Time;
        /// <summary>
        /// 其他属性
        /// </summary>
        public Vector3 Rot;
        public Vector3 Star;//效果发射原点(当配件为0时，计算实体面向)
        public Vector3 Target;//效果目标点（当配件为0时，计算实体面向）
    }
    public struct EvenData //战斗事件传输
    {
        public int _Type;
        public int _UnitId;
        public int _Carp;
        public Enum_UnitType _UnitType;
        public int _UnitClass;
        public int _CfgId;
        /// <summary>
        /// Only the event type is required; the unit type defaults to Enum_UnitType.Skill and the
        /// remaining ids to 0.
        /// </summary>
        public EvenData(int type, int unitId = 0, int carp = 0, Enum_UnitType unitType = Enum_UnitType.Skill,int unitClass = 0,int CfgId = 0)
        {
            _Type = type;
            _UnitId = unitId;
            _Carp = carp;
            _UnitType = unitType;
            _UnitClass = unitClass;
            _CfgId = CfgId;
        }
    }
    public struct SummonEntity   //召唤中心召唤实例化参数
    {
        public int M_SummonTypeId;
        public int M_EntityId;
        public SummonEntity(int _SummonTypeId, int _EntityId)
        {
            M_SummonTypeId = _SummonTypeId;
            M_EntityId = _EntityId;
        }
    }
    public struct BattleTargetData
    {
        public int m_Id;
        public int m_Carp;
        public Vector3 m_Pos;

        public BattleTargetData(int _id, int _carp, Vector3 _pos)
        {
            m_Id = _id;
            m_Carp = _carp;
            m_Pos = _pos;
        }
    }
    /// <summary>
    /// Square room on a grid: _X and _Z are its coordinates in room units, _Length is its side in
    /// world units, and the Open_ flags mark which sides get a gap.
    /// </summary>
    public class AreaData
    {
        public int _X;
        public int _Z;
        public int _Length;
        public bool Open_Up;
        public bool Open_Down;
        public bool Open_Left;
        public bool Open_Right;
        public Vector3 GetCenter()
        {
            // The room origin scales by side length, so _X=2, _Z=-1, _Length=9 gives (18, 0, -9);
            // y stays 0.
            return new Vector3(){x = _X * _Length ,z = _Z *_Length};
            
        }
        /// <summary>
        /// With open false it returns the closed outline: the four corners, then cells 2.._Length-1
        /// on each side whose Open_ flag is false. With open true it adds no corners and fills only
        /// sides whose flag is true, leaving out the three cells centered on number. Sides whose
        /// flag doesn't match the mode contribute nothing, so the two calls cover different sides.
        /// </summary>
        public List<Vector3> GetWalls(bool open)
        {
            List<Vector3> data = new List<Vector3>();
            // Middle cell of a side: _Length 9 gives 5, so cells 4, 5 and 6 are skipped and 2, 3,
            // 7, 8 remain; _Length 10 also gives 5.
            int number =(_Length-1)/2+1;
            //拐角
            if (!open)
            {
                data.Add(LocalToWorld(new Vector3(1,0,1)));
                data.Add(LocalToWorld(new Vector3(1,0,_Length)));
                data.Add(LocalToWorld(new Vector3(_Length,0,1)));
                data.Add((LocalToWorld(new Vector3(_Length,0,_Length))));
            }
            // Runs from 2 to _Length-1 because cells 1 and _Length are the corners, which only the
            // closed case adds.
            for (int i = 2; i < _Length; i++)
            {
                //UP
                if (open && Open_Up &&i!=number&&i!=number-1 && i != number+1)
                {
                    data.Add(LocalToWorld(new Vector3(i, 0, _Length)));
                }
                if (!open && !Open_Up)
                {
                    data.Add(LocalToWorld(new Vector3(i,0,_Length)));
                }
                //Down
                if (open&&Open_Down && i!=number&&i!=number-1 && i != number+1)
                {
                    data.Add(LocalToWorld(new Vector3(i, 0,1)));
                }
                if (!open && !Open_Down)
                {
                    data.Add(LocalToWorld(new Vector3(i,0,1)));
                }
                //Left
                if (open &&Open_Left && i!=number&&i!=number-1 && i != number+1)
                {
                    data.Add(LocalToWorld(new Vector3(1, 0,i)));
                }
                if (!open && !Open_Left)
                {
                    data.Add(LocalToWorld(new Vector3(1,0,i)));
                }
                //Right
                if (open && Open_Right && i!=number&&i!=number-1 && i != number+1)
                {
                    data.Add(LocalToWorld(new Vector3(_Length,0,i)));
                }
                if (!open && !Open_Right)
                {
                    data.Add(LocalToWorld(new Vector3(_Length,0,i)));
                }
            }
            return data;
        }
        private  Vector3 LocalToWorld(Vector3 _pos)
        {
           // Local cells run 1.._Length, and subtracting (_Length+1)/2 centers them on GetCenter.
           // With _X=1 and _Length=9 the offset is 5, so local 1 maps to x=5, local 5 to 9 (the
           // center) and local 9 to 13; y is always 0.
           return new Vector3(){x= _X*_Length+_pos.x -(_Length+1)/2f,z= _Z*_Length+_pos.z -(_Length+1)/2f};
        }
    }
    public class Oder_Point
    {
        public Enum_Unit_State _OderType;
        public float _X;
        public float _Z;
        /// <summary>
        /// The order type defaults to Attack when only coordinates are given.
        /// </summary>
        public Oder_Point(float x, float z, Enum_Unit_State oderType = Enum_Unit_State.Attack)
        {
            _OderType = oderType;
            _X = x;
            _Z = z;
        }
    }
}
