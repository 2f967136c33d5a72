/*
 * Moves objects along with a target transform without real parenting. Each frame the target's
 * movement since the stored M_Pos is added to the object's position. For M_Type 0, a change in the
 * target's yaw also swings the object around the target. A type 0 object whose target is gone is
 * marked dead; other types stay where they are.
 */
using UnityEngine;
using Unity.Entities;

namespace RenroRex
{
    public class D3_ParentMoveSystem : ComponentSystem
    {
        private struct Components
        {
            public ParentMoveData ParentData;
            public EntityBaseData BaseData;
            public Transform Transform;
        }

        protected override void OnUpdate()
        {
            float Delta_T = Time.deltaTime;
            if (Game.C_TempData == null || Game.C_TempData.Battle.Pause) return;
            foreach (var item in GetEntities<Components>())
            {
                // Unity's null comparison also holds for a destroyed Transform, so this case
                // covers a destroyed target as well.
                if (item.ParentData.M_ParentTarget == null)
                {
                    if (item.ParentData.M_Type == 0)
                    {
                        item.BaseData.M_State = Enum_Unit_State.Dead;
                    }
                    continue;
                }
                if (item.ParentData.M_ParentTarget.position != item.ParentData.M_Pos)
                {
                    // Only the target's movement since the last frame is added, so the object
                    // keeps any movement of its own.
                    item.Transform.position += (item.ParentData.M_ParentTarget.position - item.ParentData.M_Pos);
                    item.ParentData.M_Pos = item.ParentData.M_ParentTarget.position;
                }
                if (item.ParentData.M_ParentTarget.eulerAngles != item.ParentData.M_Angle)
                {
                    if (item.ParentData.M_Type == 0)
                    {
                        Vector3 offset = item.Transform.position - item.ParentData.M_ParentTarget.position;
                        float deltaYaw = item.ParentData.M_ParentTarget.eulerAngles.y - item.ParentData.M_Angle.y;
                        // This rotates the offset by the yaw change around Y. An offset of (0,0,1)
                        // with deltaYaw 90 becomes (1,0,0), so a point ahead of the target swings
                        // to its right as it turns right.
                        float newX = offset.x * Mathf.Cos(deltaYaw / 180 * Mathf.PI) + offset.z * Mathf.Sin(deltaYaw / 180 * Mathf.PI);
                        float newZ = offset.z * Mathf.Cos(deltaYaw / 180 * Mathf.PI) - offset.x * Mathf.Sin(deltaYaw / 180 * Mathf.PI);
                        // The offset's height is dropped, so the object ends up at the target's
                        // height.
                        item.Transform.position = item.ParentData.M_ParentTarget.position + new Vector3(newX, 0, newZ);
                        item.ParentData.M_Angle = item.ParentData.M_ParentTarget.eulerAngles; 
                    }
                }
            }
        }
    }
}
