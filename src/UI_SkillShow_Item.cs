/*
 * Shows one active skill button with its mana cost and a cooldown mask. Show_Item binds a
 * SkillData from the world skill dictionary. A click uses the skill and sets uesTime to
 * M_CoolDown, and Update drains it while no battle lock or pause is set. Mana and battle attribute
 * messages refresh the cost and whether the button can be pressed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex {
    /// <summary>
    /// 主动技能显示
    /// </summary>
    public class UI_SkillShow_Item : BaseUIItem
    {
        public Image Skill_Icon;
        public Text CostManaText;
        public Image mask;
        public Text coolDownShow;
        float uesTime;
        public SkillData skillData;
        void Awake() {
            RigisterButton("Btn_Icon", Click_Skill);
            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.WorldMana, (p) => {
                ShowMana();
            });
            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.BattleAttUpData, p => {
                UpDataSkill();
            });
        }

        // Update is called once per frame
        void Update() {
            if (uesTime <= 0) return;

            // The cooldown freezes during effect locks, scene moves and pause.
            if (Game.C_TempData.Battle.EffectLock || Game.C_TempData.Battle.MoveSceneLock || Game.C_TempData.Battle.Pause) return;

            uesTime -= Time.deltaTime;
            // Fill is the remaining fraction: 2.5 seconds left of a 10 second cooldown gives 0.25.
            mask.fillAmount = uesTime / skillData.M_CoolDown;

            this.coolDownShow.enabled = true;
            this.coolDownShow.text = uesTime.ToString("F1");
            if(uesTime <= 0) {
                uesTime = 0;
                this.coolDownShow.enabled = false;
            }
        }
        public override void Show_Item(int id, int data = 0) {
            skillData = Game.C_PlayerData._World._Data.m_Skill[id];
            skillData.GetCoolDown();

            Skill_Icon.sprite = Resources.Load<GameObject>("03_ItemPrefab/Skill_" + skillData.M_CfgId).GetComponent<SpriteRenderer>().sprite;
            uesTime = 0;
            coolDownShow.enabled = false;

            UpDataSkill();
        }

        void Click_Skill() {
            if (uesTime > 0) {
                return;
            }
            skillData.SkillUes();

            // The cooldown is read after SkillUes, from M_CoolDown as last refreshed by
            // GetCoolDown.
            uesTime = skillData.M_CoolDown;
        }

        void UpDataSkill() {
            CostManaText.text = skillData.CostMana().ToString();
            skillData.GetCoolDown();
            ShowMana();
        }

        void ShowMana() {
            // The button is disabled only when the cost exceeds mana; equal mana still allows use.
            if (skillData.CostMana() > Game.C_PlayerData._World._Data.m_Mana) {
                Skill_Icon.GetComponent<Button>().interactable = false;
            } else {
                Skill_Icon.GetComponent<Button>().interactable = true;
            }
        }
    }
}
