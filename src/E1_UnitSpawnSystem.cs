// -------------------------------
// 单位出生功能,配置表数据--》战斗单位脚本    （会需要预读取配置表）
// -------------------------------

using Unity.Entities;
using UnityEngine;

namespace RenroRex
{
    /// <summary>
    /// Each unpaused frame, drains two queues on every UnitSpawnData holder. List_UnitSpawn entries
    /// become full units with their own uid. List_ChilleSpawn entries attach a child entity or a
    /// weapon to an existing parent. Both lists are cleared after processing, so each entry is
    /// built once. F2_DeadSystem adds drop and death spawns to List_UnitSpawn.
    /// </summary>
    public class E1_UnitSpawnSystem : ComponentSystem
    {
        /// <summary>
        /// Match filter for GetEntities: every object carrying UnitSpawnData is visited.
        /// </summary>
        private struct Components
        {
            public UnitSpawnData unitSpawnData;
        }

        protected override void OnUpdate()
        {
            // While paused, queued entries stay in the lists and are built on the first unpaused
            // frame.
            if (Game.C_TempData == null || Game.C_TempData.Battle.Pause) { return; }
            //出生单位
            foreach (var go in GetEntities<Components>())
            {
                if (go.unitSpawnData.List_UnitSpawn.Count != 0)
                {
                    foreach (var item in go.unitSpawnData.List_UnitSpawn)
                    {
                        SpawnEntity(item, go);
                    }
                    go.unitSpawnData.List_UnitSpawn.Clear();
                }
                //出生子平行实体
                if (go.unitSpawnData.List_ChilleSpawn.Count != 0)
                {
                    foreach (var item in go.unitSpawnData.List_ChilleSpawn)
                    {
                        // Type 0 builds a child entity under the parent, and type 1 adds a weapon
                        // with the same trailing arguments as a base weapon. Any other type is
                        // ignored but still cleared with the list.
                        switch (item.Type)
                        {
                            case 0:
                                ShowChilleEntity(item.EntityParent, item.Id_Cfg);
                                break;
                            case 1:
                                Function_Battle.ShowWeapon(item.EntityParent, item.Id_Cfg, 0, 0);
                                break;
                        }
                    }
                    go.unitSpawnData.List_ChilleSpawn.Clear();
                }
            }
        }
        /// <summary>
        /// Builds one unit. It checks the config id and takes the next uid. Config type 2 also
        /// sends a skill battle event. It then creates a root object named after the uid under the
        /// chosen layer transform and attaches data components and the pooled visual. Next come the
        /// base weapon (last argument 0), each skill weapon (1) and the trigger weapon (2), then
        /// the sub-entities, the player hookup and the mount link.
        /// </summary>
        private void SpawnEntity(UnitIniData item, Components go)
        {
            // An unknown config id is logged and the entry dropped; the uid counter is not
            // advanced for it.
            if (!Game.C_CfgData.DataCfg_Entity.ContainsKey(item.UnitId_Cfg))
            {
                Debug.LogError("配置实体ID 没有找到" + item.UnitId_Cfg);
                return;
            }
            Cfg_Entity _ent = Game.C_CfgData.DataCfg_Entity[item.UnitId_Cfg];
            // Post-increment: with Uid at 7, this unit gets 7 and the counter moves to 8.
            int uid = go.unitSpawnData.Uid++;
            //如果是技能单位，加入个单位
            if (_ent.Type == 2)
            {
                EvenData event_V = new EvenData(5, 0, 0, Enum_UnitType.Skill, 0, 0);
                event_V._Carp = item.Carp;
                event_V._UnitId = uid;
                event_V._CfgId = item.UnitId_Cfg;
                event_V._UnitType = (Enum_UnitType)_ent.Type;
                event_V._UnitClass = item.Hero_Class;
                Game.C_MsgEvent.SendMessage(EnumEvenKey.BattleEven, new EvenK_V("BattleEven", event_V));
            }
            Transform EntityMain = new GameObject().transform;
            EntityMain.name = "Entity_" + uid;
            // The index is capped at 1: Battle_Layer 0 uses m_BattleTra[0], and 1 or anything
            // larger uses m_BattleTra[1].
            EntityMain.SetParent(go.unitSpawnData.m_BattleTra[Mathf.Min(1, item.Battle_Layer)]); //下标图层
            // Must run before ShowResources, weapons and sub-entities, because those read the
            // EntityBaseData that EntityBase adds here.
            ShowEntityUnit(item, EntityMain, uid);
            ShowResources(EntityMain, item, _ent);
            Function_Battle.ShowWeapon(EntityMain, _ent.Weapon_Base, 0, 0);
            for (int i = 0; i < _ent.Weapon_Skill.Length; i++)
            {
                Function_Battle.ShowWeapon(EntityMain, _ent.Weapon_Skill[i], 0, 1);
            }
            Function_Battle.ShowWeapon(EntityMain, _ent.Weapon_Trigger, 0, 2);
            for (int i = 0; i < _ent.SubEntity.Length; i++)
            {
                // Config sub-entities go through the same path as type-0 queue entries, each on
                // its own child object.
                ShowChilleEntity(EntityMain, _ent.SubEntity[i]);
            }
            //是人物单位
            if (item.Carp == 1 && item.UnitType == Enum_UnitType.Hero)
            {
                HeroOther(EntityMain, item, go);
            }
            //如果主人不为空,则抓取一个移动到主人位置
            if (item.MountMaster != null)
            {
                // The master's base data and the new unit's are handed to SetMount together;
                // F2_DeadSystem.ShowMountMaster restores the master when this unit dies.
                Function_Battle.SetMount(item.MountMaster.GetComponent<EntityBaseData>(), EntityMain.GetComponent<EntityBaseData>());
            }
        }
        /// <summary>
        /// Takes the config prefab from the pool under the root at local origin, zeroes its
        /// rotation and applies the entry's scale. Skill units with RayX above 0.01 get their
        /// lightning line set between Effect_Star and Effect_End, both raised 0.3 on Y. Heroes,
        /// units and summons start their animator when one is present.
        /// </summary>
        private void ShowResources(Transform EntityMain, UnitIniData item, Cfg_Entity cfg_Entity)
        {
            Transform EntityRes = Game.C_ObjectPool.SpawnObjByName(cfg_Entity.Prefab, EntityMain, Vector3.zero);
            EntityRes.localEulerAngles = Vector3.zero;
            // Recorded so F2_DeadSystem can return it to the pool; index 0 is the model that
            // ShowMountMaster re-shows.
            EntityMain.GetComponent<EntityBaseData>().M_PoolResList.Add(EntityRes);
            EntityRes.localScale = item.Scale;
            if (item.UnitType == Enum_UnitType.Skill && cfg_Entity.RayX > 0.01f)
            {
                EntityRes.GetComponent<UVChainLightning>().IniLineRenderer(item.Effect_Star + new Vector3(0, 0.3f, 0), item.Effect_End + new Vector3(0, 0.3f, 0));
            }
            if (item.UnitType == Enum_UnitType.Hero || item.UnitType == Enum_UnitType.Unit || item.UnitType == Enum_UnitType.Summon)
            {
                var ani1 = EntityRes.GetComponent<AnimatorPlay>();
                if (ani1 != null)
                {
                    ani1.C_IniAnmator();
                }
            }
        }
        /// <summary>
        /// Attaches data components, each gated by its config field (life, dialogue, view, move,
        /// jump, rotation, tracking, HP). A config id of 0 adds nothing, not even EntityBaseData.
        /// EntityParentMove always runs and decides for itself.
        /// </summary>
        private void ShowEntityUnit(UnitIniData unitData, Transform unitEntity, int UnitId)
        {
            if (unitData.UnitId_Cfg == 0)
            {
                return;
            }
            //表现
            Cfg_Entity cfg_Entity = Game.C_CfgData.DataCfg_Entity[unitData.UnitId_Cfg];
            EntityTransform(unitData, cfg_Entity, unitEntity);
            EntityBase(unitData, cfg_Entity, unitEntity, UnitId);
            if (cfg_Entity.Life > 0)
            {
                EntityLife(cfg_Entity, unitEntity);
            }
            if (cfg_Entity.Dialogue > 0)
            {
                EntityDialogue(cfg_Entity, unitEntity);
            }
            if (cfg_Entity.ViewRange > 0 || cfg_Entity.RayX > 0.01f)
            {
                EntityView(unitData, cfg_Entity, unitEntity);
            }
            if (cfg_Entity.Speed > 0)
            {
                EntityMove(unitData, cfg_Entity, unitEntity);
            }
            EntityParentMove(unitData, cfg_Entity, unitEntity);
            if (cfg_Entity.JumpSpeed > 0)
            {
                EntityJumpMove(unitData, cfg_Entity, unitEntity);
            }
            if (cfg_Entity.RotSpeed != 0)
            {
                EntityAutoRot(unitData, cfg_Entity, unitEntity);
            }
            if (cfg_Entity.TrackSpeed != 0)
            {
                EntityTrackRot(unitData, cfg_Entity, unitEntity);
            }
            if (cfg_Entity.HP > 0)
            {
                EntityUnderFire(unitData, cfg_Entity, unitEntity, UnitId);
            }
            // Added last, after every data component is on the object, so the entity it creates
            // sees the full set.
            unitEntity.gameObject.AddComponent<GameObjectEntity>();

        }
        /// <summary>
        /// Builds a child under an existing unit. It records the id in the parent's M_Chille_All,
        /// creates a "Skills_" object under the parent, copies the parent's camp and position, then
        /// adds the child's base weapon. The parent must already carry EntityBaseData. An id of 0
        /// is ignored.
        /// </summary>
        private void ShowChilleEntity(Transform EntityMain, int entityId)
        {
            if (entityId == 0) { return; }
            Cfg_Entity cfg_Entity = Game.C_CfgData.DataCfg_Entity[entityId];
            //单位序列化到主单位
            EntityBaseData mainData = EntityMain.GetComponent<EntityBaseData>();
            mainData.M_Chille_All.Add(entityId);
            //创造个物体，移动生成单位
            Transform Entityskill = new GameObject().transform;
            Entityskill.name = "Skills_" + entityId;
            Entityskill.SetParent(EntityMain);
            UnitIniData data = new UnitIniData();
            data.UnitId_Cfg = entityId;
            data.UnitType = (Enum_UnitType)cfg_Entity.Type;
            data.Carp = mainData.Carp;
            data.pos = EntityMain.transform.position;
            // The child reuses the parent's UnitId instead of taking a new uid, so both share one
            // id.
            ShowEntityUnit(data, Entityskill, mainData.UnitId);
            //被动技能也属于装备
            Function_Battle.ShowWeapon(Entityskill, cfg_Entity.Weapon_Base, 0, 0);

        }

