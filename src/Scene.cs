/*
 * Routes changes between four scenes with build indices 1 to 4, each handled by its own manager.
 * _LoadScene clears every message listener, resets the temporary data for scenes 2 to 4, lets the
 * matching manager load its resources and then loads the scene by build index in Single mode.
 * OnSceneLoaded, whose signature matches SceneManager.sceneLoaded, records SceneId, initialises
 * the UI canvas and calls the manager's SceneEnter.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RenroRex
{
    /// <summary>
    /// 场景管理
    /// </summary>
    public class Scene
    {
        // 开始场景
        private LogonSceneMgr Scene_01_Logon
        {
            get;
            set;
        }
        // 主城场景
        private MainCitySceneMgr Scene_02_City
        {
            get;
            set;
        }
        // 迷宫场景
        private MazeSceneMgr Scene_03_Maze
        {
            get;
            set;
        }
        // 战斗场景
        private BattleSceneMgr Scene_04_Battle
        {
            get;
            set;
        }
        // 场景id
        public int SceneId
        {
            get;
            private set;
        }

        /// <summary>
        /// Each manager is created once and reused on every visit to its scene.
        /// </summary>
        public Scene()
        {
            Scene_01_Logon = new LogonSceneMgr();
            Scene_02_City = new MainCitySceneMgr();
            Scene_03_Maze = new MazeSceneMgr();
            Scene_04_Battle = new BattleSceneMgr();
        }
        // 加载场景资源
        public void _LoadScene(int scenceId)
        {
            switch (scenceId)
            {
                case 1:
                    // Listeners are removed before loading, so handlers registered by the previous
                    // scene stop receiving messages.
                    Game.C_MsgEvent.RemoveAllMsgListener();
                    Scene_01_Logon.SceneLoadRes();
                    break;
                case 2:
                    Game.C_MsgEvent.RemoveAllMsgListener();
                    // Scenes 2 to 4 get a fresh TempData; case 1 keeps the existing one.
                    Game.C_TempData = new TempData();
                    Scene_02_City.SceneLoadRes();
                    break;
                case 3:
                    Game.C_MsgEvent.RemoveAllMsgListener();
                    Game.C_TempData = new TempData();
                    Scene_03_Maze.SceneLoadRes();
                    break;
                case 4:
                    Game.C_MsgEvent.RemoveAllMsgListener();
                    Game.C_TempData = new TempData();
                    Scene_04_Battle.SceneLoadRes();
                    break;
            }
            // Runs for any id, and ids outside 1 to 4 skip the cleanup and resource steps above.
            SceneManager.LoadScene(scenceId, LoadSceneMode.Single);
        }
        // 场景加载完成回调
        public void OnSceneLoaded(UnityEngine.SceneManagement.Scene scence, LoadSceneMode mod)
        {
            // Keyed on buildIndex, so any other index leaves SceneId at its previous value and
            // enters no manager.
            switch (scence.buildIndex)
            {
                case 1:
                    SceneId = 1;
                    Game.C_UI._IniCanvas();
                    Scene_01_Logon.SceneEnter();
                    break;
                case 2:
                    SceneId = 2;
                    Game.C_UI._IniCanvas();
                    Scene_02_City.SceneEnter();
                    break;
                case 3:
                    SceneId = 3;
                    Game.C_UI._IniCanvas();
                    Scene_03_Maze.SceneEnter();
                    break;
                case 4:
                    SceneId = 4;
                    Game.C_UI._IniCanvas();
                    Scene_04_Battle.SceneEnter();
                    break;
            }
        }
    }
}
