/*
 * Ticks down timed attribute buffs once per second for every object holding BuffAttData, skipping
 * the tick while the battle is paused. Each tick lowers a buff's remaining time by one. When it
 * reaches zero, the buff's value is taken back out of the attribute array slot given by its
 * attribute type, and the buff is dropped. Buffs with a positive save id also mirror their
 * remaining time into the player's saved skill-buff table and are erased from it on expiry.
 */
using Unity.Entities;
using UnityEngine;
using System.Collections.Generic;

namespace RenroRex
{
    public class E2_BuffSystem : ComponentSystem
    {
        private struct Components
        {
            public BuffAttData BuffAttData;
        }
        protected override void OnUpdate()
        {
            float _deltaTime = Time.deltaTime;
            if (Game.C_TempData == null || Game.C_TempData.Battle.Pause) { return; }
            foreach (var entity in GetEntities<Components>())
            {
                entity.BuffAttData.m_Updata_Time += _deltaTime;
                // The timer is reset to zero rather than reduced by one, so any fraction over a
                // second is dropped: 1.03 s of build-up fires one tick and starts again from 0.
                if (entity.BuffAttData.m_Updata_Time < 1) { continue; }
                entity.BuffAttData.m_Updata_Time = 0;
                List<BuffData> _endBuff = new List<BuffData>();
                foreach (var buff in entity.BuffAttData.m_ListBuff)
                {
                    // Buffs with a nonzero save id always tick; the others pause while either the
                    // effect lock or the scene-move lock is set.
                    if (buff.m_SaveId != 0 || (Game.C_TempData.Battle.EffectLock == false && Game.C_TempData.Battle.MoveSceneLock == false))
                    {
                        buff.m_Time--;
                        if (buff.m_SaveId > 0)
                        {
                            Game.C_PlayerData._Play._Data.m_SkillBuffTime[buff.m_SaveId] = buff.m_Time;
                        }
                        if (buff.m_Time <= 0)
                        {
                            entity.BuffAttData.m_Att_Data[(int)buff.m_AttType] -= buff.m_AttVal;

                            if (buff.m_SaveId > 0)
                            {
                                Game.C_PlayerData._Play._Data.m_SkillBuffTime.Remove(buff.m_SaveId);
                            }
                            Debug.Log("BUFF" + buff.m_AttType + "到期改变 " + (-buff.m_AttVal));
                            _endBuff.Add(buff);
                        }
                    }
                }
                // Expired buffs are removed only after the scan, so the list is not changed while
                // it is being enumerated.
                foreach (var item in _endBuff)
                {
                    entity.BuffAttData.m_ListBuff.Remove(item);
                }
            }
        }
    }
}
