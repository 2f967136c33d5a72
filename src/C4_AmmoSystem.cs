/*
 * Spends ammo when a weapon fires and keeps OwnAmmo in step with the ammo count. A set FireAmmo
 * flag runs FireAmmo, which deducts ammo by cost mode and reports the count to the UI for camp 1
 * heroes. On empty ammo it may stop the weapon, send notices, mark the unit dead or remove its
 * normal weapon. OwnAmmo is then recomputed from M_Num and M_NumNeed. This system checks only for
 * missing battle data, not pause, so it also runs while paused.
 */
using UnityEngine;
using Unity.Entities;
using Random = UnityEngine.Random;

namespace RenroRex
{
    public class C4_AmmoSystem : ComponentSystem
    {
        private struct Components
        {
            public EntityAmmoData EntityAmmo;
            public EntityAttackData EntityAttack;
            public Transform Transform;
        }

        protected override void OnUpdate()
        {
            if (Game.C_TempData == null) return;
            foreach (var item in GetEntities<Components>())
            {
                if (item.EntityAttack.FireAmmo)
                {
                    FireAmmo(item);
                }

                // This runs after FireAmmo, so the flag reflects the count after this frame's
                // shot. For example, 2 ammo with a need of 3 gives false.
                if (item.EntityAmmo.M_Num >= item.EntityAmmo.M_NumNeed) 
                {
                    item.EntityAttack.OwnAmmo = true;
                }
                else
                {
                    item.EntityAttack.OwnAmmo = false;
                }
            }
        }

        void FireAmmo(Components item)
        {
            // The flag is cleared first, so each request produces one shot.
            item.EntityAttack.FireAmmo = false;
            // There are three cost modes. A free shot consumes only its own flag, an all-cost shot
            // empties the ammo, and the default subtracts M_NumNeed (5 - 3 leaves 2).
            if (item.EntityAttack.FireAmmoNoCost)
            {
                item.EntityAttack.FireAmmoNoCost = false;
            }
            else if(item.EntityAttack.FireAmmoAllCost)
            {
                item.EntityAmmo.M_Num = 0;
                item.EntityAttack.FireAmmoAllCost = false;
            }
            else
            {
                item.EntityAmmo.M_Num -= item.EntityAmmo.M_NumNeed;
                if (item.EntityAmmo.M_Num < 0)
                {
                    Debug.Log(item.EntityAttack.name);
                }
            }

            //生产船弹药衰竭清理
            var teamdata = item.Transform.parent.GetComponent<EntityBaseData>();
            if (teamdata.Carp == 1 && teamdata.Type == Enum_UnitType.Hero)
            {
                Game.C_MsgEvent.SendMessage(EnumEvenKey.UI, new EvenK_V("Ammo_Updata", item.EntityAmmo.M_Num));
            }
            // The out-of-ammo handling runs only when the count is exactly zero.
            if (item.EntityAmmo.M_Num == 0)
            {
                // Weapons of type 2 keep working with no ammo; every other type stops.
                if (item.EntityAttack.WeaponType != 2)
                {
                    item.EntityAttack.Work = false;
                }

                // When a type 1 weapon of a camp 1 hero or unit runs dry, HeroHitFinish is sent.
                if(item.EntityAttack.WeaponType == 1 )
                {
                    if (teamdata.Carp == 1 && (teamdata.Type == Enum_UnitType.Hero || teamdata.Type == Enum_UnitType.Unit))
                    {
                        Game.C_MsgEvent.SendMessage(EnumEvenKey.HeroState, new EvenK_V("HeroHitFinish", 0));
                    }
                }

                   
                // With M_AutoDestroy 1, an empty weapon kills its unit, and a battle event
                // carrying the unit's id, camp, type and class is broadcast.
                if (item.EntityAmmo.M_AutoDestroy == 1 )
                {
                    teamdata.M_State = Enum_Unit_State.Dead;
                    EvenData data = new EvenData(10, 0, 0, Enum_UnitType.Skill, 0, 0);
                    data._UnitId = teamdata.UnitId;
                    data._Carp = teamdata.Carp;
                    data._UnitType = teamdata.Type;
                    data._UnitClass = teamdata.Hero_ID_OrType;
                    Game.C_MsgEvent.SendMessage(EnumEvenKey.BattleEven, new EvenK_V("BattleEven", data));
                    
                }
                //移除单位武器
                if (item.EntityAmmo.M_AutoDestroy == 2 && teamdata.M_NormalWeapon.WeaponType == 1)
                {
                    // With M_AutoDestroy 2, the normal weapon is removed only when it is of type
                    // 1.
                    Function_Battle.RemoveNormalWeapon(teamdata);
                }
            }
        }
    }
}
