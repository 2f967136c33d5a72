/*
 * Charges weapon cooldowns each frame while a battle is running and not paused, and turns a full
 * cooldown into stored energy. A weapon that is working and holds no energy adds value * deltaTime
 * to M_CoolDownVal until it reaches M_CoolDownMax, which sets OwnEnergy. Setting FireEnergy spends
 * that energy by zeroing the cooldown and clearing both flags. Team data comes from the parent
 * transform's EntityBaseData.
 */
using UnityEngine;
using Unity.Entities;
using Random = UnityEngine.Random;

namespace RenroRex
{
    public class C2_CoolDownSystem : ComponentSystem
    {
        private struct Components
        {
            public EntityAttackData EntityAttack;
            public EntityCoolDownData EntityCoolDown;
            public Transform Transform;
        }

        protected override void OnUpdate()
        {
            float Delta_T = Time.deltaTime;
            if (Game.C_TempData == null || Game.C_TempData.Battle.Pause) return;
            foreach (var item in GetEntities<Components>())
            {
                // Each weapon entity is expected to sit under a unit object, because its team data
                // is read from the parent.
                var team = item.Transform.parent.GetComponent<EntityBaseData>();
                // Firing takes priority, so nothing charges on the frame the energy is spent.
                if (item.EntityAttack.FireEnergy)
                {
                    item.EntityCoolDown.M_CoolDownVal = 0;
                    item.EntityAttack.OwnEnergy = false;
                    item.EntityAttack.FireEnergy = false;
                    
                }
                //计算冷却技能冷却值
                else if (item.EntityAttack.Work && !item.EntityAttack.OwnEnergy)
                {
                    // The base rate is 1 per second. For camp 1 normal weapons (type 0) the battle
                    // cooldown attribute is added: with 0.5 the rate is 1.5, so a max of 3 fills
                    // in 2 seconds.
                    float value = 1;
                    if (team.Carp == 1 && item.EntityAttack.WeaponType == 0)
                    {
                        value += (float)Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.B_NormalCoolDwone);
                    }
                    
                    item.EntityCoolDown.M_CoolDownVal += value * Delta_T;

                    // While a unit's main weapon recharges under a Normal order, the unit shows
                    // its idle animation.
                    if (team.M_MainWeapon == item.EntityAttack)
                    {
                        if (team.M_Order == Enum_Unit_State.Normal)
                        {
                            team.M_AnimState = Enum_UnitAnim.Idle;
                        }
                        
                    }
    

                    // The value is not clamped and may pass the max. Charging stops from the next
                    // frame because OwnEnergy then fails the else-if test.
                    if (item.EntityCoolDown.M_CoolDownVal >= item.EntityCoolDown.M_CoolDownMax)
                    {
                        item.EntityAttack.OwnEnergy = true;
                    }
                }
                
            }            
        }
    }
}
