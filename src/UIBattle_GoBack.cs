/*
 * Pop-up that offers a return from the battle to the main city, showing on open how many runes the
 * return grants. When the UI message "UIBattle_GoBack" arrives, the Pass button is shown only if
 * the world data has m_Grail set. Pass unpauses the battle and closes the pop-up. Start runs
 * GOBack.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
    public class UIBattle_GoBack : BaseUIForm
    {
        public Text RunesNum;

        public Transform Pass;

        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.PopUp;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.HalfLucecy;
            Game.C_Localization._AllBulitText(gameObject);

            RigisterButtonObjectEvent("Btn_Pass", p => { Game.C_TempData.Battle.Pause = false; Game.C_UI._CloseUIForms("04_UIPrefab/04_Battle/UIBattle_GoBack"); });
            RigisterButtonObjectEvent("Btn_Start", p => { GOBack(); });
            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.UI,p =>
            {
                if (p.Key=="UIBattle_GoBack")
                {
                    if (Game.C_PlayerData._World._Data.m_Grail)
                    {
                        Pass.gameObject.SetActive(true);
                    }
                    else
                    {
                        Pass.gameObject.SetActive(false);
                    }
                }
            });
        }

        void OnEnable()
        {
            RunesNum.text = Function_World.ShowDoubleVal(Function_World.GoBackRunes(), true);
        }

        /// <summary>
        /// The battle is paused before the world is torn down.
        /// </summary>
        public void GOBack()
        {
            Game.C_TempData.Battle.Pause = true;
            // The world id is read here to count the return, so this line must run before
            // _DeleteWorldData clears the world data.
            Game.C_PlayerData._Play._Data.m_Return[Game.C_PlayerData._World._Data.m_WorldId]++;
            Game.C_PlayerData._Play._Data.C_Runes_Get(Function_World.GoBackRunes());
            Game.C_PlayerData._World._DeleteWorldData();
            Game.C_Scene._LoadScene(EnumSceneType.UIMainCity);
        }
    }
}
