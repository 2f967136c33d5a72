/*
 * Static helpers for battle units: they build weapons, mount one unit on another, find grid paths
 * and set move and attack orders on Unity components. ShowWeapon creates a child GameObject for
 * each weapon. The private Entity* helpers then attach data components read from the weapon config
 * tables: the attack component always, and ammo, cooldown, targeting and trigger components only
 * when the config enables them. SetNormalWeapon, M_SkillWeapon or M_TriggerWeapon then registers
 * the weapon on the owner's EntityBaseData. AstarPath writes step numbers into one shared int grid
 * through OpenPath and find, and BackPath walks those numbers back down from the end. The order
 * methods share M_Order_Piont: OrderMove and OrderAttack set it, while OrderStop and OrderGoOn act
 * only when it exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Unity.Entities;
using DG.Tweening;

namespace RenroRex
{
	public static class Function_Battle
	{
		#region Weapon 武器操作
		/// <summary>
		/// 给指定的机体, 添加武器
		/// </summary>
		/// <param name="WeaponId">武器ID</param>
		/// <param name="WeaponType">0.普通武器 1.技能武器 2.触发武器</param>
		public static void ShowWeapon(Transform EntityParent, int WeaponId, int AmmoNum = 0, int WeaponType = 0)
		{
			// WeaponId 0 means no weapon, so nothing is created and no list changes.
			if (WeaponId == 0)
			{
				return;
			}
            var baseData = EntityParent.GetComponent<EntityBaseData>();

            // Each call adds a new child under EntityParent at its local origin, so a unit can
            // hold several weapon children; the parent must carry EntityBaseData, whose UnitId and
            // Carp feed the config helpers.
            GameObject WeaponEntity_Mono = new GameObject();
			Transform WeaponEntity = WeaponEntity_Mono.transform;
			WeaponEntity.name = "Weapon_" + WeaponId;
			WeaponEntity.SetParent(EntityParent);
			WeaponEntity.localPosition = Vector3.zero;
			WeaponEntity.localEulerAngles = Vector3.zero;

            // The attack component is always added, but the others only when their config field is
            // positive, so code reading a weapon must allow for missing ammo, cooldown, target or
            // trigger components.
            Cfg_Weapon cfg_Weapon = Game.C_CfgData.DataCfg_Weapon[WeaponId];
            EntityAttack(cfg_Weapon, WeaponEntity, baseData.UnitId, baseData.Carp, WeaponType);
            if (cfg_Weapon.NumNeed > 0)
			{
                EntityAmmo(cfg_Weapon, WeaponEntity, baseData.Carp, AmmoNum);
			}
            if (cfg_Weapon.CoolDown > 0)
			{
                EntityCoolDown(cfg_Weapon, WeaponEntity);
			}
            if (cfg_Weapon.Target > 0)
			{
                EntityTarget(baseData.Carp, cfg_Weapon, WeaponEntity, baseData.UnitId);
			}
            if (cfg_Weapon.Trigger > 0)
			{
                EntityTrigger(baseData.Carp, cfg_Weapon, WeaponEntity, baseData.UnitId);
			}
            // EntityAttack has already added this component, so the lookup finds it here.
            var attackData = WeaponEntity.GetComponent<EntityAttackData>();
            // WeaponType 0 goes through SetNormalWeapon, 1 into M_SkillWeapon, and any other
            // value, not only 2, into M_TriggerWeapon.
            if (WeaponType == 0)
			{
                SetNormalWeapon(baseData, attackData);
			}
			else if (WeaponType == 1)
			{
                baseData.M_SkillWeapon.Add(attackData);
			}
			else
			{
                baseData.M_TriggerWeapon.Add(attackData);
			}
			// Added after every data component is attached, so the entity built for this
			// GameObject is created with all of them present.
			WeaponEntity.gameObject.AddComponent<GameObjectEntity>();
        }
		#endregion

		#region Unit 驾驶操作
		public static void SetMount(EntityBaseData Master, EntityBaseData Mount)
		{
			var master_PM = Master.GetComponent<ParentMoveData>();
			// Player control moves to the mount: joystick and main camera are retargeted by
			// message and the PlayerCont flags swap; an AI master skips this.
			if (Master.PlayerCont)
			{
				Game.C_MsgEvent.SendMessage(EnumEvenKey.MazeManager, new EvenK_V("JoystickTarget", Mount.transform));
				Game.C_MsgEvent.SendMessage(EnumEvenKey.BattleManager, new EvenK_V("MainCameraLookAt", Mount.transform));
				Mount.PlayerCont = true;
				Master.PlayerCont = false;
			}
			// M_Type 1 with the mount as M_ParentTarget ties the master's movement to the mount,
			// and the master is also snapped to the mount's position at once.
			master_PM.M_ParentTarget = Mount.transform;
			master_PM.M_Pos = Mount.transform.position;
			master_PM.M_Angle = Mount.transform.eulerAngles;
			master_PM.M_Type = 1;
			Master.transform.position = Mount.transform.position;

			// The mount records its rider, returns to M_BaseState and gets its collider on, while
			// the master sleeps, idles, and loses its collider and HP bar.
			Mount.MountMaster = Master;
			Mount.M_State = Mount.M_BaseState;
			Mount.GetComponent<SphereCollider>().enabled = true;
			Master.M_State = Enum_Unit_State.Sleep;
			Master.M_AnimState = Enum_UnitAnim.Idle;
			Master.GetComponent<SphereCollider>().enabled = false;
			var underFireData = Master.GetComponent<EntityUnderFireData>();
			underFireData.HPBar.gameObject.SetActive(false);

			// M_PoolResList must hold at least one entry, since its first item is hidden here.
			Master.M_PoolResList[0].gameObject.SetActive(false);
		}
		#endregion

		#region ASTRA寻路
		/// <summary>
		/// A*寻路
		/// </summary>
		/// <param name="star">起始坐标</param>
		/// <param name="end">目标坐标</param>
		/// <param name="mapRoad">地图数据</param>
		/// <returns></returns>
		public static List<Vector2Int> AstarPath(Vector2Int star, Vector2Int end, bool[,] mapRoad)
		{
			// A true cell in mapRoad is blocked. The result lists the cells after the start up to
			// and including the end, in walking order and unpadded coordinates, and is empty when
			// the end can't be reached.
			List<Vector2Int> road = new List<Vector2Int>();
			List<Vector2Int> open = new List<Vector2Int>();
			// The grid is padded by one cell on every side and the pad set to -1, so neighbour
			// lookups at plus or minus one never leave the array; -1 is a wall, 0 unvisited, n a
			// cell reached in n-1 steps.
			int[,] mapData = new int[mapRoad.GetLength(0) + 2, mapRoad.GetLength(1) + 2];

			for (int x = 0; x < mapData.GetLength(0); x++)
			{
				for (int y = 0; y < mapData.GetLength(1); y++)
				{
					if (x == mapData.GetLength(0) - 1 || x == 0)
					{
						mapData[x, y] = -1;
					}
					else if (y == mapData.GetLength(1) - 1 || y == 0)
					{
						mapData[x, y] = -1;
					}
					else if (mapRoad[x - 1, y - 1])
					{
						mapData[x, y] = -1;
					}
				}
			}
			// Shift into padded coordinates; star and end must lie inside mapRoad.
			var startCell = new Vector2Int(star.x + 1, star.y + 1);
			var endCell = new Vector2Int(end.x + 1, end.y + 1);

			open.Add(startCell);
			mapData[startCell.x, startCell.y] = 1;
			// The end is reset to 0 even when mapRoad blocks it, so a blocked target cell can
			// still be reached.
			mapData[endCell.x, endCell.y] = 0;
			// On a 1x3 free map from (0,0) to (0,2): start (1,1)=1, the flood marks (1,2)=2 then
			// (1,3)=3, BackPath walks 3, 2, 1, and the result is [(0,1),(0,2)].
			if (OpenPath(mapData, open, endCell, 1))
			{
				road.Add(new Vector2Int(endCell.x - 1, endCell.y - 1));
				BackPath(mapData, road, startCell, endCell.x, endCell.y);
				return road;
			}
			else
			{
				return road;
			}
		}
		/// <summary>
		/// Each call numbers the whole next frontier with index+1 and recurses on it, returning
		/// true once the end is in the new frontier and false when the frontier comes back empty.
		/// </summary>
		private static bool OpenPath(int[,] mapData, List<Vector2Int> open, Vector2Int end, int index)
		{
			index++;
			var index_find = find(mapData, open, index);
			if (index_find.Count == 0)
			{
				return false;
			}

			for (int i = 0; i < index_find.Count; i++)
			{
				if (index_find[i].x == end.x)
				{
					if (index_find[i].y == end.y)
					{
						return true;
					}
				}
			}
			if (OpenPath(mapData, index_find, end, index))
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// Marks each unvisited 4-neighbour of the frontier with index, checking +y, -y, +x, -x;
		/// the mark is written before later cells are checked, so a cell next to two frontier cells
		/// is collected once.
		/// </summary>
		private static List<Vector2Int> find(int[,] mapData, List<Vector2Int> open, int index)
		{
			List<Vector2Int> road = new List<Vector2Int>();
			for (int i = 0; i < open.Count; i++)
			{
				if (mapData[open[i].x, open[i].y + 1] == 0)
				{
					mapData[open[i].x, open[i].y + 1] = index;
					road.Add(new Vector2Int(open[i].x, open[i].y + 1));
				}
				if (mapData[open[i].x, open[i].y - 1] == 0)
				{
					mapData[open[i].x, open[i].y - 1] = index;
					road.Add(new Vector2Int(open[i].x, open[i].y - 1));
				}
				if (mapData[open[i].x + 1, open[i].y] == 0)
				{
					mapData[open[i].x + 1, open[i].y] = index;
					road.Add(new Vector2Int(open[i].x + 1, open[i].y));
				}
				if (mapData[open[i].x - 1, open[i].y] == 0)
				{
					mapData[open[i].x - 1, open[i].y] = index;
					road.Add(new Vector2Int(open[i].x - 1, open[i].y));
				}
			}
			return road;
		}
		/// <summary>
		/// Steps from the end to a neighbour numbered exactly one less, inserting it at the front
		/// of path in unpadded coordinates, until it reaches the start; ties go to +y, -y, -x, +x
		/// in that order.
		/// </summary>
		private static void BackPath(int[,] mapData, List<Vector2Int> path, Vector2Int star, int now_x, int now_y)
		{
			if (star.x == now_x && star.y == now_y)
			{
				// The last cell inserted is the start itself, removed so the path begins one step
				// away from it.
				path.RemoveAt(0);
				return;
			}
			else
			{
				int index = mapData[now_x, now_y] - 1;
				if (mapData[now_x, now_y + 1] == index)
				{
					// now_x - 1 and now_y + 1 - 1 undo the padding for the +y neighbour; the other
					// branches apply the same shift to their own neighbour.
					path.Insert(0, new Vector2Int(now_x - 1, now_y));
					BackPath(mapData, path, star, now_x, now_y + 1);
					return;
				}
				else if (mapData[now_x, now_y - 1] == index)
				{
					path.Insert(0, new Vector2Int(now_x - 1, now_y - 2));
					BackPath(mapData, path, star, now_x, now_y - 1);
					return;
				}
				else if (mapData[now_x - 1, now_y] == index)
				{
					path.Insert(0, new Vector2Int(now_x - 2, now_y - 1));
					BackPath(mapData, path, star, now_x - 1, now_y);
					return;
				}
				else if (mapData[now_x + 1, now_y] == index)
				{
					path.Insert(0, new Vector2Int(now_x, now_y - 1));
					BackPath(mapData, path, star, now_x + 1, now_y);
					return;
				}
			}
		}
		#endregion

		#region Entity 武器组件配置
		private static void EntityTarget(int carp, Cfg_Weapon cfg_Weapon, Transform unitEntity, int UnitId)
		{
			var cfg_Weapon_Target = Game.C_CfgData.DataCfg_Weapon_Target[cfg_Weapon.Target];
			EntityTargetData M_TargetingData = unitEntity.gameObject.AddComponent<EntityTargetData>();
			M_TargetingData.Range_Attack = cfg_Weapon_Target.AttackRange;
			M_TargetingData.TargetSelet = cfg_Weapon_Target.TargetSelet;
			M_TargetingData.Dialogue = cfg_Weapon_Target.Dialogue == 1 ? true : false;
			// Three factions, 0 to 2, are assumed here, while EntityTrigger reads the count from
			// the settings table.
			var default_Carp = 3;

			// Cont_Carp picks Carp_List: 1 all factions but the own, 0 and 2 only the own, 3 all,
			// 4 all but the own and 0, -1 only faction 1. With carp 1, mode 1 gives [0,2] and mode
			// 4 gives [2]; other values leave it empty.
			if (cfg_Weapon_Target.Cont_Carp == 1)
			{
				for (int i = 0; i < default_Carp; i++)
				{
					if (carp != i)
					{
						M_TargetingData.Carp_List.Add(i);
					}
				}
			}
			if (cfg_Weapon_Target.Cont_Carp == 0 || cfg_Weapon_Target.Cont_Carp == 2)
			{
				M_TargetingData.Carp_List.Add(carp);
			}
			if (cfg_Weapon_Target.Cont_Carp == 3)
			{
				for (int i = 0; i < default_Carp; i++)
				{
					M_TargetingData.Carp_List.Add(i);
				}
			}
			if (cfg_Weapon_Target.Cont_Carp == 4)
			{
				for (int i = 0; i < default_Carp; i++)
				{
					if (carp != i && i != 0) //除开1the world 1号阵营
					{
						M_TargetingData.Carp_List.Add(i);
					}
				}
			}
			if (cfg_Weapon_Target.Cont_Carp == -1)//船上雷达，只搜索符合阵营的unit
			{
				M_TargetingData.Carp_List.Add(1);
			}

			// Mode 0 also limits matches to the owner's own id through Id_Need.
			if (cfg_Weapon_Target.Cont_Carp == 0)//发射载具
            {
				M_TargetingData.Id_Need.Add(UnitId);
			}
			if (cfg_Weapon_Target.Cont_Self == 1)
			{
				M_TargetingData.Id_Not.Add(UnitId);
			}
			// Each configured type number is cast straight to Enum_UnitType with no range check.
			for (int i = 0; i < cfg_Weapon_Target.Cont_Type.Length; i++)
			{
				M_TargetingData.Type_List.Add((Enum_UnitType)cfg_Weapon_Target.Cont_Type[i]);
			}
		}

		private static void EntityAmmo(Cfg_Weapon cfg_Weapon, Transform unitEntity, int Carp, int AmmoNum = 0)
		{
			EntityAmmoData ammoData = unitEntity.gameObject.AddComponent<EntityAmmoData>();
			// AmmoNum 0 means start with the configured Num; any other value replaces it.
			if (AmmoNum == 0)
			{
				ammoData.M_Num = cfg_Weapon.Num;
			}
			else
			{
				ammoData.M_Num = AmmoNum;
			}
			ammoData.M_SelfTrigger = cfg_Weapon.SelfTrigger;
			ammoData.M_NumNeed = cfg_Weapon.NumNeed;
			ammoData.M_AutoDestroy = cfg_Weapon.AutoDestroy;
		}

		private static void EntityCoolDown(Cfg_Weapon cfg_Weapon, Transform unitEntity)
		{
			EntityCoolDownData coolDownData = unitEntity.gameObject.AddComponent<EntityCoolDownData>();
			coolDownData.M_CoolDownMax = cfg_Weapon.CoolDown;
			coolDownData.M_CoolDownVal = 0;
		}

		private static void EntityAttack(Cfg_Weapon cfg_Weapon, Transform unitEntity, int UnitId,  int Carp, int weaponType)
		{
			EntityAttackData attackData = unitEntity.gameObject.AddComponent<EntityAttackData>();
			attackData.Attack_DamageId = cfg_Weapon.Attack_DamageId;
            attackData.Attack_EvenId = cfg_Weapon.Attack_EvenId;
			// Config flags use 1 for true; any other value gives false.
			attackData.NoTargetAttack = cfg_Weapon.NoTargetAttack == 1 ? true : false;
			attackData.Repeat = cfg_Weapon.Repeat == 1 ? true : false;
			attackData.FireRot = cfg_Weapon.FireRot == 1 ? true : false;
			attackData.ShowEffect = cfg_Weapon.ShowEffect;
			attackData.HitEffect = cfg_Weapon.HitEffect;
			attackData.Audio = cfg_Weapon.Audio;
			attackData.FireSelfFly = cfg_Weapon.SelfFly;
			// Skill weapons (type 1) start switched off; normal and trigger weapons start working.
			attackData.Work = weaponType == 1 ? false : true;
			attackData.AnimType = cfg_Weapon.AnimType;
			attackData.CfgId = cfg_Weapon.Id;
			attackData.WeaponType = weaponType;
			attackData.M_ShakeCamera = cfg_Weapon.ShakeCamera;

			attackData.BackNum = cfg_Weapon.BackNum;

			#region unit召唤
			// At most one summon entry is added, only when Attack_Summon is positive.
			if (cfg_Weapon.Attack_Summon > 0)
			{
				attackData.Attack_Summon.Add(new SummonEntity(cfg_Weapon.Attack_Summon, cfg_Weapon.Summon_Entity));
			}
            #endregion

            #region 操作类型
            // OwnEnergy is true exactly when there is no cooldown, OwnAmmo when Num covers
            // NumNeed: Num 5 with NumNeed 10 gives false, and NumNeed 0 gives true for any
            // non-negative Num.
            if (cfg_Weapon.CoolDown == 0)
			{
				attackData.OwnEnergy = true;
			}
			else
			{
				attackData.OwnEnergy = false;
			}
			if (cfg_Weapon.Num >= cfg_Weapon.NumNeed)
			{
				attackData.OwnAmmo = true;
			}
			else
			{
				attackData.OwnAmmo = false;
			}
			#endregion
		}

		private static void EntityTrigger(int carp, Cfg_Weapon cfg_Weapon, Transform unitEntity, int UnitId)
		{
			var cfg_Weapon_Trigger = Game.C_CfgData.DataCfg_Weapon_Trigger[cfg_Weapon.Trigger];
			EntityTriggerData M_TriggerData = unitEntity.gameObject.AddComponent<EntityTriggerData>();
			M_TriggerData.TriggerType = cfg_Weapon_Trigger.Type;
			M_TriggerData.TriggerNumMax = cfg_Weapon_Trigger.TriggerNum;
			M_TriggerData.TriggerCont = cfg_Weapon_Trigger.Cont_Battle;
			M_TriggerData.AmmoNumRe = cfg_Weapon_Trigger.AmmoNumRe;

			// The faction count comes from setting entry 30; the Cont_Carp modes match
			// EntityTarget except that mode 4 has no branch here and leaves Carp_List empty.
			var default_Carp = Game.C_CfgData.DataCfg_Setting[30].Val;
			if (cfg_Weapon_Trigger.Cont_Carp == 1)
			{
				for (int i = 0; i < default_Carp; i++)
				{
					if (carp != i)
					{
						M_TriggerData.Carp_List.Add(i);
					}
				}
			}
			if (cfg_Weapon_Trigger.Cont_Carp == 0 || cfg_Weapon_Trigger.Cont_Carp == 2)
			{
				M_TriggerData.Carp_List.Add(carp);
			}
			if (cfg_Weapon_Trigger.Cont_Carp == 3)
			{
				for (int i = 0; i < default_Carp; i++)
				{
					M_TriggerData.Carp_List.Add(i);
				}
			}
			if (cfg_Weapon_Trigger.Cont_Carp == -1)//船上雷达，只搜索符合阵营的unit
			{
				M_TriggerData.Carp_List.Add(1);
			}

			if (cfg_Weapon_Trigger.Cont_Carp == 0)//发射载具
			{
				M_TriggerData.Id_Need.Add(UnitId);
			}
			if (cfg_Weapon_Trigger.Cont_Self == 1)
			{
				M_TriggerData.Id_Not.Add(UnitId);
			}
			for (int i = 0; i < cfg_Weapon_Trigger.Cont_Type.Length; i++)
			{
				M_TriggerData.Type_List.Add((Enum_UnitType)cfg_Weapon_Trigger.Cont_Type[i]);
			}
		}

		/// <summary>
		/// The first normal weapon becomes both base and current. Later ones replace the current,
		/// which is switched off and flagged AutoDestroy unless it is the base, so the base stays
		/// for RemoveNormalWeapon to restore.
		/// </summary>
		private static void SetNormalWeapon(EntityBaseData baseData, EntityAttackData attackData)
		{
			if (baseData.M_BaseWeapon == null)
			{
				baseData.M_NormalWeapon = attackData;
				baseData.M_BaseWeapon = attackData;
			}
			else
			{
				baseData.M_NormalWeapon.Work = false;
				if (baseData.M_NormalWeapon != baseData.M_BaseWeapon)
				{
                    baseData.M_NormalWeapon.AutoDestroy = true;
				}
				baseData.M_NormalWeapon = attackData;
            }
		}

		/// <summary>
		/// Needs M_BaseWeapon and M_NormalWeapon set: the current weapon is switched off and
		/// flagged for destruction, and the base becomes current and works again.
		/// </summary>
		public static void RemoveNormalWeapon(EntityBaseData baseData)
		{
			baseData.M_NormalWeapon.Work = false;
			baseData.M_NormalWeapon.AutoDestroy = true;
			baseData.M_NormalWeapon = baseData.M_BaseWeapon;
			baseData.M_NormalWeapon.Work = true;
		}
        #endregion

        /// <summary>
        /// Without an order point nothing changes; otherwise the unit idles but keeps M_Order_Piont
        /// so OrderGoOn can resume the same order.
        /// </summary>
        public static void OrderStop(EntityBaseData baseData)
        {
            if (baseData.M_Order_Piont == null)
            {
                return;
            }

            baseData.M_Order = Enum_Unit_State.Normal;
            baseData.M_State = Enum_Unit_State.Normal;
            baseData.M_AnimState = Enum_UnitAnim.Idle;
        }

        public static void OrderGoOn(EntityBaseData baseData)
        {
            if (baseData.M_Order_Piont == null)
            {
                return;
            }

            // The order type comes back from the stored point and the state is always Move; the
            // animation changes only for Attack or Move orders and stays as it was for any other
            // type.
            baseData.M_Order = baseData.M_Order_Piont._OderType;
            baseData.M_State = Enum_Unit_State.Move;
            if (baseData.M_Order_Piont._OderType == Enum_Unit_State.Attack)
            {
                baseData.M_AnimState = Enum_UnitAnim.Attack;
            }
            else if (baseData.M_Order_Piont._OderType == Enum_Unit_State.Move)
            {
                baseData.M_AnimState = Enum_UnitAnim.Move;
            }
        }

		#region 指令动作
        public static void OrderMove(EntityBaseData baseData, float x, float z)
        {
            baseData.M_Order_Piont = new Oder_Point(x, z, Enum_Unit_State.Move);
            baseData.M_Order = Enum_Unit_State.Move;
            baseData.M_State = Enum_Unit_State.Move;
            baseData.M_AnimState = Enum_UnitAnim.Move;
        }

        public static void OrderAttack(EntityBaseData baseData, float x, float z)
        {
            baseData.M_Order_Piont = new Oder_Point(x, z, Enum_Unit_State.Attack);
            baseData.M_Order = Enum_Unit_State.Attack;
            // An attack order still begins in Move state with the move animation; only M_Order
            // records the attack.
            baseData.M_State = Enum_Unit_State.Move;
            baseData.M_AnimState = Enum_UnitAnim.Move;
        }
		#endregion
    }


}
