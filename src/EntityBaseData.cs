using System;
using System.Collections.Generic;
using UnityEngine;

namespace RenroRex
{
    /// <summary>
    /// Core per unit combat record: ids, camp, type, size, state, orders, weapons and pooled
    /// resources.
    /// </summary>
    public class EntityBaseData : MonoBehaviour
    {
        /// <summary>
        /// 瑞彸
        /// </summary>
        public int UnitId;
        /// <summary>
        /// 瑞彸
        /// </summary>
        public int CfgId;
        /// <summary>
        /// 杅昢
        /// </summary>
        public int Carp;
        /// <summary>
        /// 斛晤
        /// </summary>
        public Enum_UnitType Type;
        /// <summary>
        ///硔耀ぎ雸朕
        /// </summary>
        public int Hero_ID_OrType;
        /// <summary>
        /// 測埠
        /// </summary>
        public float Size;
        /// <summary>
        /// 蛹俶隅玖
        /// </summary>
        public bool Dead_Clear;
        /// <summary>
        /// 眕醱硉
        /// </summary>
        public Battle_Attack_Val Battle_Attack_Val;
        /// <summary>
        /// 刉壺絃堤雄硌玌闪
        /// </summary>
        public EntityBaseData DamageOrigin;

        /// <summary>
        /// 晤え
        /// </summary>
        public Enum_Unit_State M_BaseState;
        public Enum_Unit_State M_State;
        public Enum_UnitAnim M_AnimState = Enum_UnitAnim.Enter;
        public Oder_Point M_Order_Piont;
        public Enum_Unit_State M_Order = Enum_Unit_State.Normal;
        public AnimatorPlay M_AnimatorPlay;
        /// <summary>
        /// 隅伎
        /// </summary>
        public List<BuffPathOderData> M_Follow_All = new List<BuffPathOderData>();
        /// <summary>
        /// 奻埭
        /// </summary>
        public List<int> M_Chille_All = new List<int>();
        /// <summary>
        /// 奻埭醱硉
        /// </summary>
        public List<EntityBaseData> M_View_All = new List<EntityBaseData>();
        /// <summary>
        /// 雄硌
        /// </summary>
        public List<EntityAttackData> M_TriggerWeapon = new List<EntityAttackData>();

        /// <summary>
        /// 雄硌
        /// </summary>
        public List<EntityAttackData> M_SkillWeapon = new List<EntityAttackData>();
        /// <summary>
        /// Main, normal and base weapon slots are kept apart from the trigger and skill weapon
        /// lists.
        /// </summary>
        public EntityAttackData M_MainWeapon;
        public EntityAttackData M_NormalWeapon;
        public EntityAttackData M_BaseWeapon;

        /// <summary>
        /// 苀掅控跡隅
        /// </summary>
        public List<Transform> M_PoolResList = new List<Transform>();

        public bool PlayerCont;
        public EntityBaseData MountMaster;
        public int DeadDropId;
        public int[] DeadEntity;

    }
}
