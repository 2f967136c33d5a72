/*
 * Turns battle events collected by manager entities into ammo for entities that have trigger and
 * ammo data. Each manager's Dic_EvenTrigger maps a trigger type to that frame's events. Every
 * entity whose TriggerType has a list checks each event against its filters. A match increases
 * TriggerNum, and once TriggerNum reaches the ammo's M_NumNeed, AmmoNumRe is added to M_Num. The
 * dictionary is cleared after all entities are checked, so each event counts once. C4_AmmoSystem
 * later turns the new ammo count into the OwnAmmo flag.
 */
using System.Collections.Generic;
using UnityEngine;
using Unity.Entities;
using Random = UnityEngine.Random;

namespace RenroRex
{

    /// <summary>
    /// 技能触发系统
    /// </summary>
    public class C3_TriggerSystem : ComponentSystem
    {
        private struct ManagerComponents
        {
            public EvenTriggerData ManagerTrigger;
        }

        private struct EntityComponents
        {
            public EntityTriggerData EntityTrigger;
            public EntityAmmoData EntityAmmo;
        }

        protected override void OnUpdate()
        {
            if (Game.C_TempData == null || Game.C_TempData.Battle.Pause) return;
            foreach (var manager in GetEntities<ManagerComponents>())
            {
                foreach (var entity in GetEntities<EntityComponents>())
                {
                    // Entities whose trigger type has no events this frame are skipped.
                    if (manager.ManagerTrigger.Dic_EvenTrigger.ContainsKey(entity.EntityTrigger.TriggerType))
                    {
                        List<EvenData> evens = manager.ManagerTrigger.Dic_EvenTrigger[entity.EntityTrigger.TriggerType];
                        for (int i = 0; i < evens.Count; i++)
                        {
                            // A TriggerNumMax of -1 means unlimited. Otherwise counting stops once
                            // TriggerNum reaches the max.
                            if(entity.EntityTrigger.TriggerNumMax == -1 || entity.EntityTrigger.TriggerNum < entity.EntityTrigger.TriggerNumMax)
                            {
                                // Each filter list accepts any value when it is empty. Otherwise
                                // the event's camp, unit type, class, unit id and config id must
                                // be listed. Id_Not works the other way and rejects listed ids.
                                if (entity.EntityTrigger.Carp_List.Count <= 0 || entity.EntityTrigger.Carp_List.Contains(evens[i]._Carp))
                                {
                                    if (entity.EntityTrigger.Type_List.Count <= 0 || entity.EntityTrigger.Type_List.Contains(evens[i]._UnitType))
                                    {
                                        if (entity.EntityTrigger.Class_List.Count <= 0 || entity.EntityTrigger.Class_List.Contains(evens[i]._UnitClass))
                                        {
                                            if (entity.EntityTrigger.Id_Need.Count <= 0 || entity.EntityTrigger.Id_Need.Contains(evens[i]._UnitId))
                                            {
                                                if (entity.EntityTrigger.Id_Not.Count <= 0 || !entity.EntityTrigger.Id_Not.Contains(evens[i]._UnitId))
                                                {
                                                    if (entity.EntityTrigger.CfgId_List.Count <= 0 || entity.EntityTrigger.CfgId_List.Contains(evens[i]._CfgId))
                                                    {                                      
                                                        // Worked case with M_NumNeed 3, AmmoNumRe 1 and no
                                                        // limit: the third match adds 1 ammo and resets the
                                                        // count to 0. With TriggerNumMax 5 the count is
                                                        // never reset, so matches 3, 4 and 5 each add ammo
                                                        // and later events are ignored.
                                                        entity.EntityTrigger.TriggerNum += 1;   
                                                        if (entity.EntityAmmo.M_NumNeed <= entity.EntityTrigger.TriggerNum)
                                                        {
                                                            entity.EntityAmmo.M_Num += entity.EntityTrigger.AmmoNumRe;
                                                            if (entity.EntityTrigger.TriggerNumMax == -1)
                                                            {
                                                                entity.EntityTrigger.TriggerNum = 0;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            
                        }
                    }
                }
                // Clearing happens after every entity has seen the events, so all of them share
                // the same event set.
                manager.ManagerTrigger.Dic_EvenTrigger.Clear();
            }
        }

        bool ConFunction(int Carp,int Id)
        {
            return true;
        }
    }
}
