/*
 * Collects string constants for tags and for Resources prefab paths of UI forms. The battle forms
 * pass the path constants to C_UI._CloseUIForms to close themselves, so each constant's value
 * doubles as that form's identifier.
 */
namespace RenroRex
{
	/// <summary>
	/// Every member is a const string, and each path begins with 04_UIPrefab followed by a numbered
	/// subfolder per screen group.
	/// </summary>
	public class UIConst
	{
        /// <summary>
        /// UI Canvas Tag
        /// </summary>
        public const string SYS_TAG_CANVAS = "TagCanvas";
        /// <summary>
        /// UI Canvas Tag
        /// </summary>
        public const string SYS_TAG_CameraUI = "TagUICamera";
        /// <summary>
        /// UI Camera Tag
        /// </summary>
        public const string SYS_TAG_MainCamera = "MainCamera";

        public const string SYS_TAG_WorldBuff = "TagWorldBuff";

        /// <summary>
        /// 恅燴
        /// </summary>
        public const string UI_Logon = "04_UIPrefab/01_Logon/UILogon";
        /// <summary>
        /// 恅燴-扽离
        /// </summary>
        public const string UI_Setting = "04_UIPrefab/01_Logon/UILogon_Setting";

        /// <summary>
        /// 槽錶
        /// </summary>
        public const string UI_MainCity = "04_UIPrefab/02_MainCity/UIMainCity";

        /// <summary>
        /// Main-city pages share the 02_MainCity folder, and each name carries its page number.
        /// </summary>
        public const string UI_MainCity_1_Skill = "04_UIPrefab/02_MainCity/UIMainCity_1_Skill";
        public const string UI_MainCity_2_Hero = "04_UIPrefab/02_MainCity/UIMainCity_2_Hero";
        public const string UI_MainCity_3_World = "04_UIPrefab/02_MainCity/UIMainCity_3_World";
        public const string UI_MainCity_4_Artifact = "04_UIPrefab/02_MainCity/UIMainCity_4_Artifact";
        public const string UI_MainCity_5_Shop = "04_UIPrefab/02_MainCity/UIMainCity_5_Shop";
        public const string UIMainCity_ItemMail = "04_UIPrefab/02_MainCity/UIMainCity_ItemMail";
        public const string UI_MainCity_Level_Selet = "04_UIPrefab/02_MainCity/UIMainCity_Level_Selet";
        /// <summary>
        /// 槽錶
        /// </summary>
        public const string UI_Maze = "04_UIPrefab/03_Maze/UIMaze";
        /// <summary>
        /// Maze screens sit in the 03_Maze folder.
        /// </summary>
        public const string UI_Maze_End= "04_UIPrefab/03_Maze/UIMaze_End";

        /// <summary>
        /// Battle forms sit in 04_Battle; from here on, the battle forms shown close themselves by
        /// passing their own constant.
        /// </summary>
        public const string UI_Battle_UI = "04_UIPrefab/04_Battle/UIBattle_UI";
        public const string UI_Battle_Dialogue = "04_UIPrefab/04_Battle/UIBattle_Dialogue";
        public const string UIBattle_SeletHero = "04_UIPrefab/04_Battle/UIBattle_SeletHero";

        /// <summary>
        /// The dialogue panel closes itself with this value once its Jump chain reaches 0.
        /// </summary>
        public const string UIBattle_NewPlayer = "04_UIPrefab/04_Battle/UIBattle_NewPlayer";
        public const string UIBattle_SeletArtifact = "04_UIPrefab/04_Battle/UIBattle_SeletArtifact";
        public const string UIBattle_SeletFairy= "04_UIPrefab/04_Battle/UIBattle_SeletFairy";
        public const string UIBattle_GoBack = "04_UIPrefab/04_Battle/UIBattle_GoBack";
        /// <summary>
        /// The leaving-reward popup closes with this value after either grant path.
        /// </summary>
        public const string UIBattle_OutAward = "04_UIPrefab/04_Battle/UIBattle_OutAward";
        /// <summary>
        /// The hero description popup's close button passes this value.
        /// </summary>
        public const string UIBattle_HeroDes = "04_UIPrefab/04_Battle/UIBattle_HeroDes";
    }
}
