/*
 * Starts and stops chasing based on the main weapon's Target_View, which includes filtered targets
 * beyond attack range. Only units in Normal state with TargetMove on start chasing. A chase sets a
 * Move state and an Attack order aimed at the target's position at that moment.
 */
using UnityEngine;
using Unity.Entities;

namespace RenroRex
{
    public class B2_AutoMoveSystem : ComponentSystem
    {
        private struct Components
        {
            public EntityMoveData EntityMove;
            public EntityBaseData EntityBase;
            public Transform Transform;
        }

        protected override void OnUpdate()
        {
            if (Game.C_TempData==null|| Game.C_TempData.Battle.Pause)
            {
                return;
            }
            foreach (var item in GetEntities<B2_AutoMoveSystem.Components>())
            {
                if (item.EntityBase.M_MainWeapon == null)
                {
                    continue;
                }
                AutoStarMove(item, item.EntityBase.M_MainWeapon.Target_View);
                AutoStopMove(item, item.EntityBase.M_MainWeapon.Target_View);
            }
        }

        void AutoStarMove(Components _item, EntityBaseData _Target)
        {
            if (_item.EntityBase.M_State != Enum_Unit_State.Normal)
            {
                return;
            }
            if (_Target != null && _item.EntityMove.TargetMove == true)
            {
                _item.EntityBase.M_State = Enum_Unit_State.Move;
                _item.EntityBase.M_AnimState = Enum_UnitAnim.Move;
                _item.EntityBase.M_Order = Enum_Unit_State.Attack;

                // The order point is a snapshot of x and z. Since only Normal units pass the check
                // above, it is not refreshed here while the unit moves.
                _item.EntityBase.M_Order_Piont = new Oder_Point(_Target.transform.position.x, _Target.transform.position.z, Enum_Unit_State.Attack);
            }
        }

        void AutoStopMove(Components _item, EntityBaseData _Target)
        {
            if (_item.EntityBase.M_State != Enum_Unit_State.Move)
            {
                return;
            }
            if (_Target != null)
            {
                return;
            }
            // A chase started above sets M_Order to Attack, so this method does not end it. It
            // stops only once the order is back to Normal, as SotpMoveOder in B3_AutoOrderMove
            // sets it.
            if (_item.EntityBase.M_Order != Enum_Unit_State.Normal)
            {
                return;
            }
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
