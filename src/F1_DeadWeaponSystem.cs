/*
 * Each unpaused frame, collects every object whose attack data has AutoDestroy set. It then
 * destroys them in a second pass after the scan, so the injected arrays are not disturbed while
 * they are being indexed.
 */
using System.Collections.Generic;
using Unity.Entities;
using UnityEngine;

namespace RenroRex
{
    public class F1_DeadWeaponSystem : ComponentSystem
    {
        private struct Entities
        {
            public readonly int Length;
            public GameObjectArray gameObjects;
            public ComponentArray<Transform> transform;
            public ComponentArray<EntityAttackData> AttackData;
        }
        [Inject] private Entities entities;

        protected override void OnUpdate()
        {
            if (Game.C_TempData == null || Game.C_TempData.Battle.Pause) { return; }
            List<GameObject> _destroyGo = new List<GameObject>();
            for (int i = 0; i < entities.Length; i++)
            {
                if (entities.AttackData[i].AutoDestroy)
                {
                    _destroyGo.Add(entities.AttackData[i].gameObject);
                }
            }
            foreach (var item in _destroyGo)
            {
                GameObject.Destroy(item);
            }
        }
    }
}
