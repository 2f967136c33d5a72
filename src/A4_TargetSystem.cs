/*
 * Chooses targets for every attack component from the seen list its parent unit built. A component
 * is processed only when it is working or dialogue-driven and its FireTarget flag is set.
 * FireTarget is cleared at the end, so each view scan yields one selection. Candidates passing
 * SeletTarget go to View_Effect, and those also within Range_Attack go to Target_All. Target_Now
 * is the nearest of Target_All, optionally limited to those with a clear ray. Target_View is
 * Target_Now or, without one, the nearest filtered candidate at any distance.
 */
using UnityEngine;
using Unity.Entities;
using System.Collections.Generic;
using RenroRex;
using System;

namespace RenroRex
{
    public class A4_TargetSystem : ComponentSystem
    {
        private struct Components
        {
            public EntityTargetData _TargetData;
            public EntityAttackData _AttackData;
            public Transform _Transform;
        }

        protected override void OnUpdate()
        {
            if (Game.C_TempData==null|| Game.C_TempData.Battle.Pause)
            {
                return;
            }
            foreach (var item in GetEntities<A4_TargetSystem.Components>())
            {
                // Cleared before the skip checks, so a skipped component has an empty Target_All
                // but keeps its previous Target_Now and Target_View.
                item._AttackData.Target_All.Clear();
                if (item._AttackData.Work==false && item._TargetData.Dialogue==false)
                {
                    continue;
                }
                if (item._AttackData.FireTarget==false)
                {
                    continue;
                }
                
                Transform father = item._Transform.parent;
                // The component's transform parent must carry EntityBaseData; its M_View_All is
                // the source of candidates.
                List<EntityBaseData> View_All = father.GetComponent<EntityBaseData>().M_View_All;
                
                if (View_All.Count==0)
                {
                    item._AttackData.Target_Now = null;
                    item._AttackData.Target_View = null;
                    continue;
                }
                List<EntityBaseData> View_Effect = new List<EntityBaseData>();

                foreach (var ite in View_All)
                {
                    if (SeletTarget(item, ite))
                    {
                        //方位过滤
                        if (item._TargetData.Range_Attack < 0 || (item._Transform.position - ite.transform.position).magnitude < item._TargetData.Range_Attack)
                        {
                            item._AttackData.Target_All.Add(ite);
                        }
                        View_Effect.Add(ite);                     
                    }
                }

                List<EntityBaseData> ray_target = new List<EntityBaseData>();
                if (item._TargetData.TargetSelet == 1)
                {
                    ray_target = Ray_Selet(item._Transform.position, item._AttackData.Target_All);//射线探测
                }
     
                // If no target has a clear ray, all in-range targets are used rather than none.
                if (ray_target.Count==0)
                {
                    ray_target = item._AttackData.Target_All;//射线探测 探测结果为0时 不生效射线探测
                }
             
                item._AttackData.Target_Now = Selet_MainTarget(ray_target, item._Transform.position);

                if (item._AttackData.Target_Now == null)
                {
                    item._AttackData.Target_View = Selet_MainTarget(View_Effect, item._Transform.position);
                }
                else
                {
                    item._AttackData.Target_View = item._AttackData.Target_Now;
                }
                item._AttackData.FireTarget = false;
            }
        }

        EntityBaseData Selet_MainTarget(List<EntityBaseData> Target_All, Vector3 self)
        {
            // Targets 999999 or more units away are never chosen, and an empty list returns null.
            float D_Min = 999999;
            EntityBaseData D_Target = null;
            for (int i = 0; i < Target_All.Count; i++)
            {
                float tempDis = (self - Target_All[i].transform.position).magnitude;
                if (tempDis<D_Min)
                {
                    D_Min = tempDis;
                    D_Target = Target_All[i];
                }
            }
            return D_Target;

        }
       
        bool SeletTarget(Components item, EntityBaseData TargetBaseData)
        {
            if (TargetBaseData.M_State == Enum_Unit_State.Dead)
            {
                return false;
            }
            // Carp_List and Type_List are required matches, so an empty list rejects every
            // candidate. Id_Need and Id_Not only apply when non-empty.
            if (!item._TargetData.Carp_List.Contains(TargetBaseData.Carp))
            {
                return false;
            }
            if (!item._TargetData.Type_List.Contains(TargetBaseData.Type))
            {
                return false;
            }
            if (item._TargetData.Id_Need.Count > 0 && !item._TargetData.Id_Need.Contains(TargetBaseData.UnitId))
            {
                return false;
            }
            if (item._TargetData.Id_Not.Count > 0 && item._TargetData.Id_Not.Contains(TargetBaseData.UnitId))
            {
                return false;
            }
            // With Repeat on, units whose UnitId is already in List_Repeat are excluded.
            if (item._AttackData.Repeat==true && item._AttackData.List_Repeat.Contains(TargetBaseData.UnitId))
            {
                return false;
            }
            if (item._TargetData.Dialogue)
            {
                EntityDialogueData dia = TargetBaseData.GetComponent<EntityDialogueData>();
                if (dia==null)
                {
                    return false;
                }
            }
            return true;
        }

        List<EntityBaseData> Ray_Selet(Vector3 self, List<EntityBaseData> Target_All)
        {
            List<EntityBaseData> Target_Eff = new List<EntityBaseData>();
            for (int i = 0; i < Target_All.Count; i++)
            {
                Ray nowRay = new Ray(self, Target_All[i].transform.position - self);
                RaycastHit nowHit;
                // The ray has no length or layer limit, so anything in front of the target,
                // including another unit, makes it fail.
                Physics.Raycast(nowRay, out nowHit);
                if (nowHit.transform == Target_All[i].transform)
                {
                    Target_Eff.Add(Target_All[i]);
                }
            }
            return Target_Eff;
        }
    }
}
