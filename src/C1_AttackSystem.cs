/*
 * Runs each frame over every entity that has an attack component and applies the effects of
 * attacks whose unit is in the Attack state. An attack can deal damage, heal, change pickups or
 * state, open dialogue, fire world or maze events, or summon new units. Damage flows in a fixed
 * order: first crit, then the amount, then shield and HP, then knockback, the damage number and
 * death or revive. Nothing is created directly: effects and summons are queued as spawn requests
 * in the lists on UnitSpawnData entities. Other systems learn of results through Game.C_MsgEvent
 * messages.
 */
using System;
using Unity.Entities;
using UnityEngine;
using DG.Tweening;

namespace RenroRex
{
    public class C1_AttackSystem : ComponentSystem
    {
        /// <summary>
        /// Query shape for GetEntities: matches every entity that carries both an EntityAttackData
        /// and a Transform, so OnUpdate sees each attack component together with its transform.
        /// </summary>
        struct Components
        {
            public EntityAttackData EntityAttack;
            public Transform Transform;
        }

        /// <summary>
        /// Query shape that finds the entities holding UnitSpawnData, whose lists act as queues of
        /// units and child objects to be spawned.
        /// </summary>
        struct UnitSpawn
        {
            public UnitSpawnData unitSpawnData;
        }
        protected override void OnUpdate()
        {
            // Skips the whole frame when there is no temporary game data or the battle is paused,
            // so no attack resolves while paused.
            if (Game.C_TempData == null || Game.C_TempData.Battle.Pause)
            {
                return;
            }
            ComponentGroupArray<Components> Group = GetEntities<Components>();
            foreach (var item in Group)
            {
                // Pause is checked again for each item: if it turns true while items are being
                // processed, the remaining attacks wait for a later update.
                if (Game.C_TempData.Battle.Pause)
                {
                    return;
                }
                // An attack fires only when the component is working and has both energy and ammo;
                // any one false flag skips it this frame.
                if (item.EntityAttack.Work && item.EntityAttack.OwnEnergy && item.EntityAttack.OwnAmmo)
                {

                    // The attack component sits on a child of the unit, so the unit's own data is
                    // read from the parent transform; units not in the Attack state are skipped.
                    EntityBaseData _BaseData = item.Transform.parent.GetComponent<EntityBaseData>();
                    if (_BaseData.M_State != Enum_Unit_State.Attack)
                    {
                        continue;
                    }
                    // Both flags are raised on the attack component for this shot; CarpChange with
                    // NoAttack clears the same two flags.
                    item.EntityAttack.FireAmmo = true;
                    item.EntityAttack.FireEnergy = true;

                    EffectShow(item.Transform, item.EntityAttack.ShowEffect);
                    AudioShow(item);
                    // The unit's Carp is passed down because the crit and damage formulas add hero
                    // bonuses only when it equals 1.
                    AttackEffect(item, _BaseData.Carp, _BaseData);

                    // Applies the attacker's own knockback, with the unit as both source and
                    // target; flyType 0 means the unit is not turned to face anything.
                    FlyEffect(item.Transform.parent, item.EntityAttack.FireSelfFly, 0, item.Transform.parent);

                    // Set after the effects, so the unit plays its attack animation even if
                    // FlyEffect has just switched its anim state.
                    item.Transform.parent.GetComponent<EntityBaseData>().M_AnimState = Enum_UnitAnim.Attack;


                    //攻击出去后屏幕晃动
                    if (item.EntityAttack.M_ShakeCamera > 0)
                    {
                        // Camera shake happens only for a positive M_ShakeCamera, and that value
                        // is sent with the message as its strength.
                        Game.C_MsgEvent.SendMessage(EnumEvenKey.Camera, new EvenK_V("ShakeCamera", item.EntityAttack.M_ShakeCamera));
                    }
                }
            }
        }

        /// <summary>
        /// 效果显示
        /// </summary>
        /// <param name="transform"></param>
        /// <param name="EffectId"></param>
        void EffectShow(Transform transform, int EffectId)
        {
            // An effect id of 0 means "no effect", so nothing is queued.
            if (EffectId == 0)
            {
                return;
            }
            // The spawn request copies the transform's position and rotation at this moment, so
            // the effect appears where the shooter or target is when the hit happens.
            UnitIniData _Data = new UnitIniData
            {
                pos = transform.position,
                rot = transform.eulerAngles,
                UnitId_Cfg = EffectId       //配置ID
            };
            //生成消息
            foreach (var item in GetEntities<UnitSpawn>())
            {
                // The same request object is added to the list of every UnitSpawn entity found,
                // not just the first one.
                item.unitSpawnData.List_UnitSpawn.Add(_Data);
            }
        }

        void AudioShow(Components item)
        {
        }

        #region 攻击伤害加载器
        /// <summary>
        /// 攻击伤害加载器
        /// </summary>
        /// <param name="item"></param>
        void AttackEffect(Components item, int _Carp, EntityBaseData _BaseData)
        {
            // Four independent parts run in order: damage by config id, summons, a world event,
            // then trigger-weapon counters. An attack can do any combination of them.
            if (item.EntityAttack.Attack_DamageId > 0)
            {
                DamageSystem(item, _Carp, _BaseData);
            }


            if (item.EntityAttack.Attack_Summon.Count > 0)
            {
                foreach (var itemSummonId in item.EntityAttack.Attack_Summon)
                {
                    // Each summon entry looks up its config by type id; the config's Multiple
                    // decides how many copies are spawned.
                    Cfg_Attack_Summon _Cfg_Attack_Summon = Game.C_CfgData.DataCfg_Attack_Summon[itemSummonId.M_SummonTypeId];
                    // j stays 0, so the loop runs Multiple times and passes i as the copy index
                    // 0..Multiple-1. SetSendData uses that index to spread copies apart.
                    for (int i = 0, j = 0; i < _Cfg_Attack_Summon.Multiple + j; i++)
                    {
                        SummonEntity(item, _Carp, _Cfg_Attack_Summon, i, itemSummonId.M_EntityId, _BaseData);
                    }
                }
            }

            if (item.EntityAttack.Attack_EvenId > 0)
            {
                // A positive Attack_EvenId is sent as a WorldEven message carrying that id.
                Game.C_MsgEvent.SendMessage(EnumEvenKey.WorldEven, new EvenK_V("WorldEven", item.EntityAttack.Attack_EvenId));
            }
            //触发武器。
            if (_BaseData.M_TriggerWeapon.Count > 0)
            {
                foreach (var itemAmm in _BaseData.M_TriggerWeapon)
                {
                    EntityAmmoData _EntityAmmoData = itemAmm.GetComponent<EntityAmmoData>();
                    // Only for weapon type 0: every trigger weapon on the unit with M_SelfTrigger
                    // 1 gets its M_Num raised by one per attack.
                    if (_EntityAmmoData.M_SelfTrigger == 1 && item.EntityAttack.WeaponType == 0)     //跳弹。
                    {
                        _EntityAmmoData.M_Num++;
                    }
                }
            }
        }