        /// <summary>
        /// Points the maze joystick and the main camera at this unit and hands its base data to the
        /// maze manager. PlayerCont marks it as the controlled unit, which ShowMountMaster later
        /// passes back to a master.
        /// </summary>
        private void HeroOther(Transform EntityMain, UnitIniData item, Components go)
        {
            Game.C_MsgEvent.SendMessage(EnumEvenKey.MazeManager, new EvenK_V("JoystickTarget", EntityMain));
            Game.C_MsgEvent.SendMessage(EnumEvenKey.BattleManager, new EvenK_V("MainCameraLookAt", EntityMain));
            EntityBaseData baseData = EntityMain.GetComponent<EntityBaseData>();
            Game.C_MsgEvent.SendMessage(EnumEvenKey.MazeManager, new EvenK_V("PlayerBaseData", baseData));
            baseData.PlayerCont = true;
        }
        /// <summary>
        /// 更改表现层次
        /// </summary>
        private void EntityTransform(UnitIniData unitData, Cfg_Entity cfg_Entity, Transform unitEntity)
        {
            // World position and rotation come straight from the entry; types other than those
            // listed keep the object's default layer.
            unitEntity.position = unitData.pos;
            unitEntity.eulerAngles = unitData.rot;
            if (unitData.UnitType == Enum_UnitType.Unit || unitData.UnitType == Enum_UnitType.Hero || unitData.UnitType == Enum_UnitType.Summon)
            {
                unitEntity.gameObject.layer = (int)Enum_GameLayer.Unit;
            }
            if (unitData.UnitType == Enum_UnitType.Hole)
            {
                unitEntity.gameObject.layer = (int)Enum_GameLayer.Hole;
            }
            if (unitData.UnitType == Enum_UnitType.Wall)
            {
                unitEntity.gameObject.layer = (int)Enum_GameLayer.Wall;
            }
            if (unitData.UnitType == Enum_UnitType.Prop)
            {
                unitEntity.gameObject.layer = (int)Enum_GameLayer.Prop;
            }

        }
        /// <summary>
        /// 挂 基础 组建
        /// </summary>
        private void EntityBase(UnitIniData unitData, Cfg_Entity cfg_Entity, Transform unitEntity, int UnitId)
        {
            // Copies identity, camp, size, drops and battle values onto a new EntityBaseData. It
            // then reports the spawn by camp: camp 1 with config type 1 or 2 sends
            // PlayerEntitySpawn, and camp 2 with the same types sends MonsterEntitySpawn. Camp 0
            // with types 2, 3, 4, 5 or 7 sends OldScensSpawn when Battle_Layer is 1 and
            // NewScensSpawn otherwise. Other combinations send nothing.
            EntityBaseData baseData = unitEntity.gameObject.AddComponent<EntityBaseData>();
            baseData.UnitId = UnitId;
            baseData.CfgId = cfg_Entity.Id;
            baseData.Carp = unitData.Carp;
            baseData.Size = cfg_Entity.Size;
            baseData.Type = (Enum_UnitType)cfg_Entity.Type;
            baseData.Hero_ID_OrType = unitData.Hero_Class;//父角色的某个ID也许也等于 特殊类型，放在别的位置针对 单位是技能类型的时候是 角色类型枚举
            baseData.DeadDropId = cfg_Entity.DeadDrop;
            baseData.DeadEntity = cfg_Entity.DeadEntity;
            baseData.Battle_Attack_Val = unitData._Battle_Attack_Val;
            baseData.DamageOrigin = unitData.DamageOrigin;
            //---------coll根据配置起状态 -----------//
            if (unitData.Carp == 1)
            {
                if (cfg_Entity.Type == 1 || cfg_Entity.Type == 2)
                {
                    Game.C_MsgEvent.SendMessage(EnumEvenKey.BattleManager, new EvenK_V("PlayerEntitySpawn", baseData));
                }
            }
            if (unitData.Carp == 2)
            {
                if (cfg_Entity.Type == 1 || cfg_Entity.Type == 2)
                {
                    Game.C_MsgEvent.SendMessage(EnumEvenKey.BattleManager, new EvenK_V("MonsterEntitySpawn", baseData));
                }
            }
            if (unitData.Carp == 0)
            {
                if (cfg_Entity.Type == 2 || cfg_Entity.Type == 3 || cfg_Entity.Type == 4 || cfg_Entity.Type == 5 || cfg_Entity.Type == 7)
                {
                    if (unitData.Battle_Layer == 1)
                    {
                        Game.C_MsgEvent.SendMessage(EnumEvenKey.BattleManager, new EvenK_V("OldScensSpawn", baseData));
                    }
                    else
                    {
                        Game.C_MsgEvent.SendMessage(EnumEvenKey.BattleManager, new EvenK_V("NewScensSpawn", baseData));
                    }
                }
            }
            // The base state is fixed here; the current state may be overridden below. Type 0
            // starts in Attack over a Normal base, type 6 in Move over Move, and the rest in
            // Normal.
            if (cfg_Entity.Type == 0)
            {
                baseData.M_State = Enum_Unit_State.Attack; //子弹默认为普攻？
                baseData.M_BaseState = Enum_Unit_State.Normal;
            }
            else if (cfg_Entity.Type == 6)
            {
                baseData.M_State = Enum_Unit_State.Move; //移动类型陷阱
                baseData.M_BaseState = Enum_Unit_State.Move;
            }
            else
            {
                baseData.M_State = Enum_Unit_State.Normal;
                baseData.M_BaseState = Enum_Unit_State.Normal;
            }

            // Sleep is checked after jump, so a config with both ends up in Sleep.
            if (cfg_Entity.JumpSpeed > 0)
            {
                baseData.M_State = Enum_Unit_State.Fly;
            }
            if (cfg_Entity.Sleep > 0)
            {
                baseData.M_State = Enum_Unit_State.Sleep;
            }
            // No collider is added at Size 0.1 or below. Walls, holes and props get a cube with
            // edge Size; everything else gets a sphere of radius Size/2. Size 2 gives a 2×2×2 box
            // or a sphere of radius 1. A sleeping unit starts with its collider disabled.
            if (baseData.Size > 0.1f)
            {
                if (baseData.Type == Enum_UnitType.Wall || baseData.Type == Enum_UnitType.Hole || baseData.Type == Enum_UnitType.Prop)//墙，暂时采用盒子碰撞器
                {
                    unitEntity.gameObject.AddComponent<BoxCollider>();
                    unitEntity.GetComponent<BoxCollider>().size = new Vector3(baseData.Size, baseData.Size, baseData.Size); ;
                    if (baseData.M_State == Enum_Unit_State.Sleep)
                    {
                        unitEntity.GetComponent<BoxCollider>().enabled = false;
                    }
                }
                else//其他使用球碰撞器
                {
                    unitEntity.gameObject.AddComponent<SphereCollider>();
                    unitEntity.GetComponent<SphereCollider>().radius = baseData.Size / 2;
                    if (baseData.M_State == Enum_Unit_State.Sleep)
                    {
                        unitEntity.GetComponent<SphereCollider>().enabled = false;
                    }
                }
            }
        }
        private void EntityLife(Cfg_Entity cfg_Entity, Transform unitEntity)
        {
            EntityLifeTimeData entityLifeTimeData = unitEntity.gameObject.AddComponent<EntityLifeTimeData>();
            entityLifeTimeData.LifeTime = cfg_Entity.Life;
        }

