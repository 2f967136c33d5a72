/*
 * Cleans up units that have reached the Dead state, once per unpaused frame. Before the scan it
 * takes the spawn queue from the UnitSpawnData holder; if several exist, the last one seen wins.
 * Each dead unit not yet marked Dead_Clear queues its drops and death entities into that queue,
 * which E1_UnitSpawnSystem builds later. Player and monster heroes or units are also reported to
 * the battle manager. Bullets are destroyed outright, other units return their pooled resources
 * first, and any mount master is restored. All destruction waits until after the scan.
 */
using System.Collections.Generic;
using System.Linq;
using Unity.Entities;
using UnityEngine;

namespace RenroRex
{
    public class F2_DeadSystem : ComponentSystem
    {
        private struct Entities
        {
            public readonly int Length;
            public GameObjectArray gameObjects;
            public ComponentArray<Transform> transform;
            public ComponentArray<EntityBaseData> baseData;
        }
        [Inject] private Entities entities;
        private struct UnitSpawn
        {
            public UnitSpawnData unitSpawnData;
        }

        protected override void OnUpdate()
        {
            if (Game.C_TempData == null || Game.C_TempData.Battle.Pause) { return; }
            List<EntityBaseData> _destroyGo = new List<EntityBaseData>();
            List<EntityBaseData> _destroyMesh = new List<EntityBaseData>();
            //监听死亡 每帧轮询
            List<UnitIniData> list_UnitSpawn = null;
            // Only the reference is kept here; entries added below land in the same list that
            // E1_UnitSpawnSystem drains.
            foreach (var go in GetEntities<UnitSpawn>()) //只有死亡后会通知
            {
                list_UnitSpawn = go.unitSpawnData.List_UnitSpawn;
            }
            for (int i = 0; i < entities.Length; i++)
            {
                if (entities.baseData[i].M_State == Enum_Unit_State.Dead)
                {
                    // Dead_Clear suppresses drops, death spawns and death messages, but the unit
                    // is still destroyed and its master restored below.
                    if (!entities.baseData[i].Dead_Clear)
                    {
                        ShowDeadDrop(list_UnitSpawn, entities.baseData[i]);
                        ShowDeadEntity(list_UnitSpawn, entities.baseData[i]);
                        if (entities.baseData[i].Carp == 1)
                        {
                            if (entities.baseData[i].Type == Enum_UnitType.Hero || entities.baseData[i].Type == Enum_UnitType.Unit)
                            {
                                Game.C_MsgEvent.SendMessage(EnumEvenKey.BattleManager, new EvenK_V("PlayerEntityDead", entities.baseData[i]));
                            }
                        }
                        if (entities.baseData[i].Carp == 2)
                        {
                            if (entities.baseData[i].Type == Enum_UnitType.Hero || entities.baseData[i].Type == Enum_UnitType.Unit)
                            {
                                Game.C_MsgEvent.SendMessage(EnumEvenKey.BattleManager, new EvenK_V("MonsterEntityDead", entities.baseData[i]));
                            }
                        }
                    }

                    // Bullets skip the pool return and have their object destroyed directly; every
                    // other type goes through the pooled-resource path at the end.
                    if (entities.baseData[i].Type == Enum_UnitType.Bullet)
                    {
                        _destroyMesh.Add(entities.baseData[i]);
                    }
                    else
                    {
                        _destroyGo.Add(entities.baseData[i]);
                    }
                    // Runs for every dead unit, whatever its Dead_Clear value.
                    ShowMountMaster(entities.baseData[i]);

                }
            }

            foreach (var baseData in _destroyMesh)
            {
                GameObject.Destroy(baseData.gameObject);
            }
            // Pooled visuals are returned to the object pool before the root object is destroyed,
            // so they are not destroyed along with it.
            foreach (var baseData in _destroyGo)
            {
                for (int i = 0, count = baseData.M_PoolResList.Count; i < count; i++)
                {
                    Game.C_ObjectPool.DeSpawn(baseData.M_PoolResList[0]);//回收至对象缓存池
                }
                GameObject.Destroy(baseData.gameObject);
            }
        }
        /// <summary>
        /// 回调给主体 解除虚体
        /// </summary>
        private void ShowMountMaster(EntityBaseData baseData)
        {
            // Undoes the mounted state on the master: it restores its base state, enables its
            // sphere collider, and shows its HP bar and the model at index 0 of its pooled list,
            // the first resource ShowResources adds. If the dead unit held player control,
            // joystick, camera and PlayerCont pass back to the master, as HeroOther did at spawn.
            if (baseData.MountMaster == null) return;
            baseData.MountMaster.M_State = baseData.M_BaseState;
            baseData.MountMaster.GetComponent<SphereCollider>().enabled = true;
            baseData.MountMaster.GetComponent<EntityUnderFireData>().HPBar.gameObject.SetActive(true); //血条
            baseData.MountMaster.M_PoolResList[0].gameObject.SetActive(true);//模型
            if (baseData.PlayerCont)//控制单位的
            {
                Game.C_MsgEvent.SendMessage(EnumEvenKey.MazeManager, new EvenK_V("JoystickTarget", baseData.MountMaster.transform));
                Game.C_MsgEvent.SendMessage(EnumEvenKey.BattleManager, new EvenK_V("MainCameraLookAt", baseData.MountMaster.transform));
                baseData.MountMaster.PlayerCont = true;
            }

        }
        //掉落物
        private void ShowDeadDrop(List<UnitIniData> list_UnitSpawn, EntityBaseData baseData)
        {
            // Draws the award list for the drop id. The dead unit's HpMax is read when it has
            // EntityUnderFireData and stays 0 otherwise. Entries with id 0 are skipped.
            if (baseData.DeadDropId == 0) { return; }
            List<Award_item> _drop = Game.C_RandSeed.GetAward_item(baseData.DeadDropId);
            double _HpMax = 0;
            if (baseData.GetComponent<EntityUnderFireData>() != null)
            {
                _HpMax = baseData.GetComponent<EntityUnderFireData>().HpMax;
            }
            for (int i = 0; i < _drop.Count; i++)
            {
                if (_drop[i].M_Id == 0) { continue; }
                switch (_drop[i].M_Type)
                {
                    // A type-2 drop queues a new camp-1 unit at the death position, carrying the
                    // current world level and the dead unit's HpMax in its battle values.
                    case 2://新生成新  //为敌方，加入生成中   // 死亡掉落属性 = 单位等级，Hp 百分比边长， 因为掉落死亡时候，物体 以影响，属性会高，
                        UnitIniData _unitData = new UnitIniData();
                        _unitData.pos = baseData.transform.position;
                        _unitData.rot = Vector3.zero;
                        _unitData.Carp = 1;
                        _unitData.UnitId_Cfg = _drop[i].M_Id;
                        _unitData.UnitType = (Enum_UnitType)Game.C_CfgData.DataCfg_Entity[_drop[i].M_Id].Type;
                        _unitData._Battle_Attack_Val.m_Level = Game.C_PlayerData._World._Data.m_Level.m_Id;
                        _unitData._Battle_Attack_Val.m_HpMax = _HpMax;
                        list_UnitSpawn.Add(_unitData);
                        break;
                    case 1:
                        // For type 1, id 1 adds M_Num gold, and id 2 calls the gold overload with
                        // the death position and the dead unit's Hero_ID_OrType. Other ids do
                        // nothing.
                        if (_drop[i].M_Id == 1)
                        {
                            Game.C_PlayerData._World._Data.C_Gold_Get(_drop[i].M_Num, false, false);
                        }
                        else if (_drop[i].M_Id == 2)
                        {
                            //随机增加英雄经验
                            Game.C_PlayerData._World._Data.C_Gold_Get(baseData.transform.position, baseData.Hero_ID_OrType);
                        }
                        break;
                    case 4:
                        if (_drop[i].M_Id == 10000)
                        {
                            // At world level 15 or below this event is always sent. Above 15, a
                            // roll greater than the R_BossMatal attribute cancels it: with the
                            // attribute at 0.3, a roll of 0.5 breaks out, while 0.2 sends the
                            // event.
                            if (Game.C_PlayerData._World._Data.m_Level.m_Id > 15 && Random.Range(0f, 1f) > Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.R_BossMatal)) { break; }
                            Game.C_MsgEvent.SendMessage(EnumEvenKey.WorldEven, new EvenK_V("WorldEven", _drop[i].M_Id));
                        }
                        else if (_drop[i].M_Id == 10001)
                        {
                            // Sent only when the current world level is listed in the values of
                            // setting 13.
                            if (!Game.C_CfgData.DataCfg_Setting[13].ValArray.Contains(Game.C_PlayerData._World._Data.m_Level.m_Id)) { break; }
                            Game.C_MsgEvent.SendMessage(EnumEvenKey.WorldEven, new EvenK_V("WorldEven", _drop[i].M_Id));
                        }
                        else if (_drop[i].M_Id == 10002)//魂
                        {
                            // Skipped once m_Grail is set, or while the world level is at or below
                            // GrailLevel(); any other type-4 id is sent without checks.
                            if (Game.C_PlayerData._World._Data.m_Grail) { break; }
                            if (Game.C_PlayerData._World._Data.m_Level.m_Id <= Function_World.GrailLevel()) { break; }
                            Game.C_MsgEvent.SendMessage(EnumEvenKey.WorldEven, new EvenK_V("WorldEven", _drop[i].M_Id));
                        }
                        else
                        {
                            Game.C_MsgEvent.SendMessage(EnumEvenKey.WorldEven, new EvenK_V("WorldEven", _drop[i].M_Id));
                        }

                        break;
                    default:
                        break;
                }
            }
        }
        //Spawn预设=掉落怪物，比如外星，的站姿死亡驱逐式 掉落一个玩家相关的另一种形态的精灵，或者这里就是给 玩家生成的，玩家再召唤它，
        private void ShowDeadEntity(List<UnitIniData> list_UnitSpawn, EntityBaseData baseData)
        {
            // Each nonzero id in DeadEntity queues one unit that keeps the dead unit's camp,
            // position and rotation.
            for (int i = 0; i < baseData.DeadEntity.Length; i++)
            {
                if (baseData.DeadEntity[i] == 0) { continue; }
                UnitIniData _unitData = new UnitIniData();
                _unitData.pos = baseData.transform.position;
                _unitData.rot = baseData.transform.eulerAngles;
                _unitData.Carp = baseData.Carp;
                _unitData.UnitId_Cfg = baseData.DeadEntity[i];
                _unitData.UnitType = (Enum_UnitType)Game.C_CfgData.DataCfg_Entity[baseData.DeadEntity[i]].Type;
                list_UnitSpawn.Add(_unitData);
            }
        }



    }
}
