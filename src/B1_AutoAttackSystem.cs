/*
 * Switches units between attacking and their base state, based on their main weapon's current
 * target. AutoStarAttack runs before AutoStoppAttack each frame. As a result, a unit that enters
 * Attack with no target, NoTargetAttack on and OwnAmmo off is returned to M_BaseState in the same
 * frame. Attacking units with FireRot on then turn toward the target.
 */
using Unity.Entities;
using UnityEngine;
namespace RenroRex
{
    public class B1_AutoAttackSystem : ComponentSystem
    {
        private struct Components
        {
            public EntityBaseData EntityBase;
            public Transform Transform;
        }

        protected override void OnUpdate()
        {
            if (Game.C_TempData==null|| Game.C_TempData.Battle.Pause)
            {
                return;
            }
            foreach (var item in GetEntities<B1_AutoAttackSystem.Components>())
            {

                if (item.EntityBase.M_MainWeapon == null)
                {
                    continue;
                }
                AutoStarAttack(item, item.EntityBase.M_MainWeapon);
                AutoStoppAttack(item, item.EntityBase.M_MainWeapon);
                if (item.EntityBase.M_State == Enum_Unit_State.Attack && item.EntityBase.M_MainWeapon.FireRot)
                {
                    if (item.EntityBase.M_MainWeapon.Target_Now!=null)
                    {
                        // The look point uses the target's x and z with y set to 0, so the facing
                        // points toward ground level rather than the target's height.
                        item.Transform.LookAt(new Vector3(item.EntityBase.M_MainWeapon.Target_Now.transform.position.x, 0, item.EntityBase.M_MainWeapon.Target_Now.transform.position.z));
                    }
                }
            }
        }

        void AutoStarAttack(Components _item ,EntityAttackData _AttackData)
        {

            if (_item.EntityBase.M_State != Enum_Unit_State.Normal && _item.EntityBase.M_State != Enum_Unit_State.Move)
            {
                return;
            }
            if (_AttackData.Target_Now == null && !_AttackData.NoTargetAttack)
            {
                return;
            }
            // A unit under a Move order keeps moving instead of stopping to attack.
            if (_item.EntityBase.M_Order == Enum_Unit_State.Move)
            {
                return;
            }
            _item.EntityBase.M_State = Enum_Unit_State.Attack;
            if (_item.EntityBase.M_AnimState == Enum_UnitAnim.Move)
            {
                _item.EntityBase.M_AnimState = Enum_UnitAnim.Idle;
            }
        }

        void AutoStoppAttack(Components _item ,EntityAttackData _AttackData)
        {
            if (_item.EntityBase.M_State != Enum_Unit_State.Attack)
            {
                return;
            }
            if (_AttackData.Target_Now != null)
            {
                return;
            }

            // A weapon that fires without a target and has OwnAmmo keeps attacking with no target.
            if (_AttackData.NoTargetAttack == true && _AttackData.OwnAmmo == true)
            {
                return;
            }
            // Falling back to M_BaseState picks the matching animation: Attack for Attack, Move
            // for Move, and Idle for any other state.
            _item.EntityBase.M_State = _item.EntityBase.M_BaseState;
            if (_item.EntityBase.M_State == Enum_Unit_State.Attack)
            {
                _item.EntityBase.M_AnimState = Enum_UnitAnim.Attack;
                return;
            }
            if (_item.EntityBase.M_State == Enum_Unit_State.Move)
            {
                _item.EntityBase.M_AnimState = Enum_UnitAnim.Move;
                return;
            }
            _item.EntityBase.M_AnimState = Enum_UnitAnim.Idle;
        }
    }
}
