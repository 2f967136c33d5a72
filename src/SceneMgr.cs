using UnityEngine;
using DG.Tweening;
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
            // Player data is loaded before world data here, and both before SceneEnter.
            Game.C_PlayerData._Play._IniPlayData();
            Game.C_PlayerData._World._IniWorldData();
            Debug.Log("场景预加载");
        }
        public void SceneEnter()
        {
            Debug.Log("场景进入");
            // Battle attributes are set up before any main city screen opens, so the screens can
            // read them.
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
