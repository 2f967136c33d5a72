/*
 * Fills one description row with a configured skill, or with the hero's medal entry when skillId
 * is 0. heroId is looked up in the follow dictionary and may be absent; the medal branch reads
 * heroData directly, so it needs the hero present. For configured skills, the icon, name and
 * description come from the skill config. When a hero is present, an unlearned skill gets a grey
 * icon and its learn level.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex {
    public class UI_HeroSkillDes_Item : BaseUIItem
    {
        public Image _Icon;
        public Text _Name;
        public Text _Des;
        public Text _Unlock;

        public override void Show_Item(int skillId, int heroId = 0) {
            HeroData heroData = null;
            if(Game.C_PlayerData._World._Data.m_Follow.ContainsKey(heroId)) {
                heroData = Game.C_PlayerData._World._Data.m_Follow[heroId];
            }
            
            // Medal entry: 0 medals shows a grey icon with unlock text and no description.
            // Otherwise the name carries the medal count and the description carries the medal
            // damage bonus.
            if(skillId == 0) {
                _Icon.sprite = Resources.Load<GameObject>("03_ItemPrefab/Item_3").GetComponent<SpriteRenderer>().sprite;
                if (heroData.M_Medal ==0) {
                    Game.C_Localization.BulitText(_Name, 210);
                    _Icon.color = Color.grey;
                    _Unlock.enabled = true;
                    Game.C_Localization.BulitText(_Unlock, 212);
                    _Des.enabled = false;
                } else {
                    Game.C_Localization.BulitText(_Name, 211, new string[] { heroData.M_Medal.ToString() });
                    _Icon.color = Color.white;
                    _Unlock.enabled = false;
                    _Des.enabled = true;
                    // HeroMetalDamage() minus 1 is shown as an all-damage value, so a result of
                    // 1.2 is passed as 0.2.
                    Game.C_Localization.BulitText(_Des, 213, new string[] { Function_World.ShowAttVal(Enum_Battle_Att.B_AllDamage, (heroData.HeroMetalDamage() - 1)) });
                }
                
                return;
            }
            Cfg_HeroSkill skill = Game.C_CfgData.DataCfg_HeroSkill[skillId];
            _Icon.sprite = Resources.Load<GameObject>("03_ItemPrefab/HeroSkill_" + skill.Icon).GetComponent<SpriteRenderer>().sprite;
            Game.C_Localization.BulitText(this._Name, skill.Name);

            // SkillType 2 descriptions get the hero's config name as an extra argument, looked up
            // with heroId.
            if (skill.SkillType == 2) {
                Game.C_Localization.BulitText(this._Des, skill.Des, new string[] { Function_World.ShowAttVal((Enum_Battle_Att)skill.EffectArg, skill.ArgVal) }, Game.C_CfgData.DataCfg_Hero[heroId].Name);
            } else {
                Game.C_Localization.BulitText(this._Des, skill.Des, new string[] { Function_World.ShowAttVal((Enum_Battle_Att)skill.EffectArg, skill.ArgVal) });
            }

            // With no owned hero there is nothing to compare against, so the skill is drawn
            // unlocked.
            if (heroData != null) {
                if (heroData.M_HeroSkill.Contains(skillId)) {
                    _Icon.color = Color.white;
                    _Unlock.enabled = false;
                } else {
                    _Icon.color = Color.grey;
                    _Unlock.enabled = true;
                    Game.C_Localization.BulitText(_Unlock,204, new string[] { skill.learnLevel.ToString() });
                }
            } else {
                _Icon.color = Color.white;
                _Unlock.enabled = false;
            }
        }
    }
}
