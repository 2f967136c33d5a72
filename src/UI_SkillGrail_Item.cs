/*
 * Shows the grail skill slot in one of two states, chosen by the player's m_Grail flag. When
 * owned, it shows the configured skill's name and description with an enabled button. When not
 * owned, it shows locked texts with GrailLevel() as argument and a disabled button. A GetGrail
 * item message redraws it, and a click opens the go-back form only while the grail is owned.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex {
    /// <summary>
    /// 圣杯物品
    /// </summary>
    public class UI_SkillGrail_Item : BaseUIItem
    {
        public Image Skill_Icon;
        public Button Btn_Skill;
        public Text Name;
        public Text Des;
        public Text ShowText;
        int cfgId;
        void Awake() {
            Game.C_Localization._AllBulitText(this.gameObject);

            RigisterButton("Btn_Icon", Click_Skill);
            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.ItemUpData, (p) => {
                if (p.Key == "GetGrail") {
                    ShowSkill();
                }
            });
        }
        /// <summary>
        /// id is kept as the skill config id and also selects the Skill_ icon.
        /// </summary>
        public override void Show_Item(int id, int data = 0) {
            cfgId = id;

            this.Skill_Icon.sprite = Resources.Load<GameObject>("03_ItemPrefab/Skill_"+ cfgId).GetComponent<SpriteRenderer>().sprite;

            ShowSkill();
        }

        void Click_Skill() {
            if(Game.C_PlayerData._World._Data.m_Grail) {
                Game.C_UI._ShowUIForms("04_UIPrefab/04_Battle/UIBattle_GoBack");
            }
        }

        void ShowSkill() {
            if (Game.C_PlayerData._World._Data.m_Grail) {
                Game.C_Localization.BulitText(Name, Game.C_CfgData.DataCfg_Skill[cfgId].Name);
                Game.C_Localization.BulitText(Des, Game.C_CfgData.DataCfg_Skill[cfgId].Des);
                Game.C_Localization.BulitText(ShowText, 172);
                Btn_Skill.interactable = true;
            } else {
                Game.C_Localization.BulitText(Name, 180);
                Game.C_Localization.BulitText(Des, 181, new string[] { Function_World.GrailLevel().ToString() });
                Game.C_Localization.BulitText(ShowText, 171);
                Btn_Skill.interactable = false;
            }
        }
    }
}
