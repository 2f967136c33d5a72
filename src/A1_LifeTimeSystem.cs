/*
 * Counts down each living entity's lifetime by the frame time while a battle exists and is not
 * paused. When the remainder reaches zero or below, the entity is marked Dead. A BattleEven
 * message carrying its UnitId, Carp, Type and Hero_ID_OrType is then sent through Game.C_MsgEvent.
 */
using UnityEngine;
using Unity.Entities;
namespace RenroRex
{
    public class A1_LifeTimeSystem : ComponentSystem
    {     
        private struct Components
        {
            public EntityBaseData EntityBase;
            public EntityLifeTimeData EntityLifeTime;
        }

        protected override void OnUpdate()
        {
            float deltaTime = Time.deltaTime;
            if (Game.C_TempData==null|| Game.C_TempData.Battle.Pause)
            {
                return;
            }
            foreach (var item in GetEntities<A1_LifeTimeSystem.Components>())
            {
                // Dead entities are skipped, so the event is sent only on the frame the lifetime
                // runs out.
                if (item.EntityBase.M_State == Enum_Unit_State.Dead)
                {
                    continue;
                }
                item.EntityLifeTime.LifeTime-=deltaTime;
                // With 0.01 left and a 0.016 frame, LifeTime becomes -0.006 and still ends the
                // entity.
                if (item.EntityLifeTime.LifeTime <= 0)
                {
                    item.EntityBase.M_State = Enum_Unit_State.Dead;
                    EvenData evenData = new EvenData(10, 0, 0,Enum_UnitType.Skill);
                    evenData._UnitId = item.EntityBase.UnitId;
                    evenData._Carp = item.EntityBase.Carp;
                    evenData._UnitType = item.EntityBase.Type;
                    evenData._UnitClass = item.EntityBase.Hero_ID_OrType;
                    Game.C_MsgEvent.SendMessage(EnumEvenKey.BattleEven,new EvenK_V("BattleEven",evenData));
                    continue;
                }     
            }
        }
    }
}
