using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
    /// <summary>
    /// Runs a fixed, fully transparent dialogue panel that steps through Cfg_Dialogue entries. A UI
    /// message keyed "UIBattle_NewPlayer" sets the starting id and shows that entry. The entry's
    /// NextType decides which of the three showImage objects is visible and whether the button
    /// panel appears. The Btn_Panel button and a NewPLayer "PlayerMove" message both advance along
    /// the entry's Jump id. When Jump is 0 the chain ends: the form updates and saves the play
    /// data, then closes.
    /// </summary>
    public class UIBattle_NewPlayer : BaseUIForm
    {
        public Image _Icon;
        public Text _Das;

        public Transform[] showImage;
        public Transform Btn_Panel;

        private int id_Now;
        private float minMove = 3f;
        private Vector2 starPos;
        

        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Fixed;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;//this窒継象砿扨五

            Game.C_Localization._AllBulitText(gameObject);

            RigisterButtonObjectEvent("Btn_Panel", p => {
                NextData();
            });

            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.UI, p=> {
                if(p.Key== "UIBattle_NewPlayer")
                {
                    id_Now =(int)p.Values;
                    showData();
                }
            });

            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.NewPLayer, p=> {
                if(p.Key== "PlayerMove")
                {
                    NextData();
                }
            });
        }

        void showData()
        {
            // showImage needs at least three elements, because every branch below touches indexes
            // 0 to 2.
            Cfg_Dialogue data = Game.C_CfgData.DataCfg_Dialogue[id_Now];


            _Icon.sprite = Resources.Load<GameObject>("03_ItemPrefab/Hero_" + data.Icon).GetComponent<SpriteRenderer>().sprite;
            Game.C_Localization.BulitText(_Das, data.Das);

            // Hiding Btn_Panel here leaves the "PlayerMove" message as the only way shown to
            // advance past this entry.
            if (data.NextType == 4) {
                Btn_Panel.gameObject.SetActive(false);
                showImage[0].gameObject.SetActive(true);
                showImage[1].gameObject.SetActive(false);
                showImage[2].gameObject.SetActive(false);

                // Types 4 and 2 each send PlayerMoveLock to the maze manager, with the value 3
                // here and 1 below.
                Game.C_MsgEvent.SendMessage(EnumEvenKey.MazeManager, new EvenK_V("PlayerMoveLock", 3));
            }
            else if (data.NextType == 2)
            {
                Btn_Panel.gameObject.SetActive(false);
                showImage[0].gameObject.SetActive(false);
                showImage[1].gameObject.SetActive(true);
                showImage[2].gameObject.SetActive(false);

                Game.C_MsgEvent.SendMessage(EnumEvenKey.MazeManager, new EvenK_V("PlayerMoveLock", 1));
            }
            else
            {
                Btn_Panel.gameObject.SetActive(true);
                showImage[0].gameObject.SetActive(false);
                showImage[1].gameObject.SetActive(false);
                showImage[2].gameObject.SetActive(true);
            }
        }

        void NextData()
        {
            // The current entry is read before id_Now is overwritten, so the next id comes from
            // the entry being left. For example, entry 5 with Jump 6 shows entry 6 next.
            Cfg_Dialogue data = Game.C_CfgData.DataCfg_Dialogue[id_Now];
            id_Now = data.Jump;

            if (id_Now != 0)
            {
                showData();
            }
            else
            {
                // The removal is saved before the form closes, so it persists in the play data.
                Game.C_PlayerData._Play._Data.m_NewPlayer.Remove(1);
                Game.C_PlayerData._Play._SavePlayData();
                Game.C_UI._CloseUIForms(UIConst.UIBattle_NewPlayer);
            }
        }
    }
}
