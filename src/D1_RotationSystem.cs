/*
 * Spins every entity that has rotation data about its own Y axis at Speed degrees per second, and
 * stops while the battle is paused.
 */
using UnityEngine;
using Unity.Entities;

namespace RenroRex
{
    public class D1_RotationSystem : ComponentSystem
    {
        private struct Components
        {
            public EntityBaseData entityBase;
            public EntityRotationData entityRotation;
            public Transform transform;
        }

        protected override void OnUpdate()
        {
            float Delta_T = Time.deltaTime;
            if (Game.C_TempData == null || Game.C_TempData.Battle.Pause) return;
            foreach (var item in GetEntities<Components>())
            {
                // For example, a Speed of 90 turns 1.8 degrees in a 0.02 s frame.
                item.transform.Rotate(0,item.entityRotation.Speed * Delta_T, 0);
            }
        }
    }
}