        private void EntityDialogue(Cfg_Entity cfg_Entity, Transform unitEntity)
        {
            EntityDialogueData entityDialogueData = unitEntity.gameObject.AddComponent<EntityDialogueData>();
            entityDialogueData.DialogueId = cfg_Entity.Dialogue;
            entityDialogueData.TipName = cfg_Entity.TipName;
            entityDialogueData.TipDas = cfg_Entity.TipDas;
        }
        private void EntityView(UnitIniData unitData, Cfg_Entity cfg_Entity, Transform unitEntity)
        {
            EntityViewData entityViewData = unitEntity.gameObject.AddComponent<EntityViewData>();
            entityViewData.M_Sphere_Range = cfg_Entity.ViewRange;
            entityViewData.M_Ray_Range = cfg_Entity.RayRange;
            entityViewData.M_Sphere_Type = cfg_Entity.TypeRange;
            entityViewData.M_Box_Range_X = cfg_Entity.RayX;
            // The box depth comes from the spawn entry, while the other ranges come from config.
            entityViewData.M_Box_Range_Z = unitData.Range_Z;
            entityViewData.M_TimeMax = cfg_Entity.ViewTime;
            // A ViewTime of 0 keeps the timer at 0; otherwise each unit starts at a random point
            // in its cycle, so units spawned together do not all check at once.
            entityViewData.M_TimeNow = cfg_Entity.ViewTime == 0 ? 0 : Random.Range(0, cfg_Entity.ViewTime);//起始随机防止，多个单位来回开不起来
        }
        /// <summary>
        /// 移动新逻辑，挂载时候，直接设置
        /// </summary>
        private void EntityParentMove(UnitIniData unitData, Cfg_Entity cfg_Entity, Transform unitEntity)
        {
            // Added only for a parent target or a config MountMaster. Effect_Star and Effect_End
            // are reused here as offset position and angle. A config MountMaster sets M_Type to 1
            // whether or not a target is given.
            if (unitData.ParentTarget != null || cfg_Entity.MountMaster > 0)
            {
                ParentMoveData parentMove = unitEntity.gameObject.AddComponent<ParentMoveData>();
                if (unitData.ParentTarget != null)
                {
                    parentMove.M_ParentTarget = unitData.ParentTarget;
                    parentMove.M_Pos = unitData.Effect_Star;
                    parentMove.M_Angle = unitData.Effect_End;
                }
                if (cfg_Entity.MountMaster > 0)
                {
                    parentMove.M_Type = 1;
                }
            }
        }
        private void EntityMove(UnitIniData unitData, Cfg_Entity cfg_Entity, Transform unitEntity)
        {
            EntityMoveData entityMoveData = unitEntity.gameObject.AddComponent<EntityMoveData>();
            entityMoveData.Speed = cfg_Entity.Speed;
            entityMoveData.TargetMove = cfg_Entity.TargetMove == 1;
            entityMoveData.Type = cfg_Entity.MoveType;
            //禁止移动时候，打 停，速度 停。反正是敌方， 难道玩家会？可能会，放武器存储中，需要时拉出
            if (unitData.UnitType == Enum_UnitType.Hero || unitData.UnitType == Enum_UnitType.Unit || unitData.UnitType == Enum_UnitType.Summon)
            {
                entityMoveData.Slip = true;
            }
            else
            {
                entityMoveData.Slip = false;
            }
            //随机巡路 和 追踪
            if (cfg_Entity.PathFind != 0 || cfg_Entity.TargetMove != 0 || unitData.FollowTarget != null)
            {
                BuffPathOderData item = unitEntity.gameObject.AddComponent<BuffPathOderData>();
                item.RandMove = cfg_Entity.PathFind == 1;
                item.FollowTarget = unitData.FollowTarget;
                if (unitData.FollowTarget != null)
                {
                    unitData.FollowTarget.M_Follow_All.Add(item);//把单位加入到list
                }
            }
        }
        private void EntityJumpMove(UnitIniData unitData, Cfg_Entity cfg_Entity, Transform unitEntity)
        {
            BuffJumpData entityFlayData = unitEntity.gameObject.AddComponent<BuffJumpData>();
            // Without a start target the unit drops straight down at JumpSpeed with no gravity or
            // forward speed, for 5/JumpSpeed seconds: JumpSpeed 10 gives a 0.5 s fall. The caller
            // only comes here when JumpSpeed is above 0.
            if (unitData.IniTarget == null)
            {
                entityFlayData.M_JumpSpeed_G = 0;
                entityFlayData.M_Speed_Y = -cfg_Entity.JumpSpeed;
                entityFlayData.M_Time = 5 / cfg_Entity.JumpSpeed;
                entityFlayData.M_LastState = Enum_Unit_State.Attack;
                entityFlayData.M_Speed_Z = 0;
            }
            else
            {
                // With a target, JumpSpeed acts as gravity and Speed as forward speed. Flight time
                // is distance/Speed, and the upward speed comes from Jump. Either way the unit
                // returns to Attack afterwards.
                entityFlayData.M_JumpSpeed_G = cfg_Entity.JumpSpeed;
                float distance = (unitData.pos - unitData.IniTargetPos).magnitude;
                entityFlayData.M_Speed_Y = Jump(distance, cfg_Entity.Speed, cfg_Entity.JumpSpeed);
                entityFlayData.M_Time = distance / cfg_Entity.Speed;
                entityFlayData.M_LastState = Enum_Unit_State.Attack;
                entityFlayData.M_Speed_Z = cfg_Entity.Speed;
            }

        }
        private void EntityAutoRot(UnitIniData unitData, Cfg_Entity cfg_Entity, Transform unitEntity)
        {
            EntityRotationData rotationData = unitEntity.gameObject.AddComponent<EntityRotationData>();
            rotationData.Speed = cfg_Entity.RotSpeed;
        }
        private void EntityTrackRot(UnitIniData unitData, Cfg_Entity cfg_Entity, Transform unitEntity)
        {
            TrackMoveData trackData = unitEntity.gameObject.AddComponent<TrackMoveData>();
            trackData.TrackSpeed = cfg_Entity.TrackSpeed;
            trackData.TrackStartTime = cfg_Entity.TrackStartTime;
            trackData.TrackTime = cfg_Entity.TrackTime;
            trackData.TrackTarget = unitData.IniTarget;
        }
        private void EntityUnderFire(UnitIniData unitData, Cfg_Entity cfg_Entity, Transform unitEntity, int UnitId)
        {
            EntityUnderFireData entUnderFireData = unitEntity.gameObject.AddComponent<EntityUnderFireData>();

            // The bonus from CarpAddHp is added to the entry's HpMax when that is positive,
            // otherwise to config HP. Hp is the entry's value when positive, otherwise full:
            // config HP 100, entry HpMax 0 and Hp 30 give HpMax 100 and Hp 30.
            int _addHpVal = CarpAddHp(unitData.Carp, unitData.UnitId_Cfg);
            entUnderFireData.Divine = cfg_Entity.Divine;
            entUnderFireData.Shield = cfg_Entity.Shield;
            entUnderFireData.Redeem = cfg_Entity.Redeem;
            if (unitData.HpMax > 0)
            {
                entUnderFireData.HpMax = _addHpVal + unitData.HpMax;
            }
            else
            {
                entUnderFireData.HpMax = _addHpVal + cfg_Entity.HP;
            }
            if (unitData.Hp > 0)
            {
                entUnderFireData.Hp = unitData.Hp;
            }
            else
            {
                entUnderFireData.Hp = entUnderFireData.HpMax;
            }
            // NoShowHp -1 shows no bar, -2 uses the UI bar with type 1, and any other value uses
            // the canvas bar with type 0. Size is truncated to an int for the bar: 1.8 becomes 1.
            if (cfg_Entity.NoShowHp != -1)
            {
                int _type = 0;
                Transform _hpBarTra = null;
                if (cfg_Entity.NoShowHp == -2)
                {
                    _type = 1;
                    _hpBarTra = Game.C_ObjectPool.SpawnObjByName("12_HPbar" + "/HPBarUI", unitEntity, Vector3.zero);
                }
                else
                {
                    _hpBarTra = Game.C_ObjectPool.SpawnObjByName("12_HPbar" + "/HPBarCanvas", unitEntity, Vector3.zero);
                }
                HpBarItem _hpBarItem = _hpBarTra.GetComponent<HpBarItem>();
                _hpBarItem.IniChange(unitData.Carp, (int)cfg_Entity.Size, _type);
                entUnderFireData.HPBar = _hpBarItem;
                _hpBarTra.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;//UI用位置
            }
        }


        /// <summary>
        /// 计算 Y轴初速度 
        /// </summary>
        private float Jump(float range, float speed_z, float _G)
        {
            float g = _G;
            float v_0 = 0;
            // With downward pull g over flight time t, height v·t − g·t²/2 is back to zero when v
            // = g·t/2. For range 10, speed 5 and g 4, t is 2 and the result is 4.
            float t = range / speed_z;
            return g * t / 2 - v_0;
        }
        /// <summary>
        /// 属性计算 未实现只返回0
        /// </summary>
        /// <param name="carp"></param>
        /// <param name="unitId"></param>
        /// <returns></returns>
        private int CarpAddHp(int carp, int unitId)
        {
            return 0;
        }
    }
}