        /// <summary>
        /// 伤害系统
        /// </summary>
        /// <param name="damage"></param>
        void DamageSystem(Components item, int _Carp, EntityBaseData _BaseData)
        {
            // The damage config's Type picks one behaviour. Types 3 and 12, and any unlisted
            // value, do nothing.
            Cfg_Attack_Damage Config = Game.C_CfgData.DataCfg_Attack_Damage[item.EntityAttack.Attack_DamageId];
            switch (Config.Type)
            {
                case 0:
                    AttackOne(item, _Carp, _BaseData);
                    break;
                case 1:
                    AttackArea(item, _Carp, _BaseData);
                    break;
                case 2:
                    HealArea(item);
                    break;
                case 4:
                    WeaponGet(item);
                    break;
                case 5:
                    MountGet(item);
                    break;
                case 6:
                    // Type 6 marks the attacking unit itself as Dead, not the target.
                    item.Transform.parent.GetComponent<EntityBaseData>().M_State = Enum_Unit_State.Dead;
                    break;
                case 7:
                    // Type 7 sends Maze_Next to the maze manager with a payload of 0.
                    Game.C_MsgEvent.SendMessage(EnumEvenKey.MazeManager, new EvenK_V("Maze_Next", 0));
                    break;
                case 8:
                    GoldGet(item, Config);
                    break;
                case 9:
                    HonourGet();
                    break;
                case 10:
                    // Type 10 spawns a floating tip prefab at the attacker's position, showing the
                    // config's ValType and Val.
                    GameObject _TipObj = GameObject.Instantiate(UnityEngine.Resources.Load<UnityEngine.GameObject>("04_UIPrefab/00_Common/DialogueCanvas"));
                    _TipObj.GetComponent<TipDialogueItem>().IniChange(item.Transform.position, Config.ValType, Config.Val);
                    break;
                case 11:
                    // Type 11 passes the attacker's data and the current target; ShowDialogue
                    // treats the target as the player who is talking.
                    ShowDialogue(_BaseData, item.EntityAttack.Target_Now);
                    break;
                case 12:
                    break;
                case 13:
                    ShowDialogueTip(item.EntityAttack, _BaseData);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 单体攻击
        /// </summary>
        /// <param name="item"></param>
        void AttackOne(Components item, int carp, EntityBaseData _BaseData)
        {
            // With no current target, a single-target attack does nothing.
            if (item.EntityAttack.Target_Now != null)
            {
                DamageFunction(item, item.EntityAttack.Target_Now, carp, _BaseData);
            }
        }

        /// <summary>
        /// 范围攻击
        /// </summary>
        /// <param name="item"></param>
        void AttackArea(Components item, int carp, EntityBaseData _BaseData)
        {
            // A copy: a wall among the targets clears Target_All for the reflected shot.
            foreach (var itemTarget in item.EntityAttack.Target_All.ToArray())
            {
                // Every target in the copied list gets the full damage pipeline on its own, so
                // each can roll its own crit.
                Debug.Log("伤害公式模块");
                DamageFunction(item, itemTarget, carp, _BaseData);
            }
        }

        /// <summary>
        /// 范围治疗
        /// </summary>
        /// <param name="item"></param>
        void HealArea(Components item)
        {
            // Iterates the live list; HealFunction only reads targets and never changes
            // Target_All.
            foreach (var itemTarget in item.EntityAttack.Target_All)
            {
                HealFunction(item, itemTarget);
            }
        }

        void GoldGet(Components item, Cfg_Attack_Damage cfg_Attack_Damage)
        {
            // Adds the config's Val as gold straight to the world data; no target is needed.
            Game.C_PlayerData._World._Data.C_Gold_Get(cfg_Attack_Damage.Val);
        }

        void HonourGet()
        {

        }

        /// <summary>
        /// 武器捡取
        /// </summary>
        /// <param name="item"></param>
        void WeaponGet(Components item)
        {
            // Needs a current target, which is where the replacement weapon is attached.
            if (item.EntityAttack.Target_Now != null)
            {
                foreach (var spawner in GetEntities<UnitSpawn>())
                {
                    // The config Val is used as the weapon id, and the request is tagged
                    // WeaponReplace.
                    spawner.unitSpawnData.List_ChilleSpawn.Add(new ChilleIniData(item.EntityAttack.Target_Now.transform, Game.C_CfgData.DataCfg_Attack_Damage[item.EntityAttack.Attack_DamageId].Val, (int)Enum_Chille.WeaponReplace));
                    // The break queues the child spawn on the first spawner only, unlike
                    // EffectShow and SummonEntity, which add to every spawner.
                    break;
                }
            }
        }
        
        /// <summary>
        /// 和NPC对话
        /// </summary>
        void ShowDialogue(EntityBaseData attack,EntityBaseData player)
        {
            // Expects the attacking unit to carry an EntityDialogueData; the player is stored on
            // it as the dialogue target before the UI opens.
            EntityDialogueData _Dialogue = attack.GetComponent<EntityDialogueData>();
            _Dialogue.target = player;
            Game.C_UI._ShowUIForms("04_UIPrefab/04_Battle/UIBattle_Dialogue");
            Game.C_MsgEvent.SendMessage(EnumEvenKey.Dialogue, new EvenK_V("ShowDialogueTip", _Dialogue));
            // Stops the player's current orders after the dialogue window and its message have
            // been sent.
            Function_Battle.OrderStop(player);
        }

        /// <summary>
        /// 个人对话
        /// </summary>
        /// <param name="item"></param>
        void ShowDialogueTip(EntityAttackData attack, EntityBaseData player)
        {
            // The dialogue data is read from the current target, so a target is needed; targets
            // without dialogue data are ignored.
            EntityDialogueData _Dialogue = attack.Target_Now.GetComponent<EntityDialogueData>();
            if (_Dialogue!=null)
            {
                _Dialogue.target = player;
                // Finished dialogues only show a floating tip at the target; unfinished ones open
                // the full dialogue window instead.
                if (_Dialogue.Finish)
                {
                    GameObject _TipObj = GameObject.Instantiate(UnityEngine.Resources.Load<UnityEngine.GameObject>("04_UIPrefab/00_Common/DialogueCanvas"));
                    _TipObj.GetComponent<TipDialogueItem>().IniChange(attack.Target_Now.transform.position, _Dialogue.TipName, _Dialogue.TipDas);
                }
                else
                {
                    Game.C_UI._ShowUIForms("04_UIPrefab/04_Battle/UIBattle_Dialogue");
                    Game.C_MsgEvent.SendMessage(EnumEvenKey.Dialogue, new EvenK_V("ShowDialogueTip", _Dialogue));
                }
            }
        }

        /// <summary>
        /// 坐骑
        /// </summary>
        /// <param name="item"></param>
        void MountGet(Components item)
        {
            EntityBaseData _Target = item.EntityAttack.Target_Now;
            // Unlike the rest of the class, which reads the unit from the attack transform's
            // parent, the rider is read two levels up, from the parent's parent.
            EntityBaseData _Self = item.EntityAttack.transform.parent.parent.GetComponent<EntityBaseData>();

            Function_Battle.SetMount(_Target, _Self);

        }

        /// <summary>
        /// 伤害公式修改
        /// </summary>
        /// <param name="attack"></param>
        /// <param name="itemUnderBase"></param>
        void DamageFunction(Components item, EntityBaseData itemUnderBase, int carp, EntityBaseData _BaseData)
        {
            // Targets with no EntityUnderFireData count as walls: the shot is reflected or used
            // up, and no damage is dealt.
            EntityUnderFireData itemUnderFire = itemUnderBase.GetComponent<EntityUnderFireData>();
            if (itemUnderFire == null)          //如果没有找到受击数据。则是墙壁的话。
            {
                WallToBack(item, itemUnderBase);
                return;
            }
            //计算伤害值
            int DamageType = Game.C_CfgData.DataCfg_Attack_Damage[item.EntityAttack.Attack_DamageId].ValType;       //伤害类型
            // Each hit target's UnitId is recorded on repeat attacks; WallToBack clears this list
            // when the shot bounces.
            if (item.EntityAttack.Repeat)
            {
                item.EntityAttack.List_Repeat.Add(itemUnderBase.UnitId);
            }
            //是否暴击
            bool isCrit = Crit(item, itemUnderBase, DamageType, carp, _BaseData);

            //伤害数值
            double _DamageVal = DamageVal(item, itemUnderBase, isCrit, DamageType, carp, _BaseData);

            //伤害吸血
            DamageLifeSteal(item, itemUnderBase, DamageType, _DamageVal);

            //扣除血量
            DamageShow(item, itemUnderBase, itemUnderFire, _DamageVal);

            //伤害显示
            DamageEffect(item, itemUnderBase, isCrit);



            if (itemUnderFire.HPBar != null)
            {
                // ShowDelay is in milliseconds; for example 500 gives a 0.5 second delay on the
                // damage number.
                float delay = Game.C_CfgData.DataCfg_Attack_Damage[item.EntityAttack.Attack_DamageId].ShowDelay / 1000f;
                //最终显示伤害
                if (_BaseData.DamageOrigin == null)
                {
                    // The number is placed at the attacker's position, or at its DamageOrigin when
                    // set, so a summoned bullet shows damage at the unit that owns it.
                    Game.C_UI._ShowDamage(new DamageText(_BaseData.transform.position, _DamageVal, 0, isCrit, delay));
                }
                else
                {
                    Game.C_UI._ShowDamage(new DamageText(_BaseData.DamageOrigin.transform.position, _DamageVal, 0, isCrit, delay));
                }
                
            }
            //受击集气
            if (DamageType == (int)Enum_AttackDamage.Damage_Physics)
            {
                // Only physical damage sends the hit-charge message, carrying the final damage
                // amount.
                Game.C_MsgEvent.SendMessage(EnumEvenKey.HitDamge, new EvenK_V("ShowHitDamge", _DamageVal));
            }


            // The hit effect is queued at the target's position; a HitEffect of 0 queues nothing.
            EffectShow(itemUnderBase.transform, item.EntityAttack.HitEffect);     //命中效果


            //计算死亡数据
            DamageKill(item, itemUnderBase, itemUnderFire);

            if (itemUnderFire.HPBar != null)
            {
                // Runs after DamageKill, so the bar shows the HP left after any revive.
                itemUnderFire.HPBar.UpdateHp();
            }


        }

        void HealFunction(Components item, EntityBaseData itemUnderBase)
        {
            EntityUnderFireData itemUnderFire = itemUnderBase.GetComponent<EntityUnderFireData>();
            // Targets with no under-fire data, or with negative HP, are skipped.
            if (itemUnderFire == null || itemUnderFire.Hp < 0)          //如果没有找到受击数据。则是墙壁的话。
            {
                return;
            }
            // Targets already at or above max HP get no heal, no number and no treatment event.
            if (itemUnderFire.Hp>=itemUnderFire.HpMax)
            {
                return;
            }
            //计算伤害值
            double _Val0 = itemUnderFire.Hp;    //伤害之前
            //治疗数值
            double _Heal = Game.C_CfgData.DataCfg_Attack_Damage[item.EntityAttack.Attack_DamageId].Val;
            // The heal is clamped to HpMax. _Val0 ends as HP before minus HP after, the negative
            // of the amount healed. For example, Hp 80, HpMax 100, Val 50 gives Hp 100 and _Val0
            // -20.
            itemUnderFire.Hp += _Heal;
            itemUnderFire.Hp = Math.Min(itemUnderFire.Hp, itemUnderFire.HpMax);
            _Val0 -= itemUnderFire.Hp;
            if (item.EntityAttack.Repeat)
            {
                item.EntityAttack.List_Repeat.Add(itemUnderBase.UnitId);
            }

            //治疗
            Game.C_UI._ShowDamage(new DamageText(itemUnderBase.transform.position, _Val0, 3, false, 0));

            //刷新ui
            if (itemUnderFire.HPBar != null)
            {
                itemUnderFire.HPBar.UpdateHp();
            }

            //群救获取数据
            EvenData _Treatment = new EvenData((int)Enum_BattleEven.ReceivesTreatment, 0, 0, Enum_UnitType.Skill, 0, 0);
            _Treatment._UnitId = itemUnderBase.UnitId;
            _Treatment._Carp = itemUnderBase.Carp;
            _Treatment._UnitType = itemUnderBase.Type;
            _Treatment._UnitClass = itemUnderBase.Hero_ID_OrType;
            Game.C_MsgEvent.SendMessage(EnumEvenKey.BattleEven, new EvenK_V("BattleEven", _Treatment));
        }

        /// <summary>
        /// 墙壁反射
        /// </summary>
        void WallToBack(Components item, EntityBaseData itemUnderBase)
        {
            // A wall hit with no bounces left sets FireAmmoAllCost. Otherwise one bounce is spent
            // and the shot is reset to search again.
            if (item.EntityAttack.BackNum == 0)
            {
                item.EntityAttack.FireAmmoAllCost = true;           //检测完了 清空弹药
            }
            else
            {
                // Target lists and the repeat list are cleared, so the reflected shot can hit the
                // same units again. This is why AttackArea walks a copy of Target_All.
                item.EntityAttack.FireAmmoNoCost = true;
                item.EntityAttack.BackNum--;
                item.EntityAttack.Target_All.Clear();
                item.EntityAttack.Target_Now = null;
                item.EntityAttack.List_Repeat.Clear();
                //残余数据修改
                item.Transform.parent.GetComponent<EntityBaseData>().M_State = Enum_Unit_State.Move;
                // The new heading is the old one mirrored against the wall, based on where the
                // wall's centre is relative to the shot.
                item.Transform.parent.eulerAngles = Function_WallBackAngle(item.Transform.position, item.Transform.eulerAngles.y, itemUnderBase.transform.position);

            }
        }

        /// <summary>
        /// 暴击计算
        /// </summary>
        /// <param name="item"></param>
        /// <param name="itemUnderBase"></param>
        /// <param name="DamageType"></param>
        /// <returns></returns>
        bool Crit(Components item, EntityBaseData itemUnderBase, int DamageType, int carp, EntityBaseData baseData)
        {
            // Starts from the config's base crit chance; extra bonuses are added only when carp is
            // 1.
            double Crit = Game.C_CfgData.DataCfg_Attack_Damage[item.EntityAttack.Attack_DamageId].Crit;
            if (carp == 1)
            {
                // The hero record is looked up by Hero_ID_OrType in the follow collection, so the
                // attacking unit must have an entry there.
                HeroData _Data = Game.C_PlayerData._World._Data.m_Follow[baseData.Hero_ID_OrType];
                //属性
                if (DamageType == (int)Enum_AttackDamage.Damage_Physics)
                {
                    // For physical damage, the battle-wide R_Crit and the hero's own R_Crit
                    // attribute are added to the chance.
                    Crit += Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.R_Crit);
                    Crit += _Data.M_HeroAtt[(int)Enum_Battle_Att.R_Crit];
                }
                //狂怒
                if (DamageType == (int)Enum_AttackDamage.Damage_Physics)
                {
                    // Each point of Furious adds 0.1 to the physical crit chance. For example,
                    // base 0.1, R_Crit 0.05 plus 0.05, Furious 2 gives 0.4.
                    Crit += baseData.Battle_Attack_Val.m_Attack_Furious * 0.1f;
                }
                //通伤暴击
                if (DamageType == (int)Enum_AttackDamage.Damage_Normal)
                {
                    // For normal damage the chance is multiplied, not added: by the sum of both
                    // R_Crit values times the class's normal-crit factor. Other classes keep the
                    // base chance.
                    int _Heroclass = Game.C_CfgData.DataCfg_Hero[baseData.Hero_ID_OrType].HeroClass;
                    if (_Heroclass == (int)Enum_Hero_Class.Knight)
                    {
                        Crit *= (Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.R_Crit) + _Data.M_HeroAtt[(int)Enum_Battle_Att.R_Crit]) * Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.B_KnightNormalCrit);
                    }
                    else if (_Heroclass == (int)Enum_Hero_Class.Mage)
                    {
                        Crit *= (Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.R_Crit) + _Data.M_HeroAtt[(int)Enum_Battle_Att.R_Crit]) * Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.B_MageNormalCrit);
                    }
                    else if (_Heroclass == (int)Enum_Hero_Class.Hunter)
                    {
                        Crit *= (Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.R_Crit) + _Data.M_HeroAtt[(int)Enum_Battle_Att.R_Crit]) * Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.B_HunterNormalCrit);
                    }
                }
            }

            // Random.Range(0,1) is compared with the chance, so a chance of 1 or more always crits
            // and 0 or less never does.
            if (UnityEngine.Random.Range(0f, 1f) < Crit)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 伤害公式计算
        /// </summary>
        /// <param name="item"></param>
        /// <param name="itemUnderBase"></param>
        /// <param name="Crit"></param>
        /// <param name="DamageType"></param>
        /// <returns></returns>
        double DamageVal(Components item, EntityBaseData itemUnderBase, bool Crit, int DamageType, int carp, EntityBaseData baseData)
        {
            // The config Val is the base. Units whose carp is not 1 deal exactly this amount, crit
            // or not.
            double _ValBase = Game.C_CfgData.DataCfg_Attack_Damage[item.EntityAttack.Attack_DamageId].Val;
            if (carp == 1)
            {
                HeroData _Data = Game.C_PlayerData._World._Data.m_Follow[baseData.Hero_ID_OrType];
                // Hero scaling multiplies in order: HeroDamage, then 1+Bless for physical, then
                // 1+battle and 1+hero bonus against the target group. For example, Val 100,
                // HeroDamage 2, Bless 0.1, battle bonus 0.2 and hero bonus 0 give 264.
                _ValBase *= _Data.HeroDamage(DamageType, false);
                if (DamageType == (int)Enum_AttackDamage.Damage_Physics)
                {
                    _ValBase *= 1 + baseData.Battle_Attack_Val.m_Attack_Bless;
                }
                //区分普通怪或者精英怪。
                if (itemUnderBase.Hero_ID_OrType == 0 || itemUnderBase.Hero_ID_OrType == 1)
                {
                    _ValBase *= 1f + Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.B_MonsterDamagee);
                    _ValBase *= 1f + _Data.M_HeroAtt[(int)Enum_Battle_Att.B_MonsterDamagee];
                }
                else
                {
                    _ValBase *= 1f + Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.B_BossDamagee);
                    _ValBase *= 1f + _Data.M_HeroAtt[(int)Enum_Battle_Att.B_BossDamagee];
                }
                if (Crit)
                {
                    // The battle crit factor is applied as given, not as 1+value, while Furious
                    // and the hero crit bonus are applied as 1+value. For example, 264 with factor
                    // 1.5 and both others 0 gives 396.
                    _ValBase *= Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.B_CirtDamagee);
                    _ValBase *= 1 + baseData.Battle_Attack_Val.m_Attack_Furious;
                    _ValBase *= 1f + _Data.M_HeroAtt[(int)Enum_Battle_Att.B_CirtDamagee];
                }
            }
            return _ValBase;
        }

        void DamageLifeSteal(Components item, EntityBaseData itemUnderBase, int DamageType, double DamageVal)
        {

        }

        /// <summary>
        /// 伤害显示
        /// </summary>
        /// <param name="DamageVal"></param>
        /// <returns></returns>
        void DamageShow(Components item, EntityBaseData itemUnderBase, EntityUnderFireData itemUnderFire, double DamageVal)
        {
            // The HP ratio before the hit is saved, so the half-HP event fires only on the hit
            // that crosses the 50% line.
            double _HpRateBefore = itemUnderFire.Hp / (itemUnderFire.HpMax * 1f);
            // The shield soaks damage first. For example, Shield 30 and damage 50 leave Shield 0
            // and take 20 from HP. Damage below the shield only reduces the shield.
            if (itemUnderFire.Shield <= 0)
            {
                itemUnderFire.Hp -= DamageVal;
            }
            else if (itemUnderFire.Shield <= DamageVal)
            {
                // A hit equal to the shield also takes this branch: HP loses 0, the shield drops
                // to 0 and ShieldOut is still sent.
                itemUnderFire.Hp -= (DamageVal - itemUnderFire.Shield);
                itemUnderFire.Shield = 0;

                EvenData _ShieldOut = new EvenData((int)Enum_BattleEven.ShieldOut, 0, 0, Enum_UnitType.Skill, 0, 0);
                _ShieldOut._UnitId = itemUnderBase.UnitId;
                _ShieldOut._Carp = itemUnderBase.Carp;
                _ShieldOut._UnitType = itemUnderBase.Type;
                _ShieldOut._UnitClass = itemUnderBase.Hero_ID_OrType;
                Game.C_MsgEvent.SendMessage(EnumEvenKey.BattleEven, new EvenK_V("BattleEven", _ShieldOut));

            }
            else
            {
                itemUnderFire.Shield -= DamageVal;
            }
            double _HpRateAfter = itemUnderFire.Hp / (itemUnderFire.HpMax * 1f);
            // Fires when the ratio goes from above 0.5 to 0.5 or below. For example, with HpMax
            // 100, Hp 60 to 40 fires and 40 to 30 does not.
            if (_HpRateBefore > 0.5f && _HpRateAfter <= 0.5f)
            {
                EvenData _50HP = new EvenData((int)Enum_BattleEven.HP50, 0, 0, Enum_UnitType.Skill, 0, 0);
                _50HP._UnitId = itemUnderBase.UnitId;
                _50HP._CfgId = itemUnderBase.CfgId;
                _50HP._Carp = itemUnderBase.Carp;
                _50HP._UnitType = itemUnderBase.Type;
                _50HP._UnitClass = itemUnderBase.Hero_ID_OrType;
                Game.C_MsgEvent.SendMessage(EnumEvenKey.BattleEven, new EvenK_V("BattleEven", _50HP));
            }

        }

        /// <summary>
        /// 伤害显示
        /// </summary>
        /// <param name="DamageVal"></param>
        /// <returns></returns>
        void DamageEffect(Components item, EntityBaseData itemUnderBase, bool isCrit)
        {
            // Knockback happens only on a crit. It uses the config's CritFly and FlyType and
            // pushes the target away from the attack component's transform.
            if (isCrit)         //暴击
            {
                int _CritFly = Game.C_CfgData.DataCfg_Attack_Damage[item.EntityAttack.Attack_DamageId].CritFly;//命中人效果
                int _FlyType = Game.C_CfgData.DataCfg_Attack_Damage[item.EntityAttack.Attack_DamageId].FlyType;//命中人效果
                FlyEffect(item.EntityAttack.transform, _CritFly, _FlyType, itemUnderBase.transform);//命中人效果
            }
        }

        void FlyEffect(Transform attack, int flyId, int flyType, Transform target)
        {
            // Fly id 0 means no knockback.
            if (flyId == 0)
            {
                return;
            }
            BuffJumpData _BuffJumpData = target.gameObject.GetComponent<BuffJumpData>();
            EntityBaseData _EntityBaseData = target.gameObject.GetComponent<EntityBaseData>();
            // Targets without BuffJumpData cannot be knocked back. Targets already in Fly are left
            // alone, so a second hit does not restart their flight.
            if (_BuffJumpData == null)
            {
                return;
            }
            if (_EntityBaseData.M_State== Enum_Unit_State.Fly)
            {
                return;
            }
            // The target is put into Fly with the hit animation; M_LastState Normal is written on
            // the jump data in every handled case.
            _EntityBaseData.M_State = Enum_Unit_State.Fly;
            _EntityBaseData.M_AnimState = Enum_UnitAnim.Hut;
            switch (flyId)
            {
                case (int)Enum_Attack_Fly.FigitA:
                    // flyType 1 first turns the target to face the attacker, so a negative Z speed
                    // moves it away from the attacker.
                    if (flyType == 1)
                    {
                        target.LookAt(attack);
                    }
                    _BuffJumpData.M_JumpSpeed_G = 0;
                    _BuffJumpData.M_LastState = Enum_Unit_State.Normal;
                    _BuffJumpData.M_Speed_Y = 0;
                    // A flat push: no gravity and no vertical speed, -8 along Z for 0.2 s; FigitB
                    // is the same for 0.3 s.
                    _BuffJumpData.M_Speed_Z = -8f;
                    _BuffJumpData.M_Time = 0.2f;
                    _BuffJumpData.M_Pass = false;
                    break;
                case (int)Enum_Attack_Fly.FigitB:
                    if (flyType == 1)
                    {
                        target.LookAt(attack);
                    }
                    _BuffJumpData.M_JumpSpeed_G = 0;
                    _BuffJumpData.M_LastState = Enum_Unit_State.Normal;
                    _BuffJumpData.M_Speed_Y = 0;
                    _BuffJumpData.M_Speed_Z = -8f;
                    _BuffJumpData.M_Time = 0.3f;
                    _BuffJumpData.M_Pass = false;
                    break;
                case (int)Enum_Attack_Fly.FigitC:   //两段击中击飞
                    if (flyType == 1)
                    {
                        target.LookAt(attack);
                    }
                    _BuffJumpData.M_JumpSpeed_G = 50;
                    _BuffJumpData.M_LastState = Enum_Unit_State.Normal;
                    _BuffJumpData.M_Speed_Z = -10f;
                    _BuffJumpData.M_Time = 0.3f;
                    // Vertical speed is Time times gravity divided by 2, here 0.3 × 50 / 2 = 7.5.
                    // With that speed the target rises and lands back within M_Time.
                    _BuffJumpData.M_Speed_Y = _BuffJumpData.M_Time * _BuffJumpData.M_JumpSpeed_G / 2f;
                    _BuffJumpData.M_Pass = false;
                    break;
                case (int)Enum_Attack_Fly.FigitE:
                    if (flyType == 1)
                    {
                        target.LookAt(attack);
                    }
                    _BuffJumpData.M_JumpSpeed_G = 0;
                    _BuffJumpData.M_LastState = Enum_Unit_State.Normal;
                    _BuffJumpData.M_Speed_Y = 0;
                    // FigitE and FigitF push with +8 along Z, the opposite way to FigitA and
                    // FigitB, for 0.2 s and 0.3 s.
                    _BuffJumpData.M_Speed_Z = 8f;
                    _BuffJumpData.M_Time = 0.2f;
                    _BuffJumpData.M_Pass = false;
                    break;
                case (int)Enum_Attack_Fly.FigitF:
                    if (flyType == 1)
                    {
                        target.LookAt(attack);
                    }
                    _BuffJumpData.M_JumpSpeed_G = 0;
                    _BuffJumpData.M_LastState = Enum_Unit_State.Normal;
                    _BuffJumpData.M_Speed_Y = 0;
                    _BuffJumpData.M_Speed_Z = 8f;
                    _BuffJumpData.M_Time = 0.3f;
                    _BuffJumpData.M_Pass = false;
                    break;
                case (int)Enum_Attack_Fly.FigitG:   //两段击中击飞
                    if (flyType == 1)
                    {
                        target.LookAt(attack);
                    }
                    // M_Pass is set from Function_Condition.RayFly on the target with a value of
                    // 5; the other cases always clear it.
                    if (Function_Condition.RayFly(target, 5))
                    {
                        _BuffJumpData.M_Pass = true;
                    }
                    else
                    {
                        _BuffJumpData.M_Pass = false;
                    }
                    _BuffJumpData.M_JumpSpeed_G = 100;
                    _BuffJumpData.M_LastState = Enum_Unit_State.Normal;
                    _BuffJumpData.M_Speed_Z = 10f;
                    _BuffJumpData.M_Time = 0.5f;
                    // Same arc rule as FigitC: 0.5 × 100 / 2 = 25 vertical speed, with +10 along
                    // Z.
                    _BuffJumpData.M_Speed_Y = _BuffJumpData.M_Time * _BuffJumpData.M_JumpSpeed_G / 2f;
                    break;
                default:
                    break;
            }
            
        }

        /// <summary>
        /// 死亡显示
        /// </summary>
        /// <param name="item"></param>
        void DamageKill(Components item, EntityBaseData itemUnderBase, EntityUnderFireData itemUnderFire)
        {
            // Only HP at 0 or below counts as a kill.
            if (itemUnderFire.Hp > 0)          //如果死亡
            {
                return;
            }
            if (itemUnderFire.Redeem > 0)           //复活状态
            {
                // A revive resets HP to 100, capped at HpMax, and uses one Redeem charge. For
                // example, with HpMax 80 the unit comes back at 80.
                itemUnderFire.Hp = 100;

                if (itemUnderFire.Hp > itemUnderFire.HpMax)
                {
                    itemUnderFire.Hp = itemUnderFire.HpMax;
                }
                itemUnderFire.Redeem = (itemUnderFire.Redeem - 1);

                EvenData _Relive = new EvenData((int)Enum_BattleEven.Relive, 0, 0, Enum_UnitType.Skill, 0, 0);
                _Relive._UnitId = itemUnderBase.UnitId;
                _Relive._CfgId = itemUnderBase.CfgId;
                _Relive._Carp = itemUnderBase.Carp;
                _Relive._UnitType = itemUnderBase.Type;
                _Relive._UnitClass = itemUnderBase.Hero_ID_OrType;
                Game.C_MsgEvent.SendMessage(EnumEvenKey.BattleEven, new EvenK_V("BattleEven", _Relive));

                // Also sends an AttText message keyed by the unit's id, with a zero-value
                // DamageText marked 10008, placed at the unit.
                Game.C_MsgEvent.SendMessage(EnumEvenKey.AttText, new EvenK_V(itemUnderBase.UnitId.ToString(), new DamageText(itemUnderBase.transform.position, 0, 10008)));
            }
            else
            {
                // Without revives the unit is marked Dead and a Die event is sent.
                itemUnderBase.M_State = Enum_Unit_State.Dead;               //修改死亡状态
                EvenData _Die = new EvenData((int)Enum_BattleEven.Die, 0, 0, Enum_UnitType.Skill, 0, 0);
                _Die._UnitId = itemUnderBase.UnitId;
                _Die._CfgId = itemUnderBase.CfgId;
                _Die._Carp = itemUnderBase.Carp;
                _Die._UnitType = itemUnderBase.Type;
                _Die._UnitClass = itemUnderBase.Hero_ID_OrType;
                Game.C_MsgEvent.SendMessage(EnumEvenKey.BattleEven, new EvenK_V("BattleEven", _Die));

                if (itemUnderBase.Type == Enum_UnitType.Hero)
                {
                    // Only the death of a Hero with Carp 1 ends the maze run, via Maze_End.
                    if (itemUnderBase.Carp == 1)             //如果是主角的话。死亡。
                    {
                        Game.C_MsgEvent.SendMessage(EnumEvenKey.MazeManager, new EvenK_V("Maze_End", itemUnderBase.Carp));
                    }
                }


            }
        }
        #endregion

        #region 改变阵营

        void CarpChange(EntityBaseData item, bool NoAttack = false)
        {
            // Carp is negated, so 1 becomes -1 and back. The unit's direct children get the new
            // value, and their trigger and target Carp lists are negated too.
            item.Carp = -item.Carp;
            for (int i = 0; i < item.transform.childCount; i++)
            {
                GameObject child = item.transform.GetChild(i).gameObject;

                if (child.GetComponent<EntityBaseData>() != null)
                {
                    child.GetComponent<EntityBaseData>().Carp = item.Carp;
                }
                EntityTriggerData _TriggerData = child.GetComponent<EntityTriggerData>();
                if (_TriggerData != null)
                {
                    for (int i1 = 0; i1 < _TriggerData.Carp_List.Count; i1++)
                    {
                        _TriggerData.Carp_List[i1] = -_TriggerData.Carp_List[i1];
                    }
                }
                EntityTargetData _TargetData = child.GetComponent<EntityTargetData>();
                if (_TargetData != null)
                {
                    for (int i2 = 0; i2 < _TargetData.Carp_List.Count; i2++)
                    {
                        _TargetData.Carp_List[i2] = -_TargetData.Carp_List[i2];
                    }
                }

            }
            // The unit turns 180 degrees about Y to face the other way after switching sides.
            item.transform.eulerAngles += new Vector3(0, 180, 0);
            // With NoAttack set, any pending ammo and energy flags on the unit are cleared.
            if (NoAttack)
            {
                EntityAttackData ItemAttack = item.transform.GetComponent<EntityAttackData>();
                if (ItemAttack != null)
                {
                    ItemAttack.FireAmmo = false;
                    ItemAttack.FireEnergy = false;
                }
            }
            // The unit's own target list is flipped as well, so it now looks for units of its
            // former side.
            EntityTargetData Target = item.transform.GetComponent<EntityTargetData>();
            if (Target != null)                 //如果拥有目标组件。则变更追踪阵营。
            {
                for (int i = 0; i < Target.Carp_List.Count; i++)
                {
                    Target.Carp_List[i] = -Target.Carp_List[i];
                }
            }

        }
        #endregion
        #region 独立计算模块
        /// <summary>
        /// 墙壁反射角度修正
        /// </summary>
        /// <param name="self">子弹坐标</param>
        /// <param name="selfAngel">子弹角度</param>
        /// <param name="target">目标坐标</param>
        /// <returns></returns>
        Vector3 Function_WallBackAngle(Vector3 self, float selfAngel, Vector3 target)
        {
            // Angles above 180 are moved to the range -180..180 first. For example, 200 becomes
            // -160.
            float _X = selfAngel > 180f ? selfAngel - 360f : selfAngel;
            //暂时N步向量
            if (Mathf.Abs(self.x - target.x) < Mathf.Abs(self.z - target.z))
            {
                return new Vector3(0, 180f - _X, 0);
            }
            return new Vector3(0, 0 - _X, 0);
        }

        /// <summary>
        /// 射线方向赋值
        /// </summary>
        /// <param name="unitIniData"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        Vector3 SetRayData(UnitIniData unitIniData, float angle, Vector3 StarPos)
        {
            RaycastHit _RaycastHit;
            // Only the wall layer is hit, and the ray length is 999.
            LayerMask _LayerMask = 1 << (int)Enum_GameLayer.Wall;                 //墙壁
            float _RangeZ = 999;                //射线长度
            float _Angel = angle / 180f * Mathf.PI;
            // Degrees become a unit direction (sin, 0, cos), matching Unity's yaw where 0 faces
            // +Z.
            Vector3 _Direction = new Vector3(Mathf.Sin(_Angel), 0, Mathf.Cos(_Angel));
            Physics.Raycast(StarPos, _Direction, out _RaycastHit, _RangeZ, _LayerMask);
            Vector3 _BoundPos;
            Vector3 _EffectPos;
            // On a hit, the segment ends at the hit point and the wall's own position is returned
            // for the next reflection. On a miss, both are the point 999 units ahead.
            if (_RaycastHit.transform != null)
            {
                _EffectPos = _RaycastHit.point;
                _BoundPos = _RaycastHit.transform.position;
            }
            else
            {
                _EffectPos = StarPos + new Vector3(_RangeZ * Mathf.Sin(angle / 180f * Mathf.PI), 0, _RangeZ * Mathf.Cos(angle / 180f * Mathf.PI));
                _BoundPos = _EffectPos;
            }
            // The ray data overwrites the unit's effect endpoints and centres the unit between
            // them, with Range_Z as the segment length.
            unitIniData.Effect_Star = StarPos;
            unitIniData.Effect_End = _EffectPos;
            unitIniData.Range_Z = (StarPos - _EffectPos).magnitude;
            unitIniData.pos = (StarPos + _EffectPos) / 2;
            return _BoundPos;
        }


        #endregion
        #region  召唤单位
        /// <summary>
        /// 召唤单位
        /// </summary>
        /// <param name="item"></param>
        void SummonEntity(Components item, int _Carp, Cfg_Attack_Summon cfg_Attack_Summon, int num, int entityId, EntityBaseData _BaseData)
        {

            //初始化对象的数据UnitIniData
            UnitIniData _UnitIniData = SummonEntityType(_Carp, entityId);
            // The current target, if any, is stored with its position at spawn time, so the summon
            // knows where it was aimed.
            if (item.EntityAttack.Target_Now != null)
            {
                _UnitIniData.IniTarget = item.EntityAttack.Target_Now.transform;//生成时已有的目标对象
                _UnitIniData.IniTargetPos = item.EntityAttack.Target_Now.transform.position;//生成时已有的目标坐标
            }
            else
            {
                _UnitIniData.IniTarget = null;//生成时已有的目标对象
            }
            _UnitIniData.Hero_Class = _BaseData.Hero_ID_OrType;
            // Double and Ray summons take the attacker's DamageOrigin, or the attacker itself, so
            // each link in the chain points to the same original unit. They also share its
            // Battle_Attack_Val.
            if (cfg_Attack_Summon.Type == (int)Enum_Summon.Double || cfg_Attack_Summon.Type == (int)Enum_Summon.Ray)
            {
                if (_BaseData.DamageOrigin == null)
                {
                    _UnitIniData.DamageOrigin = _BaseData;
                }
                else
                {
                    _UnitIniData.DamageOrigin = _BaseData.DamageOrigin;
                }
                _UnitIniData._Battle_Attack_Val = _BaseData.Battle_Attack_Val;

            }

            // Position and rotation must be set before the Ray branch below, because the ray
            // starts from them.
            SetSendData(_UnitIniData, item, cfg_Attack_Summon, num);

            // Chill 1 attaches the summon to the unit's transform and stores the attack's position
            // and Euler angles in Effect_Star and Effect_End. For Ray summons SetRayData replaces
            // both values afterwards.
            if (cfg_Attack_Summon.Chill == 1)//战链
            {
                _UnitIniData.ParentTarget = item.Transform.parent;//紧跟目标
                _UnitIniData.Effect_Star = item.Transform.position;
                _UnitIniData.Effect_End = item.Transform.eulerAngles;
            }
            if (cfg_Attack_Summon.Chill == 2)//跟随战链
            {
                _UnitIniData.FollowTarget = _BaseData;//紧跟目标
            }


            if (cfg_Attack_Summon.Type == (int)Enum_Summon.Ray)
            {
                Vector3 Bound = SetRayData(_UnitIniData, _UnitIniData.rot.y, _UnitIniData.pos);//射线
                // The bounce count comes from the weapon config of the summoned entity's base
                // weapon.
                int BackNum = Game.C_CfgData.DataCfg_Weapon[Game.C_CfgData.DataCfg_Entity[entityId].Weapon_Base].BackNum;
                // Each extra reflected segment starts where this ray ended, using the wall
                // position it hit.
                SummonChillRay(_UnitIniData.Effect_End, _UnitIniData.rot.y, Bound, BackNum, _Carp, entityId);
            }

            //生成消息
            foreach (var spawner in GetEntities<UnitSpawn>())
            {
                // The request is added to every spawner found.
                spawner.unitSpawnData.List_UnitSpawn.Add(_UnitIniData);
            }
        }

        /// <summary>
        /// 召唤单位
        /// </summary>
        /// <param name="_Carp"></param>
        /// <param name="_EntityId"></param>
        /// <returns></returns>
        UnitIniData SummonEntityType(int _Carp, int _EntityId)
        {
            // Builds a bare spawn request with side, entity id and the entity's config type;
            // position and rotation are left to the caller.
            UnitIniData _UnitIniData = new UnitIniData
            {
                Carp = _Carp,
                UnitId_Cfg = _EntityId,
                UnitType = (Enum_UnitType)Game.C_CfgData.DataCfg_Entity[_EntityId].Type
            };
            return _UnitIniData;
        }

        /// <summary>
        /// 召唤角度调整计算
        /// </summary>
        /// <param name="cfg_Attack_Summon"></param>
        /// <param name="num"></param>
        void SetSendData(UnitIniData unitIniData, Components item, Cfg_Attack_Summon cfg_Attack_Summon, int num)
        {
            float _Angle;
            switch (cfg_Attack_Summon.SendType)
            {
                case (int)Enum_Summon_MoveMethod.AngleMT:
                    _Angle = cfg_Attack_Summon.Angle + UnityEngine.Random.Range(-cfg_Attack_Summon.AngleRand, (float)cfg_Attack_Summon.AngleRand);
                    unitIniData.rot = item.Transform.eulerAngles + new Vector3(0, _Angle, 0);
                    // AngleMT keeps every copy on one heading and spreads copies sideways along
                    // (cos, 0, -sin), which is at right angles to the heading. For example, with
                    // Multiple 3 and Offset 1 the copies sit at -1, 0 and 1.
                    float _Offset2 = cfg_Attack_Summon.Offset * (num - (cfg_Attack_Summon.Multiple - 1) / 2);
                    unitIniData.pos = item.Transform.position + new Vector3(_Offset2 * Mathf.Cos(unitIniData.rot.y / 180f * Mathf.PI), 0,
                        -_Offset2 * Mathf.Sin(unitIniData.rot.y / 180f * Mathf.PI));
                    break;
                case (int)Enum_Summon_MoveMethod.AngleTM:
                    // AngleTM spreads the heading into a fan from the same point. For example,
                    // with Multiple 3 and Offset 15 the extra angles are -15, 0 and 15 degrees
                    // plus Angle.
                    _Angle = cfg_Attack_Summon.Angle + cfg_Attack_Summon.Offset * (num - (cfg_Attack_Summon.Multiple - 1) / 2) +
                        UnityEngine.Random.Range(-cfg_Attack_Summon.AngleRand, (float)cfg_Attack_Summon.AngleRand);
                    unitIniData.rot = item.Transform.eulerAngles + new Vector3(0, _Angle, 0);
                    unitIniData.pos = item.Transform.position;
                    break;
                case (int)Enum_Summon_MoveMethod.Round:
                    // Round splits 360 degrees by Multiple. For example, 3 copies sit at -120, 0
                    // and 120 plus Angle. The position uses only that angle, without the unit's
                    // yaw.
                    _Angle = cfg_Attack_Summon.Angle + 360f / cfg_Attack_Summon.Multiple * (num - (cfg_Attack_Summon.Multiple - 1) / 2) +
                        UnityEngine.Random.Range(-cfg_Attack_Summon.AngleRand, (float)cfg_Attack_Summon.AngleRand);
                    unitIniData.rot = item.Transform.eulerAngles + new Vector3(0, _Angle, 0);
                    unitIniData.pos = item.Transform.position + new Vector3(cfg_Attack_Summon.Offset * Mathf.Sin(_Angle / 180f * Mathf.PI), 0,
                        cfg_Attack_Summon.Offset * Mathf.Cos(_Angle / 180f * Mathf.PI));
                    break;
                case (int)Enum_Summon_MoveMethod.Space:
                    unitIniData.rot = new Vector3(0, 0, 0);
                    // Space places the copy 5 units above the unit, with X and Z each shifted at
                    // random by up to ±Offset, and with zero rotation.
                    unitIniData.pos = item.Transform.position + new Vector3(0, 5, 0)//高空下落
                        + new Vector3(UnityEngine.Random.Range(-1f, 1f) * cfg_Attack_Summon.Offset, 0,
                        UnityEngine.Random.Range(-1f, 1f) * cfg_Attack_Summon.Offset);
                    break;
                case (int)Enum_Summon_MoveMethod.Lightning:
                    unitIniData.rot = Vector3.zero;
                    // Lightning strikes at the current target, or at the unit itself when there is
                    // none.
                    unitIniData.pos = item.EntityAttack.Target_Now == null ? item.Transform.position : item.EntityAttack.Target_Now.transform.position;
                    break;
                default:
                    break;
            }

        }


        /// <summary>
        /// 递归生成链条
        /// </summary>
        /// <param name="StarPos"></param>
        /// <param name="StarAngel"></param>
        /// <param name="Target"></param>
        /// <param name="Num"></param>
        /// <returns></returns>
        void SummonChillRay(Vector3 StarPos, float StarAngel, Vector3 Target, int Num, int _Carp, int _EntityId)
        {
            // Num counts the reflected segments still to make; each call queues one and recurses
            // with one fewer.
            if (Num == 0)
            {
                return;
            }

            //初始化对象的数据UnitIniData
            UnitIniData _UnitIniData = SummonEntityType(_Carp, _EntityId);

            _UnitIniData.pos = StarPos;
            // The segment's heading is the previous heading mirrored against the wall the previous
            // ray hit.
            _UnitIniData.rot = Function_WallBackAngle(StarPos, StarAngel, Target);

            Vector3 Bound = SetRayData(_UnitIniData, _UnitIniData.rot.y, _UnitIniData.pos);//射线
            //生成消息
            foreach (var spawner in GetEntities<UnitSpawn>())
            {
                spawner.unitSpawnData.List_UnitSpawn.Add(_UnitIniData);
            }
            Num--;
            SummonChillRay(_UnitIniData.Effect_End, _UnitIniData.rot.y, Bound, Num, _Carp, _EntityId);

        }

        #endregion
    }
}
