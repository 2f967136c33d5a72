/*
 * Runs a popup that shows one hero's icon, class icon, name, description and level, followed by a
 * list of skill description items. Awake sets the form up as a half-transparent popup, wires the
 * close button, and listens for UI messages. A message keyed "UIBattle_HeroDes" carries an index
 * into the world data's m_Follow list. The hero found there is stored in heroData, and showHero
 * and showSkill both read it, so they must run after it is set.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
    public class UIBattle_HeroDes : BaseUIForm
    {
        private string skilldesPath = "15_UIItem/HeroSkillDes";

        public Image heroIcon;
        public Text heroName;
        public Text heroDes;
        public Text heroLevel;
        public Image heroClass;

        public Transform skillPanle;

        private HeroData heroData;

        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.PopUp;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.HalfLucecy;//thisㄥ揣蹁諳模ね坋苯覃峈畦源宒
            Game.C_Localization._AllBulitText(gameObject);

            RigisterButtonObjectEvent("Btn_Closed", p => {
                Game.C_UI._CloseUIForms(UIConst.UIBattle_HeroDes);
            });
            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.UI, p => {
                if (p.Key == "UIBattle_HeroDes")
                {
                    // p.Values is cast to int and used as a list index, so it must lie between 0
                    // and m_Follow.Count - 1.
                    heroData = Game.C_PlayerData._World._Data.m_Follow[(int)p.Values];

                    showHero();
                    showSkill();
                }
            });
        }

        void showHero()
        {
            // Each sprite is copied from the SpriteRenderer on a prefab loaded from Resources,
            // with the file name built from the prefix plus an id.
            heroIcon.sprite = Resources.Load<GameObject>("03_ItemPrefab/Hero_" + heroData.GetHeroIcon()).GetComponent<SpriteRenderer>().sprite;
            heroClass.sprite = Resources.Load<GameObject>("03_ItemPrefab/HeroClass_" + Game.C_CfgData.DataCfg_Hero[heroData.M_CfgId].HeroClass).GetComponent<SpriteRenderer>().sprite;
            Game.C_Localization.BulitText(heroName, Game.C_CfgData.DataCfg_Hero[heroData.M_CfgId].Name);
            Game.C_Localization.BulitText(heroDes, Game.C_CfgData.DataCfg_Hero[heroData.M_CfgId].Des);
            heroLevel.text = heroData.M_Level.ToString();
        }

        void showSkill()
        {
            // max is read once and child 0 is despawned on every pass. This relies on each DeSpawn
            // detaching that child from skillPanle; if it did not, the same child would be handed
            // back again and again.
            for (int i = 0, max = skillPanle.childCount; i < max; i++)
            {
                Game.C_ObjectPool.DeSpawn(skillPanle.GetChild(0), true);
            }

            // An item with skill id 0 is placed ahead of the configured skills, so a hero with
            // three HeroSkill entries ends up with four items in the panel.
            Transform skill = Game.C_ObjectPool.SpawnObjByName(skilldesPath, skillPanle, Vector3.one);
            skill.localScale = Vector3.one;
            skill.GetComponent<UI_HeroSkillDes_Item>().Show_Item(0, heroData.M_CfgId);

            foreach (var item in Game.C_CfgData.DataCfg_Hero[heroData.M_CfgId].HeroSkill)
            {
                Transform skill_1 = Game.C_ObjectPool.SpawnObjByName(skilldesPath, skillPanle, Vector3.one);
                skill_1.localScale = Vector3.one;
                skill_1.GetComponent<UI_HeroSkillDes_Item>().Show_Item(item, heroData.M_CfgId);
            }

        }


    }
}
