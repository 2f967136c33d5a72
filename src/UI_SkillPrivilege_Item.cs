/*
 * Runs one privilege skill button. Using it consumes a privilege item if the player holds one,
 * else gems; it then starts a cooldown and adds the skill's buffs to the battle. cfgId,
 * coolDownTime and coolDown link Show_Item, Click_Skill, UesFinish and Update. Update counts down
 * in frame time except while the battle is paused. ShowCost picks the visible cost panel and
 * whether the button is usable, and reruns on gem or privilege item messages and when the cooldown
 * ends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex {
    /// <summary>
    /// 特权物品
    /// </summary>
    public class UI_SkillPrivilege_Item : BaseUIItem
    {
        public Image Skill_Icon;
        public Button Btn_Skill;
        public Text Name;
        public Text Des;

        public Transform _ItemShow;
        public Text ItemText;

        public Transform _CostShow;
        public Text CostGemText;

        public Text coolDownShow;

        int cfgId;

        /// <summary>
        /// Seconds left before the skill may be used again; 0 or below means ready.
        /// </summary>
        float coolDownTime;

        /// <summary>
        /// Length of every cooldown, taken from the skill's BuffBaseTime, so it equals the buff
        /// duration passed to C_AddBuff.
        /// </summary>
        float coolDown;
        void Awake() {
            Game.C_Localization._AllBulitText(this.gameObject);

            RigisterButton("Btn_Icon", Click_Skill);
            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.ItemUpData, (p) => {
                if (p.Key == "CostGem" || p.Key == "GetGem") {
                    ShowCost();
                }
                if (p.Key == "Privilege_Item") {
                    ShowCost();
                }
            });
        }

        private void Update() {
            if (coolDownTime <= 0) return;

            if (Game.C_TempData.Battle.Pause) return;

            coolDownTime -= Time.deltaTime;

            // Only whole seconds are shown, without zero padding: 3725.4 seconds left reads 1:2:5.
            TimeSpan ts = new TimeSpan(0, 0, (int)coolDownTime);

            coolDownShow.text = (int)ts.TotalHours + ":" + ts.Minutes + ":" + ts.Seconds;
            // On reaching zero the time is clamped, and ShowCost reruns to hide the timer and
            // re-evaluate the button.
            if (coolDownTime <= 0) {
                coolDownTime = 0;
                ShowCost();
            }
        }

        /// <summary>
        /// iniCoolDownTime lets the item start mid-cooldown; 0 starts it ready.
        /// </summary>
        public override void Show_Item(int id, int iniCoolDownTime) {
            cfgId = id;
            coolDownTime = iniCoolDownTime;
            coolDown = Game.C_CfgData.DataCfg_Skill[cfgId].BuffBaseTime;

            Game.C_Localization.BulitText(this.Name, Game.C_CfgData.DataCfg_Skill[cfgId].Name);
            Game.C_Localization.BulitText(this.Des, Game.C_CfgData.DataCfg_Skill[cfgId].Des);
            this.Skill_Icon.sprite = Resources.Load<GameObject>("03_ItemPrefab/Skill_" + cfgId).GetComponent<SpriteRenderer>().sprite;
            ShowCost();
        }

        void Click_Skill() {
            if (coolDownTime > 0) {
                return;
            }
            // Items take priority over gems; with neither, the click does nothing. UesFinish runs
            // before the charge in each branch.
            if (CostItem()) {
                UesFinish();
                Game.C_PlayerData._Play._Data.C_Privilege_Cost(cfgId, 1);
            } else if (Game.C_PlayerData._Play._Data.m_Gem >= Game.C_CfgData.DataCfg_Skill[cfgId].UesVal) {
                UesFinish();
                Game.C_PlayerData._Play._Data.C_Gem_Cost(Game.C_CfgData.DataCfg_Skill[cfgId].UesVal);
            }
        }

        void UesFinish() {
            coolDownTime = coolDown;
            Cfg_Skill skill = Game.C_CfgData.DataCfg_Skill[cfgId];
            //被动
            if (skill.SkillType == (int)Enum_Skill_Type.P) {
                // Passive skills record their buff time per skill, overwriting an earlier entry
                // rather than adding a duplicate key.
                if (Game.C_PlayerData._Play._Data.m_SkillBuffTime.ContainsKey(cfgId)) {
                    Game.C_PlayerData._Play._Data.m_SkillBuffTime[cfgId] = coolDown;
                } else {
                    Game.C_PlayerData._Play._Data.m_SkillBuffTime.Add(cfgId, coolDown);
                }
            }
            // Adds one buff per BuffAttType entry, paired by index with BuffAttVal. Only passive
            // skills tag the buff with their id; others pass 0.
            for (int i = 0; i < skill.BuffAttType.Length; i++) {
                int useId = 0;
                if (skill.SkillType == (int)Enum_Skill_Type.P) {
                    useId = cfgId;
                }
                Game.C_TempData.Battle.C_AddBuff(new BuffData(coolDown, (Enum_Battle_Att)skill.BuffAttType[i], skill.BuffAttVal[i], useId));
            }

            Debug.Log("使用技能=" + cfgId);
        }
        bool CostItem() {
            if (Game.C_PlayerData._Play._Data.m_Privilege_Item.ContainsKey(cfgId) && Game.C_PlayerData._Play._Data.m_Privilege_Item[cfgId] > 0) {
                return true;
            }
            return false;
        }

        void ShowCost() {
            if (CostItem()) {
                ItemText.text = Game.C_PlayerData._Play._Data.m_Privilege_Item[cfgId].ToString();
                _ItemShow.gameObject.SetActive(true);
                _CostShow.gameObject.SetActive(false);
                Btn_Skill.interactable = true;
            } else {
                _ItemShow.gameObject.SetActive(false);
                _CostShow.gameObject.SetActive(true);
                // Gems equal to UesVal are enough.
                if (Game.C_PlayerData._Play._Data.m_Gem >= Game.C_CfgData.DataCfg_Skill[cfgId].UesVal) {
                    Btn_Skill.interactable = true;
                } else {
                    Btn_Skill.interactable = false;
                }
            }

            // A running cooldown overrides the affordability result and disables the button.
            if(coolDownTime > 0) {
                coolDownShow.gameObject.SetActive(true);
                Btn_Skill.interactable = false;
            } else {
                coolDownShow.gameObject.SetActive(false);
            }
        }
    }
}
