/*
 * Each unpaused frame, chooses every unit's main weapon and lays out its followers on a grid. A
 * working skill weapon takes over as main weapon and switches the normal weapon off. When no skill
 * weapon is working, the normal weapon becomes main and is switched back on. Followers then get
 * FollowPos targets around the unit's x and z, which the follow movement steers toward.
 */
using UnityEngine;
using Unity.Entities;
using System.Collections.Generic;

namespace RenroRex
{
    public class A2_SkillSystem : ComponentSystem
    {
        private struct Components
        {
            public EntityBaseData _BaseData;
            public Transform _Transform;
        }

        protected override void OnUpdate()
        {
            if (Game.C_TempData==null|| Game.C_TempData.Battle.Pause)
            {
                return;
            }
            float deltaTime = Time.deltaTime;
         
            foreach (var item in GetEntities<A2_SkillSystem.Components>())
            {
                bool IsMain = false;
                // The loop does not stop at the first match, so with several working skill weapons
                // the last one in the list becomes main.
                foreach (var ite in item._BaseData.M_SkillWeapon)
                {
                    if (!ite.Work)
                    {
                        continue;
                    }
                    IsMain = true;
                    item._BaseData.M_MainWeapon = ite;
                    if (item._BaseData.M_NormalWeapon != null)
                    {
                        item._BaseData.M_NormalWeapon.Work=false;
                    }                  
                    item._BaseData.M_AnimState = Enum_UnitAnim.Idle;
                }
                if ( (!IsMain) && (item._BaseData.M_NormalWeapon != null))
                {
                    item._BaseData.M_MainWeapon = item._BaseData.M_NormalWeapon;
                    item._BaseData.M_MainWeapon.Work = true;
                }


                FollowList(item._BaseData.M_Follow_All, item._Transform.position);
            }
        }

        void FollowList( List<BuffPathOderData > follow_All ,Vector3 iniPos)
        {        
            List<BuffPathOderData> ValidList = new List<BuffPathOderData>();
            foreach (var item in follow_All)
            {
                if (item != null)
                {
                    ValidList.Add(item);
                }
            }
            // Reassigning the parameter leaves the caller's list, nulls included, unchanged.
            follow_All = ValidList;


            int h = (int)Mathf.Sqrt(follow_All.Count);
            int halfLength = h / 2; // 计算矩阵一半的长度，用于居中
            for (int i = 0; i < follow_All.Count; i++)
            {               
                // Rows are 2*halfLength+1 wide. With 5 followers, h is 2, halfLength is 1 and rows
                // hold 3, giving x offsets -1,0,1,-1,0 and z offsets -1,-1,-1,0,0. A single
                // follower is placed on the unit itself.
                follow_All[i].FollowPos = new Vector2(iniPos.x - halfLength + i % (2 * halfLength + 1), iniPos.z - halfLength + i / (2 * halfLength + 1));               
            }
        }
    }
}
