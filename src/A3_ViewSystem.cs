/*
 * Rebuilds each unit's list of seen entities, M_View_All, on a timer. The list is cleared every
 * frame for every unit, but only units in Normal, Attack or Move state whose M_TimeNow countdown
 * has expired scan again. On that frame their main, skill and trigger weapons get FireTarget set,
 * which the target-choosing system reads and then clears. A scan adds results from a sphere probe
 * (a ray fan when M_Sphere_Type is 2, an overlap sphere otherwise), a forward ray and an oriented
 * box, then restarts the countdown from M_TimeMax.
 */
using RenroRex;
using System;
using Unity.Entities;
using UnityEngine;
namespace RenroRex
{
    public class A3_ViewSystem : ComponentSystem
    {
        private struct Components
        {
            public EntityBaseData _BaseData;
            public EntityViewData _ViewData;
            public Transform _Transform;
        }


        protected override void OnUpdate()
        {
            if (Game.C_TempData==null|| Game.C_TempData.Battle.Pause)
            {
                return;
            }
            float deltaTime = Time.deltaTime;
            foreach (var item in GetEntities<A3_ViewSystem.Components>())
            {
                // Clearing before the state and timer checks means the list holds entries only on
                // scan frames, the same frames that set FireTarget.
                item._BaseData.M_View_All.Clear();//重置视野
                if (item._BaseData.M_State != Enum_Unit_State.Normal && item._BaseData.M_State != Enum_Unit_State.Attack && item._BaseData.M_State != Enum_Unit_State.Move)
                {
                    continue;
                }
                item._ViewData.M_TimeNow -= deltaTime;
                if (item._ViewData.M_TimeNow>0)
                {
                    continue;
                }

                item._BaseData.M_MainWeapon.FireTarget = true;
                foreach (var ite in item._BaseData.M_SkillWeapon)
                {
                    ite.FireTarget = true;
                }
                foreach (var ite in item._BaseData.M_TriggerWeapon)
                {
                    ite.FireTarget = true;
                }

                if (item._ViewData.M_Sphere_Type==2)
                {
                    RaySphereTarget(item);
                }
                else
                {
                    RayColliderSphere(item, item._ViewData.M_Sphere_Type);
                }
                RayChilleTarget(item,deltaTime);
                RayColliderBox(item);
                // Resetting after the probes means a M_TimeMax of 0 rescans on every frame.
                item._ViewData.M_TimeNow = item._ViewData.M_TimeMax;
            }
        }

        /* 范围探测*/
        void RayColliderSphere(Components item, int type)
        {
            if (item._ViewData.M_Sphere_Range < 0.01f)
            {
                return;
            }
            int type_layer;
            if (type==0)
            {
                // Type 0 includes the Wall layer and type 1 does not; any type other than 0
                // behaves like 1.
                type_layer = 1 << (int)Enum_GameLayer.Wall | 1 << (int)Enum_GameLayer.Unit | 1 << (int)Enum_GameLayer.Prop;//0 敌方
            }
            else
            {
                type_layer = 1 << (int)Enum_GameLayer.Unit | 1 << (int)Enum_GameLayer.Prop;//1 自己
            }
            Collider[] cols = Physics.OverlapSphere(item._Transform.position, item._ViewData.M_Sphere_Range, type_layer);
            foreach (var ite in cols)
            {
                EntityBaseData seen = ite.GetComponent<EntityBaseData>();
                // Each entity is added once per scan; the Contains check keeps overlaps from
                // several probes out.
                if (!item._BaseData.M_View_All.Contains(seen))
                {
                    item._BaseData.M_View_All.Add(seen);
                }
            }
        }

        void RaySphereTarget(Components item)
        {
            if (item._ViewData.M_Sphere_Range < 0.01f)
            {
                return;
            }
            int layer = 1 << (int)Enum_GameLayer.Unit | 1 << (int)Enum_GameLayer.Wall | 1 << (int)Enum_GameLayer.Prop;//0 敌方
            int step = 5; // 射线间距，可以调整
            // Angles run from -180 to 180 in steps of 5, giving 73 rays, where -180 and 180 point
            // the same way. After TransformDirection, angle 0 maps to the unit's forward and 90 to
            // its right.
            for (int i = -180; i <= 180; i += step)
            {
                float angle = (i / 180f) * Mathf.PI; // 将角度转换为弧度
                Vector3 direction = item._Transform.TransformDirection(new Vector3(Mathf.Sin(angle), 0, Mathf.Cos(angle)));
                RaycastHit hit;
                // 从中心向外发射射线
                Physics.Raycast(item._Transform.position, direction, out hit, item._ViewData.M_Sphere_Range, layer);
                // Each ray reports only its nearest hit, so a wall in the mask hides units behind
                // it. When nothing is hit, hit.transform stays null.
                if (hit.transform != null)
                {
                    EntityBaseData seen = hit.transform.GetComponent<EntityBaseData>();
                    if (!item._BaseData.M_View_All.Contains(seen))
                    {
                        item._BaseData.M_View_All.Add(seen);
                    }
                }
            }
        }

        void RayChilleTarget(Components item,float deltaTime)
        {
            if (item._ViewData.M_Ray_Range < 0.01f)
            {
                return;
            }
            int layer = 1 << (int)Enum_GameLayer.Wall | 1 << (int)Enum_GameLayer.Unit | 1 << (int)Enum_GameLayer.Prop;//0 敌方
            Vector3 fwd = item._Transform.TransformDirection(Vector3.forward);
            // RaycastAll does not stop at the first hit, so every unit along the forward line is
            // seen, even one behind a wall.
            RaycastHit[] hits = Physics.RaycastAll(item._Transform.position, fwd, item._ViewData.M_Ray_Range, layer);
            if (hits.Length == 0)
            {
                return;
            }
            for (int i = 0; i < hits.Length; i++)
            {
                EntityBaseData seen = hits[i].transform.GetComponent<EntityBaseData>();
                if (!item._BaseData.M_View_All.Contains(seen))
                {
                    item._BaseData.M_View_All.Add(seen);
                }
            }
          
        }

        void RayColliderBox(Components item)
        {
            if(item._ViewData.M_Box_Range_X<0.01f)
            {
                return;
            }
            int layer = 1 << (int)Enum_GameLayer.Unit | 1 << (int)Enum_GameLayer.Prop;//1 自己
            // OverlapBox takes half extents: a M_Box_Range_X of 3 covers 6 units across, with a
            // fixed half-height of 1.
            Vector3 halfSize = new Vector3(item._ViewData.M_Box_Range_X, 1, item._ViewData.M_Box_Range_Z);
            Collider[] cols = Physics.OverlapBox(item._Transform.position, halfSize, Quaternion.Euler(item._Transform.eulerAngles), layer);       
            foreach (var ite in cols)
            {
                EntityBaseData seen = ite.GetComponent<EntityBaseData>();
                if (!item._BaseData.M_View_All.Contains(seen))
                {
                    item._BaseData.M_View_All.Add(seen);
                }
            }
        }
    }
}
