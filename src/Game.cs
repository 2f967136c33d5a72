/*
 * Bootstraps the game's shared services into static fields so any script can reach them through
 * Game. Start builds them in a fixed order: data holders first, then the managers. GameTime and
 * Audio are taken as singleton components, which the RequireComponent attributes place on this
 * object. It then fills the object pools, subscribes to scene loads and requests scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace RenroRex
{
[RequireComponent(typeof(Audio))]
[RequireComponent(typeof(GameTime))]
public class Game :Singleton<Game>
{
    public static StaticData C_CfgData;
    public static TempData C_TempData;
    public static SetData C_SetData;
    public static PlayerData C_PlayerData;
    public static Scene C_Scene;
    public static MsgEvent C_MsgEvent;
    public static MainObjectPool C_ObjectPool = null;     
    public static GameTime C_Time = null;             
    public static UIManager C_UI = null;                    
    public static Entity C_Entity = null;                 
    public static Effect C_Effect = null;          
    public static Audio C_Audio = null;                   
    public static Localization C_Localization = null;    
    public static RandSeedComponent C_RandSeed = null;    
    public static GameAds C_GameAds = null;                 
    public static int GameMod = 2;    



    void Start()
    {
        C_CfgData = new StaticData();
        C_SetData = new SetData();
        C_PlayerData = new PlayerData();
        C_TempData = new TempData();
        C_Scene = new Scene();
        C_MsgEvent = new MsgEvent();
        C_ObjectPool = new MainObjectPool();
        C_Time = Singleton<GameTime>.Instance; 
        C_UI = new UIManager();         
        C_Audio = Singleton<Audio>.Instance;
        C_Localization = new Localization();
        C_RandSeed = new RandSeedComponent();
        C_GameAds = Singleton<GameAds>.Instance;

        //游戏初始化 先生成pool
        C_ObjectPool.IniAllPool();
        // Subscribed before the load request so OnSceneLoaded also runs for the first scene.
        SceneManager.sceneLoaded += C_Scene.OnSceneLoaded;
        C_Scene._LoadScene(1);
       
    }
   
}
}
