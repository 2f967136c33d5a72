/*
 * Shows one skill's upgrade row: icon, name, level, a description whose value depends on level,
 * and a gold-priced level-up button. UpDataSkill reads the skill config and the player's SkillData
 * for cfgId and sets CostGold. UpDataGold compares CostGold with the player's gold on every gold
 * message. At max level CostGold is 0, which UpDataGold treats as nothing to check, so the
 * disabled button stays disabled.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex {
    /// <summary>
    /// 技能升级item
    /// </summary>
    public class UI_Skill_UP_Item : BaseUIItem {
        public Image _Icon;
        public Text _Name;
        public Text _Level;
        public Text _Des_1;

        public Text _UpShow;

        public Button _BtnLevelUp;
        public Transform _CostShow;
        public Text _Cost_Text;
        int cfgId;

        /// <summary>
        /// Gold needed for the next level; 0 at max level.
        /// </summary>
        double CostGold;

        void Awake() {
            Game.C_Localization._AllBulitText(this.gameObject);

            RigisterButton("Btn_Icon", UpLevel);
            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.ItemUpData, (p) => {
                if (p.Key == "CostGold" || p.Key == "GetGold") {
                    UpDataGold();
                }
            });
            
        }
        public override void Show_Item(int id, int data = 0) {
            //更新技能
            cfgId = id;
            Cfg_Skill cfgSkill = Game.C_CfgData.DataCfg_Skill[cfgId];

            _Icon.sprite = Resources.Load<GameObject>("03_ItemPrefab/Skill_" + cfgId).GetComponent<SpriteRenderer>().sprite;
            Game.C_Localization.BulitText(this._Name, cfgSkill.Name);

            UpDataSkill();
        }
        void UpDataSkill() {
            Cfg_Skill cfgSkill = Game.C_CfgData.DataCfg_Skill[cfgId];
            SkillData skillData = Game.C_PlayerData._World._Data.m_Skill[cfgId];
            // Level 0 is described with level 1 values: BuffBaseTime 10 and BuffLevelAddTime 2
            // give 12 for both level 0 and level 1.
            int level = Mathf.Max(1, skillData.M_Level);
            Game.C_Localization.BulitText(_Des_1, cfgSkill.Des, new string[] { "" + ((cfgSkill.BuffBaseTime + level * cfgSkill.BuffLevelAddTime).ToString()) });
            

            _Level.text = skillData.M_Level.ToString();
            if (skillData.M_Level >= Game.C_CfgData.DataCfg_Skill[cfgId].MaxLevel) {
                _CostShow.gameObject.SetActive(false);
                CostGold = 0;
                _UpShow.gameObject.SetActive(true);
                Game.C_Localization.BulitText(this._UpShow, 51);
                this._BtnLevelUp.interactable = false;
            } else {
                // Below max level, level 0 shows text 50 next to the cost, while higher levels
                // hide _UpShow.
                if(skillData.M_Level == 0) {
                    _UpShow.gameObject.SetActive(true);
                    Game.C_Localization.BulitText(this._UpShow, 50);
                } else {
                    _UpShow.gameObject.SetActive(false);
                }
                CostGold = skillData.SkillUpCost();
                _Cost_Text.text = "      " + Function_World.ShowDoubleVal(CostGold,true);
            }
            UpDataGold();
        }

        void UpDataGold() {
            if (CostGold == 0) {
                return;
            }
            // Gold equal to CostGold enables the button.
            if (Game.C_PlayerData._World._Data.m_Gold < CostGold) {
                this._BtnLevelUp.interactable = false;
            } else {
                this._BtnLevelUp.interactable = true;
            }
        }
        /// <summary>
        /// Redraws after the level change so the new level, description and cost appear.
        /// </summary>
        void UpLevel() {
            Game.C_PlayerData._World._Data.m_Skill[cfgId].SkillLevelUp();
            UpDataSkill();
        }
    }
}
