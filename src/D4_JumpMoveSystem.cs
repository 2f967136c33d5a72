/*
 * Moves units in the Fly state along a jump arc. Horizontal motion follows the unit's yaw at
 * M_Speed_Z, and vertical motion uses M_Speed_Y, which gravity M_JumpSpeed_G reduces. When M_Time
 * runs out, the unit gets back M_LastState, is set down at height 0, and gets an animation that
 * matches the restored state.
 */
using UnityEngine;
using Unity.Entities;

namespace RenroRex
{
    public class D4_JumpMoveSystem : ComponentSystem
    {
        private struct Components
        {
            public EntityBaseData entityBase;
            public BuffJumpData EntityJump;
            public Transform transform;
        }

        protected override void OnUpdate()
        {
            if (Game.C_TempData == null || Game.C_TempData.Battle.Pause) return;
            float Delta_T = Time.deltaTime;
            foreach (var item in GetEntities<Components>())
            {
                if (item.entityBase.M_State == Enum_Unit_State.Fly)
                {
                    item.EntityJump.M_Time -= Delta_T;
                    if (item.EntityJump.M_Speed_Z != 0)
                    {
                        float x = 0;
                        float z = 0;
                        // The X and Z steps are checked separately, and each is dropped if its ray
                        // check hits, unless M_Pass is set. A blocked unit therefore slides along
                        // the free axis. Yaw 0 moves along +Z and yaw 90 along +X.
                        if (item.EntityJump.M_Pass || !Function_Condition.RayCollider_X(item.transform, item.entityBase.Size, item.EntityJump.M_Speed_Z * Delta_T, 1))
                            x = Mathf.Sin(item.transform.eulerAngles.y / 180 * Mathf.PI) * item.EntityJump.M_Speed_Z * Delta_T;
                        if (item.EntityJump.M_Pass || !Function_Condition.RayCollider_Z(item.transform, item.entityBase.Size, item.EntityJump.M_Speed_Z * Delta_T, 1))
                            z = Mathf.Cos(item.transform.eulerAngles.y / 180 * Mathf.PI) * item.EntityJump.M_Speed_Z * Delta_T;

                        item.transform.Translate(new Vector3(x, 0, z), Space.World);
                    }
                    item.transform.Translate(0, item.EntityJump.M_Speed_Y * Delta_T, 0, Space.World);
                    // Gravity applies only when the jump has horizontal speed, so a purely
                    // vertical jump keeps a constant Y speed until M_Time ends.
                    if (item.EntityJump.M_Speed_Z != 0)
                    {
                        item.EntityJump.M_Speed_Y -= item.EntityJump.M_JumpSpeed_G * Delta_T;
                    }

                    if (item.EntityJump.M_Time <= 0)
                    {
                        item.entityBase.M_State = item.EntityJump.M_LastState;
                        // Landing always sets the height to 0, whatever the arc reached.
                        item.transform.position = new Vector3(item.transform.position.x, 0 ,item.transform.position.z);
                        // The animation follows the restored state: Attack plays the attack
                        // animation, Normal plays move, and any other state plays idle.
                        if(item.entityBase.M_State == Enum_Unit_State.Attack)
                        {
                            item.entityBase.M_AnimState = Enum_UnitAnim.Attack;
                        }
                        else if(item.entityBase.M_State == Enum_Unit_State.Normal)
                        {
                            item.entityBase.M_AnimState = Enum_UnitAnim.Move;
                        }
                        else
                        {
                            item.entityBase.M_AnimState = Enum_UnitAnim.Idle;
                        }
                    }
                }
            }
        }
    }
}
