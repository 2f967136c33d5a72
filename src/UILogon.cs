/*
 * Logon screen shown as a fixed form. Its Start button loads the main city scene, Setting opens
 * the settings form, and Record resets the settings and deletes the player and world saves. Each
 * time the form is enabled it picks the logo sprite by language and shows the test object only
 * when GameMod is 0.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace RenroRex
{
    public class UILogon : BaseUIForm
    {

        private void Awake()
        {
            //设置守护的窗口的类型
            CurrentUIType.UIForms_Type = UIFormType.Fixed;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;

            //添加按钮监听事件
            RigisterButtonObjectEvent("Btn_Start", p =>
            {
                Game.C_Scene._LoadScene(EnumSceneType.UIMainCity);
            });
            RigisterButtonObjectEvent("Btn_Setting", p =>
            {
                Game.C_UI._ShowUIForms("04_UIPrefab/01_Logon/UILogon_Setting");
            });
            RigisterButtonObjectEvent("Btn_Record", p =>
            {
                Game.C_SetData.IniSetData();
                Game.C_PlayerData._Play._DeletePlayData();
                Game.C_PlayerData._World._DeleteWorldData();
            });
        }

        private void OnEnable()
        {
            // The Language value cast to int indexes logo, so the array needs one sprite per
            // language value.
            logoShow.sprite = logo[(int)Game.C_SetData.Language];

            if(Game.GameMod == 0)
			{
                test.gameObject.SetActive(true);
			}
            else
			{
                test.gameObject.SetActive(false); 
            }
        }
        public Sprite[] logo;
        public Image logoShow;

        public Transform test;
    }
}
