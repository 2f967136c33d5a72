/*
 * Runs the battle scene by turning messages from Game.C_MsgEvent into spawn requests on
 * UnitSpawnData.List_UnitSpawn, weapon ammo changes, camera moves and map tile layers. Tiles and
 * map props sit in an old layer near the origin and a new layer placed at the area offset.
 * MoveScene builds the new layer and walks every hero there. Once each hero reports
 * HeroMoveFinish, the old layer is despawned and the new one is shifted back by the same offset
 * into the old slot. Heroes and monsters are tracked only through their spawn and death messages,
 * and hit and move requests are counted down by their receipt messages.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Newtonsoft.Json;
using Unity.Entities;
using UnityEngine;
namespace RenroRex
{
	public class Battle_Manager : MonoBehaviour
	{
		/// <summary>
		/// Floor tiles of the area the heroes stand on. MoveNewLayer refills it from Layer_New
		/// after each scene move.
		/// </summary>
		private List<Transform>	Layer_Old	=new List<Transform>();
		/// <summary>
		/// Floor tiles built at the offset for the next area. They stay here only while the heroes
		/// are walking to them.
		/// </summary>
		private List<Transform>	Layer_New	=new List<Transform>();

		private List<EntityBaseData>	Layer_Old_Prop	=new List<EntityBaseData>();	//旧图层道具
		private List<EntityBaseData>	Layer_New_Prop	=new List<EntityBaseData>();	//新图层道具

		/// <summary>
		/// Keyed by Hero_ID_OrType. HeroHitSeed reads key 1 as the slot that always fires.
		/// </summary>
		private Dictionary<int,EntityBaseData>	Dic_PlayerEntity	=new Dictionary<int, EntityBaseData>();		//小将
		private List<EntityBaseData>			List_MonsterEntity	=new List<EntityBaseData>();					//怪
		public UnitSpawnData 					UnitSpawnData ;

		/// <summary>
		/// Outstanding hit receipts. HeroHitSeed sets it, and each HeroHitFinish lowers it until
		/// ChessEffectFinish is sent at zero.
		/// </summary>
		private int		m_HeroHit ;		//请求攻击次数
		/// <summary>
		/// Outstanding hero moves. HeroMoveNext sets it to the hero count, and the last
		/// HeroMoveFinish ends the scene move.
		/// </summary>
		private int		m_HeroMove ;	//小将移动次数
		public Transform 	MainCamera;

		private int				m_AreaId ;	//区域配置表ID
		private int				m_Off_Z ;	//Z轴偏移值
		private int				m_Off_X ;	//X轴偏移值
		/// <summary>
		/// True from MoveScene until every hero has finished moving. While it is set, hit effects
		/// only load ammo, and newly gained heroes spawn at the offset.
		/// </summary>
		private bool			m_SceneMove ;
		private Coroutine		m_IniMonster ;	//等待中的生成怪

		public Transform	ShadowPlane ;
		public Light		ShadowLight ;
		public Light		Light ;		//关闭人物阴影要影响的灯光
		private void Awake()
		{
			Game.C_MsgEvent.AddMsgListener(EnumEvenKey.WorldLevel,(p) =>
			{
				if(p.Key=="StartLevel")
				{
					NextLevel((LevelData)p.Values);
				}
				if(p.Key=="SceneMove")
				{
					MoveScene();
				}
			});

			// Dispatch is by string key, and every key is tested independently, so any key not
			// listed is ignored.
			Game.C_MsgEvent.AddMsgListener(EnumEvenKey.BattleManager,(p) =>
			{
				if(p.Key=="MainCameraLookAt")
				{
					MainCamera.GetComponent<CameraLookAt>().LookAtTransform	= (Transform)p.Values;
				}
				if(p.Key=="StoryMainCamera")
				{
					StoryMainCamera();
				}
				//角色命中特效
				if(p.Key=="ChessHitEffect")
				{
					HeroHitSeed((ChessEffect)p.Values);
				}
				//新图层生成的道具
				if(p.Key=="NewScensSpawn")
				{
					Layer_New_Prop.Add((EntityBaseData)p.Values);
				}
				//旧图层生成的道具
				if(p.Key=="OldScensSpawn")
				{
					Layer_Old_Prop.Add((EntityBaseData)p.Values);
				}
				//玩家实体生成
				if(p.Key=="PlayerEntitySpawn")
				{
					EntityBaseData data=(EntityBaseData)p.Values;
					// Dictionary.Add throws if a hero with the same Hero_ID_OrType is already
					// registered.
					Dic_PlayerEntity.Add(data.Hero_ID_OrType,data);
				}
				//玩家实体死亡
				if(p.Key=="PlayerEntityDead")
				{
					EntityBaseData data=(EntityBaseData)p.Values;
					Dic_PlayerEntity.Remove(data.Hero_ID_OrType);
				}
				//怪物Entity生成
				if(p.Key=="MonsterEntitySpawn")
				{
					List_MonsterEntity.Add((EntityBaseData)p.Values);
				}
				//怪物Entity死亡
				if(p.Key=="MonsterEntityDead")
				{
					List_MonsterEntity.Remove((EntityBaseData)p.Values);
					//加魔法
					Game.C_PlayerData._World._Data.C_Mana_Get(Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.P_KillManaAdd));
					// Only the last removal reports the level clear. NextLevel empties the list
					// directly and so never triggers it.
					if(List_MonsterEntity.Count==0)
					{
						Game.C_PlayerData._World._Data.m_Level.MonsterClear();
					}
				}
			});


			Game.C_MsgEvent.AddMsgListener(EnumEvenKey.HeroState,(p) =>
			{
				if(p.Key=="HeroHitFinish")
				{
					HeroHitReceipt();
				}
				if(p.Key=="HeroMoveFinish")
				{
					m_HeroMove--;
					if(m_HeroMove==0)
					{
						HeroMoveFinish();
						// Cleared after HeroMoveFinish, so HeroHitRetern still runs while
						// scene-move state is set.
						m_SceneMove=false;
					}
				}
			});
			Game.C_MsgEvent.AddMsgListener(EnumEvenKey.Hero,(p) =>
			{
				if(p.Key=="GetNewHero")
				{
					ShowNewHeroEnity((int)p.Values);
					MainCameraPos();
				}
			});

			Game.C_MsgEvent.AddMsgListener(EnumEvenKey.Skill,(p) =>
			{
				if(p.Key=="SkillUes")
				{
					HeroSkillTrigger((int)p.Values);
				}
			});
		}

		private void Start()
		{
			// The level is started before the tiles are built, because IniRandTile reads m_AreaId
			// from it. The first layer is built as the old layer, and that call also loads the
			// area offsets.
			Game.C_PlayerData._World._Data.m_Level.StartLevel();
			IniRandTile(false);	//开始随机地图
			IniHeroEnity();		//初始小将
			MainCameraPos();
			Shadow();
		}
		//下一关
		private void NextLevel(LevelData levelData)
		{
			foreach(var p in List_MonsterEntity)
			{
				// Monsters still alive are marked dead and cleared without a MonsterEntityDead
				// message, so no mana is granted for them.
				p.Dead_Clear	= true;
				p.M_State		= Enum_Unit_State.Dead;
			}
			List_MonsterEntity.Clear();
			// Stopping the pending spawn keeps a delayed monster from an earlier level from
			// appearing in this one.
			if(m_IniMonster!=null) StopCoroutine(m_IniMonster);
			//特殊关不生成怪
			if(levelData.m_Type!=Enum_Level_Type.Stroy)
			{
				m_IniMonster	= StartCoroutine(IniMonstEnity(levelData));
			}
		}

		#region 小将
		private void HeroHitSeed(ChessEffect data)
		{
			var _RandomHero	= new List<int>();	//随机到的英雄

			// Clamped to between 1 and the follower count. For example, Arg1 5 with 3 followers
			// gives 3, and Arg1 0 gives 1.
			m_HeroHit		= Mathf.Max(1,Mathf.Min(data.Arg1,Game.C_PlayerData._World._Data.m_Follow.Count));	//发动特效小将数量

			if(m_HeroHit>1)
			{
				var _Group	=new List<int>();
				foreach(var p in Dic_PlayerEntity)
				{
					if(p.Key!=1)
					{
						_Group.Add(p.Key);
					}
				}
				_RandomHero= Game.C_RandSeed.Array_RandSelet(_Group,false,(m_HeroHit-1));
			}
			// Slot 1 is always included and was excluded from the random pick above. The total
			// therefore stays at m_HeroHit, at least 1; if m_HeroHit is 1, only slot 1 fires.
			_RandomHero.Add(1);//必定有1号位
			for(var i=0;i<_RandomHero.Count;i++)
			{
				if(!m_SceneMove)	//防止2次聚焦
				{
					// During a scene move the weapon stays off. HeroHitRetern later switches on
					// every skill weapon whose ammo is above zero, so the loaded swords still fire
					// after the move.
					Dic_PlayerEntity[_RandomHero[i]].M_SkillWeapon[0].Work				= true;
				}
				Dic_PlayerEntity[_RandomHero[i]].M_SkillWeapon[0].GetComponent<EntityAmmoData>().M_Num	=data.Arg2;//剑增加
				Dic_PlayerEntity[_RandomHero[i]].Battle_Attack_Val.m_Attack_Bless						=data.Arg3;
				Dic_PlayerEntity[_RandomHero[i]].Battle_Attack_Val.m_Attack_Furious						=data.Arg4;
				Debug.Log("实体"+_RandomHero[i]+" 剑="+data.Arg2+" 祝福="+data.Arg3+" 狂暴="+data.Arg4);
				//设置了剑打击得到其他类型增加
				if(Dic_PlayerEntity[_RandomHero[i]].M_TriggerWeapon.Count>0)
				{
					foreach(var p in Dic_PlayerEntity[_RandomHero[i]].M_TriggerWeapon)
					{
						var _Comp	=p.GetComponent<EntityAmmoData>();
						// Trigger weapons with M_SelfTrigger 2 gain one charge for every sword hit
						// on this hero.
						if(_Comp.M_SelfTrigger==2)
						{
							_Comp.M_Num++;
						}
					}
				}
			}
		}
		//技能触发
		private void HeroSkillTrigger(int skillId)
		{
			foreach(var p in Dic_PlayerEntity)
			{
				if(p.Value.M_TriggerWeapon.Count!=0)
				{
					foreach(var trigger in p.Value.M_TriggerWeapon)
					{
						var data=trigger.GetComponent<EntityAmmoData>();
						//随机技能触发 技能绑定技能
						if(data.M_SelfTrigger==3 || skillId==data.M_SelfTrigger)
						{
							data.M_Num++;
						}
					}
				}
			}
		}
		//角色命中回执
		private void HeroHitReceipt()
		{
			m_HeroHit--;
			if(m_HeroHit==0)
			{
				Game.C_MsgEvent.SendMessage(EnumEvenKey.ChessEffect, new EvenK_V("ChessEffectFinish", 1));
			}
		}
		//小将场景移动
		private void MoveScene()
		{
			m_SceneMove	=true;
			IniRandTile();	//开始随机地图
			HeroMoveNext();
		}
		//小将移动结束
		private void HeroMoveFinish()
		{
			DeletLayerOld();
			MoveNewLayer();
			// MoveNewLayer has just shifted by the old offsets. Only afterwards are they replaced
			// by the current area's values, which the next new layer will use.
			m_Off_X		=Game.C_CfgData.DataCfg_Area[m_AreaId].Off_X ;
			m_Off_Z		=Game.C_CfgData.DataCfg_Area[m_AreaId].Off_Z ;
			Game.C_PlayerData._World._Data.m_Level.SceneMoveFinish();
			HeroHitRetern();
		}
		//场景移动回正
		private void HeroHitRetern()
		{
			// Story levels leave all weapons as HeroMoveNext set them, switched off.
			if(	Game.C_PlayerData._World._Data.m_Level.m_Type==Enum_Level_Type.Stroy)
			{
				return;
			}
			// Base normal-attack cycle of 10 divided by one plus the cooldown bonus. For example,
			// a bonus of 0.25 gives 8.
			var	hitRetern	=10f/((float)(1+Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.B_NormalCoolDwone)));
			foreach(var p in Dic_PlayerEntity)
			{
				if(p.Value.M_SkillWeapon[0].GetComponent<EntityAmmoData>().M_Num>0)
				{
					p.Value.M_SkillWeapon[0].GetComponent<EntityCoolDownData>().M_CoolDownVal	=0 ;//技能武器小于0不进行CD
					p.Value.M_SkillWeapon[0].OwnEnergy											=false	;	//能量攻击破坏
					p.Value.M_SkillWeapon[0].Work												=true	;	//技能武器打开

				} 
				// Each hero's first normal attack is staggered by a random cooldown between 0 and
				// hitRetern/1.2, which is about 6.67 in the example above.
				p.Value.M_NormalWeapon.GetComponent<EntityCoolDownData>().M_CoolDownVal		=Random.Range(0,(hitRetern)/1.2f);

				p.Value.M_NormalWeapon.GetComponent<EntityAttackData>().OwnEnergy			=false	;	//能量攻击破坏

				p.Value.M_State												=Enum_Unit_State.Normal;
				p.Value.M_AnimState											=Enum_UnitAnim.Idle;
			}
		}
		//小将新位置
		private void HeroMoveNext()
		{
			// Set before ordering any move, so that the count of HeroMoveFinish receipts matches
			// the number of heroes ordered.
			m_HeroMove	=Dic_PlayerEntity.Count;
			foreach(var p in Dic_PlayerEntity)
			{
				var	IndexId	=Game.C_PlayerData._World._Data.m_Follow[p.Value.Hero_ID_OrType].M_IndexId;
				var	_Pos	=HeroPos(IndexId);
				// The target is the hero's formation seat shifted by the current offset, which
				// places it in the new layer.
				Function_Battle.OrderMove(p.Value,_Pos.x+m_Off_X,_Pos.z+m_Off_Z);
				p.Value.M_SkillWeapon[0].Work=false;
				p.Value.M_NormalWeapon.Work=false;
			}
		}
		//删除旧的图层
		private void DeletLayerOld()
		{
			foreach(var p in Layer_Old)
			{
				// Tiles are returned to the object pool rather than destroyed.
				Game.C_ObjectPool.DeSpawn(p,true);
			}
			Layer_Old.Clear();
			foreach(var p in Layer_Old_Prop)
			{
				if(p!=null)
				{
					p.M_State	=Enum_Unit_State.Dead;
					p.Dead_Clear	=true;
				}
			}
			Layer_Old_Prop.Clear();
		}
		//新图层移动到旧层
		private void MoveNewLayer()
		{
			foreach(var p in Layer_New)
			{
				// Layer_New, the new-layer props, the heroes and the camera are all shifted by the
				// same vector. This keeps their relative placement and moves the play area back
				// near the origin.
				p.position-=new Vector3(m_Off_X,0,m_Off_Z);
				Layer_Old.Add(p);
			}
			Layer_New.Clear();

			//道具
			foreach(var p in Layer_New_Prop)
			{
				if(p!=null)
				{
					p.transform.position-=new Vector3(m_Off_X,0,m_Off_Z);
					Layer_Old_Prop.Add(p);	//放到旧层
				}
			}
			Layer_New_Prop.Clear();

			//小将
			foreach(var p in Dic_PlayerEntity)
			{
				p.Value.transform.position-=new Vector3(m_Off_X,0,m_Off_Z);
			}
			//镜头移动
			MainCamera.transform.position-=new Vector3(m_Off_X,0,m_Off_Z);
		}
		//初始小将Entity
		private void IniHeroEnity()
		{
			foreach(var p in Game.C_PlayerData._World._Data.m_Follow)
			{
				var	_Spawn						= new UnitIniData() ;
					_Spawn.UnitId_Cfg			= p.Value.GetHeroEnity();
					// Carp is 1 for heroes here, 2 for monsters in IniMonstEnity and 0 for map
					// units in ShowMapArea.
					_Spawn.Carp					= 1 ;
					_Spawn.Hero_Class			= p.Value.M_CfgId;
					_Spawn.UnitType				= (Enum_UnitType)Game.C_CfgData.DataCfg_Entity[_Spawn.UnitId_Cfg].Type;
					_Spawn.pos					= HeroPos(p.Value.M_IndexId);
				this.UnitSpawnData.List_UnitSpawn.Add(_Spawn);
			}
		}
		//获得新英雄
		private void ShowNewHeroEnity(int cfgId)
		{
			var newHeroData	=Game.C_PlayerData._World._Data.m_Follow[cfgId];

			var	_Spawn							= new UnitIniData() ;
				_Spawn.UnitId_Cfg				= newHeroData.GetHeroEnity();
				_Spawn.Carp						= 1 ;
				_Spawn.Hero_Class				= cfgId;
				_Spawn.UnitType					= Enum_UnitType.Unit;
				_Spawn.pos						= HeroPos(newHeroData.M_IndexId);
				// A hero gained during a scene move is placed in the new layer's frame, where the
				// other heroes are headed.
				if(m_SceneMove)
				{
					_Spawn.pos+=new Vector3(m_Off_X,0,m_Off_Z);
				}
			this.UnitSpawnData.List_UnitSpawn.Add(_Spawn);
		}
		//故事关镜头拉近拉远
		private void StoryMainCamera()
		{
			if(Game.C_PlayerData._World._Data.m_Level.m_Type==Enum_Level_Type.Stroy)
			{
				MainCamera.GetComponent<Camera>().DOFieldOfView(65,0.5f);
			}
			else
			{
				MainCamera.GetComponent<Camera>().DOFieldOfView(60,0.5f);
			}
		}
		#endregion

		#region 怪
		//初始怪
		private IEnumerator IniMonstEnity(LevelData levelData)
		{
			// Levels with m_Monster at zero spawn immediately. Otherwise the monster arrives after
			// 0.3 seconds.
			if(levelData.m_Monster>0)
			{
				yield return new WaitForSeconds(0.3f);
			}
			var UnitId_Cfg		= 0 ;//配置表id
			double Hp_Max		= 0 ;		//血量
			var _CfgLevel		= Game.C_PlayerData._World._Data.m_Level.GetCfgLevel();
			//指定怪
			if(levelData.m_Type==Enum_Level_Type.Boss)
			{
				// Multiples of 5 take a fixed boss. Up to level 50 it is always BossEntity[0].
				// After that the index is (m_Id-1)%50/5, for example 60 gives 59%50/5 = 1, and 100
				// gives 9.
				if(levelData.m_Id%5==0)	//第5的倍数关
				{
					if(levelData.m_Id<=50)
					{
						UnitId_Cfg=_CfgLevel.BossEntity[0];
					}
					else
					{
						UnitId_Cfg=_CfgLevel.BossEntity[(levelData.m_Id-1)%50/5];
					}
				}
				else if(levelData.m_Id<=5)	//头5关
				{
					UnitId_Cfg=_CfgLevel.BossEntity[0];
				}
				else
				{
					UnitId_Cfg	= monsterId(levelData,_CfgLevel);
				}
			}
			else
			{
				//小怪箱子概率
				if(Random.Range(0f,1f)<Game.C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.R_MonsterBox))
				{
					UnitId_Cfg=Game.C_CfgData.DataCfg_Setting[16].Val	;//小怪箱子
				}
				else
				{
					UnitId_Cfg	= monsterId(levelData,_CfgLevel);
				}
			}
			var Class	=Game.C_CfgData.DataCfg_Entity[UnitId_Cfg].Class	;
			//非整 血量
			if(levelData.m_Type== Enum_Level_Type.Boss && levelData.m_Id%5!=0)
			{
				// Boss levels that are not multiples of 5 use class 2 for HP, whatever class the
				// entity's config gives.
				Class=2;
			}
			Hp_Max	=Function_World.MonsterHp(levelData.m_Id,Class,levelData.m_Monster,true);

			var	_Spawn					= new UnitIniData() ;
				_Spawn.UnitId_Cfg		= UnitId_Cfg ;
				_Spawn.Carp				= 2 ;
				_Spawn.Hero_Class		= Class ;
				_Spawn.UnitType			= Enum_UnitType.Unit ;
				// Only one monster is queued per level. It stands at (0,0,10), which is the centre
				// of the formation circle HeroPos builds, and faces the heroes.
				_Spawn.pos				= new Vector3(0,0,10) ;
				_Spawn.rot				= new Vector3(0,180,0) ;
				_Spawn.HpMax			= Hp_Max ;
				_Spawn.Scale			= new Vector3(3,3,3);
				this.UnitSpawnData.List_UnitSpawn.Add(_Spawn);
		}
		//随机怪
		private int monsterId(LevelData levelData,Cfg_Level cfg_Level)
		{
			// Pool size grows by one for every 5 levels within each block of 50, with a minimum of
			// 2. For example, level 23 gives 22/5 = 4 candidates, and level 7 gives 6/5 = 1, which
			// is raised to 2.
			var	_PoolSize	= (levelData.m_Id-1)%50/5	;
			var _RandomMonster	=new List<int>();
			for(var i=0;i<(_PoolSize > 1 ? _PoolSize : 2);i++)
			{
				_RandomMonster.Add(cfg_Level.MonterEntity[i]);
			}
			// Picks one monster id from the first entries of MonterEntity.
			return Game.C_RandSeed.Array_RandSelet(_RandomMonster,false,1)[0];
		}
		#endregion
		#region 摄像机
		//摄像机位置
		private void MainCameraPos()
		{
			Vector3		_DeltaPos	;
			int			_FollowCount		;

			_FollowCount	=Game.C_PlayerData._World._Data.m_Follow.Count;
			_DeltaPos=new Vector3(0,0,6);	//由于角度问题摄像机位置始终要拉近6个单位
			// These thresholds match the ones HeroPos uses. The ring chosen from the follower
			// count selects one of five camera offsets, and each step is higher and farther back.
			var _Group		=new List<int>{
				1,
				7,
				14,
				22,
				31
			};
			var _Pos	=new List<Vector3>{
				new Vector3(0,8,-4),
				new Vector3(0,9,-6),
				new Vector3(0,10,-7),
				new Vector3(0,11,-10),
				new Vector3(0,12,-12),
			};
		 	var _Ring	=Game.C_RandSeed.Array_Index(_FollowCount,_Group);
			MainCamera.localPosition	=_Pos[_Ring];
			// The look-at point is the chosen offset with 6 taken from z. For example, (0,8,-4)
			// gives (0,8,-10).
			MainCamera.GetComponent<CameraLookAt>().IniLookAtPos		=_Pos[_Ring]-_DeltaPos;


		}
		#endregion
		private void Shadow()
		{
			// Exactly one of Light and ShadowLight is active. The shadow plane is shown only
			// together with ShadowLight.
			if(Game.C_SetData.HeroShadow)
			{
				ShadowPlane.gameObject.SetActive(true);
				Light.gameObject.SetActive(false);
				ShadowLight.gameObject.SetActive(true);
			}
			else
			{
				ShadowPlane.gameObject.SetActive(false);
				Light.gameObject.SetActive(true);
				ShadowLight.gameObject.SetActive(false);
			}
		}
		#region 地图
		//英雄位置
		private Vector3 HeroPos(int IndexId)
		{
			var pos = Vector3.zero;
			//每排个数
			var _Group	=new List<int>{
				7,
				5,
				4,
				3,
				2,
			};
			//控制排数
			var _Index	=new List<int>{
				1,
				7,
				14,
				22,
				31,
			};
			//大小
			var _RowScale = new List<float>{
				1,
				0.95f,
				0.9f,
				.85f,
				.8f,
			};
			//角度
			var _RotY = new List<float>{
				180,210,240,270,300,
			};
			//随机阵型
			var _Ring	=Game.C_RandSeed.Array_Index(IndexId,_Index);
			//行数 列数
			var	row	=1 ;
			var	col	=1 ;
			if(_Ring>0)
			{
				// For ring _Ring the row is the seat number inside that ring, counted from the
				// previous threshold. Col is the width between the two thresholds. For example,
				// IndexId 9 in ring 1 gives row=9-1=8 and col=7-1=6.
				row=IndexId-_Index[_Ring-1];	//行数
				col=_Index[_Ring]-_Index[_Ring-1];	//列数
			}
			else
			{
				row=IndexId;
				col=_Index[_Ring];
			}
			//每排个数
			var	_Rot=_Group[_Ring];
			//角度计算
			float angle = 0f;
			if (col % 2 == 0)
			{
				// Integer division runs before the 0.5 is added. Tracing the example above: row 8
				// and col 6 give index 3.5, and x0 = 210/5 = 42. Even rows go to the negative
				// side, so the angle is -147 degrees.
				float index = (row - 1) / 2 + 0.5f;
				float x0 = col - 1 == 0 ? _RotY[_Ring] : _RotY[_Ring] / (col - 1); 

				if (row % 2 == 0)
				{
					angle = -x0 * index;
				}
				else
				{
					angle = x0 * index;
				}
			}
			else
			{
				// Odd widths keep the middle seat at angle 0. For example, ring 0 has col 1, so
				// IndexId 1 gives index 0 and angle 0.
				float index = row / 2;
				float x0 =col - 1 == 0 ? _RotY[_Ring] : _RotY[_Ring] / (col - 1) ; 

				if (row % 2 == 0)
				{
					angle = -x0 * index ;
				}
				else
				{
					angle = x0 * index ;
				}
			}
			//法阵偏移
			var offset=10 ;
			//x轴偏移
			var x1 = 0;
			//z轴偏移
			var z1 = _Rot - offset;

			//坐标
			pos.x			=(x1*Mathf.Cos((angle/180f)*Mathf.PI)+z1*Mathf.Sin((angle/180f)*Mathf.PI))*_RowScale[_Ring];
			// Since x1 is 0, this reduces to x = z1*sin(angle)*scale and z = z1*cos(angle)+10.
			// That is a circle of radius 3, 5, 6, 7 or 8 around (0,10), narrowed in x by the ring
			// scale. For example, IndexId 1 lands at (0,0,7).
			pos.z			=	z1*Mathf.Cos((angle/180f)*Mathf.PI)-x1*Mathf.Sin((angle/180f)*Mathf.PI)+offset;
			return pos;
		}
		//设置地图
		private void ShowMapArea(Cfg_Area cfg_Area,bool NewLayer)
		{
			// The area's layout is a JSON list of AreaUnit entries. Each entry becomes one spawn
			// request, shifted by the current offset.
			var _Data 	=JsonConvert.DeserializeObject<List<AreaUnit>>(GetData(cfg_Area.AreaName));	//获得配置文件
			for(var i=0;i<_Data.Count;i++)
			{
				var	spawn				= new UnitIniData() ;
				var	cfg					= Game.C_CfgData.DataCfg_Entity[_Data[i].M_id];
					spawn.UnitId_Cfg	= _Data[i].M_id;	//保存ID
					spawn.Carp			= 0 ;
					spawn.UnitType		= (Enum_UnitType)cfg.Type;
					spawn.pos			= _Data[i].M_Pos+new Vector3(m_Off_X,0,m_Off_Z);
					spawn.rot			= _Data[i].M_Rot ;
					// Battle_Layer 2 marks units for the new layer and 1 for the old layer.
					spawn.Battle_Layer	= NewLayer	?	2	:	1 ;
				UnitSpawnData.List_UnitSpawn.Add(spawn);
			}
		}
		private string GetData(string name)
		{
			// Resources.Load returns null when no text asset exists at this path, and ToString
			// then throws.
			return Resources.Load<TextAsset>("01_Config/MapTable/"+name).ToString();
		}
		//随机地图
		private void IniRandTile(bool NewLayer=true)
		{
			m_AreaId	=Game.C_PlayerData._World._Data.m_Level.m_AreaId;
			var	_Map	=Game.C_CfgData.DataCfg_Area[m_AreaId];

			//地图设置
			ShowMapArea(_Map,NewLayer);

			// Columns are centred on m_Off_X. For example, AreaMap_X 11 gives i from m_Off_X-4 to
			// m_Off_X+4, which is 9 columns. Rows run AreaMap_Z deep, starting 5 behind m_Off_Z.
			for(var i=m_Off_X+1-(_Map.AreaMap_X-1)/2;i<m_Off_X+(_Map.AreaMap_X-1)/2;i++)
			{
				for(var j=m_Off_Z-5;j<_Map.AreaMap_Z+m_Off_Z-5;j++)
				{
					string	_Name;
					// Cells alternate between light and shadow tile sets in a checkerboard
					// pattern.
					if(Mathf.Abs( i- j) % 2==0)
					{
						_Name=Game.C_RandSeed.Array_RandSelet(_Map.Tile_Light,false,1)[0];
					}
					else
					{
						_Name=Game.C_RandSeed.Array_RandSelet(_Map.Tile_Shadow,false,1)[0];
					}

					// Every tile is parented under m_BattleTra[1], whichever layer it belongs to.
					Transform tile	= Game.C_ObjectPool.SpawnObjByName(_Name,UnitSpawnData.m_BattleTra[1],new Vector3(i,0,j));
					tile.localScale=new Vector3(1,1,1);
					if(NewLayer)
					{
						Layer_New.Add(tile);
					}
					else
					{
						Layer_Old.Add(tile);
					}
				}
			}
			// Only the first build loads the offsets here. For new layers they are loaded in
			// HeroMoveFinish, after MoveNewLayer has shifted by the previous values.
			if(!NewLayer)
			{
				m_Off_X			=Game.C_CfgData.DataCfg_Area[m_AreaId].Off_X ;
				m_Off_Z			=Game.C_CfgData.DataCfg_Area[m_AreaId].Off_Z ;
			}
		}
		#endregion
	}
}
