/*
 * Walks units in the Normal state forward at Speed units per second, and stops while the battle is
 * paused. Slip units move through Move_Slip, which checks world X and Z separately so they slide
 * along obstacles. Other units move along their local forward with no collision check.
 */
using UnityEngine;
using Unity.Entities;
using static RenroRex.EntityMoveData;

namespace RenroRex
{

    /// <summary>
    /// 自动行走
    /// </summary>
    public class D5_MoveSystem : ComponentSystem
    {

        private struct Components
        {
            public EntityBaseData entityBase;
            public EntityMoveData entityMove;
            public Transform transform;
        }

        protected override void OnUpdate()
        {
            float Delta_T = Time.deltaTime;
            if (Game.C_TempData == null || Game.C_TempData.Battle.Pause) return;
            foreach (var item in GetEntities<Components>())
            {
                if(item.entityBase.M_State == Enum_Unit_State.Normal)
                {
                    // Non-slip movement translates in local space and can pass through obstacles.
                    if(item.entityMove.Slip)
                    {
                        Move_Slip(item, Delta_T);
                    }
                    else
                        item.transform.Translate(Vector3.forward * item.entityMove.Speed * Delta_T);
                }           
            }
        }

        /// <summary>
        /// For example, yaw 90 with Speed 5 and a 0.02 s frame gives x = 0.1 and z ≈ 0. An axis
        /// whose ray check hits is zeroed. entityMove.Type is passed as the last ray-check
        /// argument, where the jump system passes 1.
        /// </summary>
        void Move_Slip(Components item, float deltaTime)
        {
            float x = 0;
            float z = 0;
            if (!Function_Condition.RayCollider_X(item.transform, item.entityBase.Size, item.entityMove.Speed * deltaTime, item.entityMove.Type))
                x = Mathf.Sin(item.transform.eulerAngles.y / 180 * Mathf.PI) * item.entityMove.Speed * deltaTime;
            if (!Function_Condition.RayCollider_Z(item.transform, item.entityBase.Size, item.entityMove.Speed * deltaTime, item.entityMove.Type))
                z = Mathf.Cos(item.transform.eulerAngles.y / 180 * Mathf.PI) * item.entityMove.Speed * deltaTime;

            item.transform.Translate(new Vector3(x, 0, z), Space.World);
        }
    }
}
