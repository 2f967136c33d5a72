/*
 * Four scene managers, each with a SceneLoadRes and a SceneEnter step; nothing here calls them, so
 * whoever switches scenes decides the order. Battle, logon and maze only open their UI form by
 * resource path on entry, and logon also starts the main music. The main city loads the player and
 * world saves in SceneLoadRes. On entry it builds its scene objects in code, initializes battle
 * attributes and level time, opens the main panel and its six sub-panels, and starts the music.
 */
using UnityEngine;
using DG.Tweening;
using Unity.Entities;
namespace RenroRex
{
    public class BattleSceneMgr 
    {
        public void SceneLoadRes()
        {
        }
        public void SceneEnter()
        {
            Game.C_UI._ShowUIForms("04_UIPrefab/04_Battle/UIBattle_UI");
        }
    }
    public class LogonSceneMgr 
    {
        public void SceneLoadRes()
        {
        }
        public void SceneEnter()
        {
            Game.C_Audio.PlayMusic("Bgm_Main_1");
            Game.C_UI._ShowUIForms("04_UIPrefab/01_Logon/UILogon");
        }
    }
    public class MainCitySceneMgr 
    {
        public void SceneLoadRes()
        {
            // Both saves are read or created here; _IniWorldData builds and saves a fresh world
            // when no save file exists, which is how a deleted record comes back on the next
            // visit.
            Game.C_PlayerData._Play._IniPlayData();
            Game.C_PlayerData._World._IniWorldData();
            Debug.Log("场景预加载");
        }
        public void SceneEnter()
        {
            Debug.Log("场景进入");
            CreateSceneObjects();
            Game.C_TempData.Battle.Ini_Battle_Att();
            Game.C_Time.IniLevelTime();
            Game.C_UI._ShowUIForms("04_UIPrefab/02_MainCity/UIMainCity");
            Game.C_UI._ShowUIForms("04_UIPrefab/02_MainCity/UIMainCity_1_Skill");
            Game.C_UI._ShowUIForms("04_UIPrefab/02_MainCity/UIMainCity_2_Hero");
            Game.C_UI._ShowUIForms("04_UIPrefab/02_MainCity/UIMainCity_3_World");
            Game.C_UI._ShowUIForms("04_UIPrefab/02_MainCity/UIMainCity_4_Artifact");
            Game.C_UI._ShowUIForms("04_UIPrefab/02_MainCity/UIMainCity_5_Shop");
            Game.C_UI._ShowUIForms("04_UIPrefab/02_MainCity/UIMainCity_ItemMail");
            Game.C_Audio.PlayMusic("Bgm_Main_1");
        }
        /// <summary>
        /// The main city's scene objects: the world buff, spawn and trigger managers, the camera
        /// and lights, the battle, world event and maze managers, and the board on the canvas.
        /// </summary>
        private void CreateSceneObjects()
        {
            // Each manager object is bare: an empty GameObject plus its data component, and
            // GameObjectEntity so the Entities package exposes those components as an entity.
            GameObject worldBuff = new GameObject("WorldBuff");
            worldBuff.tag = UIConst.SYS_TAG_WorldBuff;
            worldBuff.AddComponent<BuffAttData>();
            worldBuff.AddComponent<GameObjectEntity>();

            UnitSpawnData unitSpawn = new GameObject("UnitSpawn").AddComponent<UnitSpawnData>();
            // Two empty transforms become the battle layers, so the array has exactly two entries,
            // indices 0 and 1.
            unitSpawn.m_BattleTra = new Transform[] { new GameObject("Battle_Layer_0").transform, new GameObject("Battle_Layer_1").transform };
            unitSpawn.gameObject.AddComponent<GameObjectEntity>();

            GameObject evenTrigger = new GameObject("EvenTrigger");
            evenTrigger.AddComponent<EvenTriggerData>();
            evenTrigger.AddComponent<GameObjectEntity>();

            GameObject camera = new GameObject("MainCamera");
            camera.tag = UIConst.SYS_TAG_MainCamera;
            camera.AddComponent<Camera>();
            camera.AddComponent<CameraLookAt>();

            Battle_Manager battle = new GameObject("Battle_Manager").AddComponent<Battle_Manager>();
            // The battle manager gets its spawn data, camera, shadow plane and lights as direct
            // references to the objects just created, not by looking them up.
            battle.UnitSpawnData = unitSpawn;
            battle.MainCamera = camera.transform;
            battle.ShadowPlane = new GameObject("ShadowPlane").transform;
            battle.ShadowLight = new GameObject("ShadowLight").AddComponent<Light>();
            battle.Light = new GameObject("Light").AddComponent<Light>();

            new GameObject("WorldEven_Manager").AddComponent<WorldEven_Manager>();

            // A GameObject tagged as the canvas must already exist; otherwise
            // FindGameObjectWithTag returns null and reading .transform throws.
            Transform canvas = GameObject.FindGameObjectWithTag(UIConst.SYS_TAG_CANVAS).transform;
            RectTransform board = new GameObject("MazeBoard").AddComponent<RectTransform>();
            // Passing false keeps the new RectTransform's local values instead of preserving its
            // world position under the canvas.
            board.SetParent(canvas, false);
            RectTransform control = new GameObject("MazeControl").AddComponent<RectTransform>();
            control.SetParent(canvas, false);
            control.gameObject.AddComponent<UI_Maze_Control>();
            Maze_Manager maze = new GameObject("Maze_Manager").AddComponent<Maze_Manager>();
            maze.MazeTra = board;
        }
    }
    public class MazeSceneMgr 
    {
        public void SceneLoadRes()
        {
        }
        public void SceneEnter()
        {
            Game.C_UI._ShowUIForms ("04_UIPrefab/03_Maze/UIMaze");
        }
    }
}
