/*
 * Holds one weapon's or skill's settings and runtime flags as public fields on a Unity component,
 * with no logic of its own, so other code reads and writes them directly. The battle HUD shows a
 * skill icon while NoTargetAttack is true or Target_Now is not null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace RenroRex
{
    public class EntityAttackData : MonoBehaviour
    {
        //砓茞
        public int CfgId;
        public int WeaponType;
        public bool AutoDestroy;
        /// <summary>
        /// The battle HUD's skill button sets this to true only when OwnEnergy and OwnAmmo are both
        /// true.
        /// </summary>
        public bool Work;
        public bool OwnEnergy;
        public bool OwnAmmo;
        public bool FireEnergy;
        public bool FireAmmo;
        public bool FireTarget;
        public bool FireAmmoNoCost;     //裁砉峈㵐2比
        public bool FireAmmoAllCost;    //狟紨跡猾郯ぶㄗ億硅綴俴繫衄ㄘ
        public bool Repeat;
        public EntityBaseData Target_View;
        public EntityBaseData Target_Now;

        public int M_ShakeCamera;
        public int BackNum;
        public List<int> List_Repeat = new List<int>();
        public List<EntityBaseData> Target_All = new List<EntityBaseData>();
        public List<SummonEntity> Attack_Summon = new List<SummonEntity>();
        public int Attack_DamageId;
        public int Attack_EvenId;
        public bool NoTargetAttack;
        public bool FireRot;
        public int ShowEffect;
        public int HitEffect;
        public int Audio;
        public int FireSelfFly;
        public int[] AnimType;
    }
}
