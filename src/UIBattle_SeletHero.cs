using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
    /// <summary>
    /// Runs a popup that pauses the battle while the player picks one of up to three heroes.
    /// OnEnable sets Battle.Pause each time the form is shown. A SeletHero message supplies the
    /// hero ids, selects the first one, and shows one button per id. Each hero button sets selet
    /// and refreshes the description and skill panel. Btn_Ok clears the pause, hands the chosen id
    /// to GetNewHero, and closes the form.
    /// </summary>
    public class UIBattle_SeletHero : BaseUIForm
    {
        public Text[] hero_Name;
        public Transform[] hero_Btn;
        public Image[] hero_Class;
        public Image[] hero_Icon;
        public Text hero_Des;
        public Transform skillPanle;
        List<int> hero_data;
        int selet;

        private string skilldesPath = "15_UIItem/HeroSkillDes";

        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.PopUp;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.HalfLucecy;//this窒継象砿扨五
            Game.C_Localization._AllBulitText(gameObject);

            RigisterButtonObjectEvent("Btn_Ok", p => {
                // Only Btn_Ok in this form clears the pause that OnEnable set.
                Game.C_TempData.Battle.Pause = false;
                Game.C_PlayerData._World._Data.GetNewHero(hero_data[selet]);

                Game.C_UI._CloseUIForms(UIConst.UIBattle_SeletHero);

            });

            RigisterButtonObjectEvent("Btn_Hero_1", p => {
                selet = 0; showSelet();
            });
            RigisterButtonObjectEvent("Btn_Hero_2", p => {
                selet = 1; showSelet();
            });
            RigisterButtonObjectEvent("Btn_Hero_3", p => {
                selet = 2; showSelet();
            });

            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.SeletHero, p=> {
                if(p.Key== "SeletHero")
                {
                    hero_data = (List<int>)p.Values;
                    selet = 0;
                    // The first toggle is switched on so that the visible selection matches selet
                    // = 0.
                    hero_Btn[0].GetComponent<Toggle>().isOn = true;
                    showSelet();

                    for (int i = 0; i < hero_Btn.Length; i++)
                    {
                        hero_Btn[i].gameObject.SetActive(false);
                    }

                    // hero_data.Count must not exceed the lengths of hero_Btn, hero_Name and
                    // hero_Icon.
                    for (int i = 0; i < hero_data.Count; i++)
                    {
                        showHero(i, hero_data[i]);
                    }
                }
            });
        }
        private void OnEnable()
        {
            Game.C_TempData.Battle.Pause = true;
        }

        void showHero(int i, int id)
        {
            hero_Btn[i].gameObject.SetActive(true);
            Game.C_Localization.BulitText(hero_Name[i], Game.C_CfgData.DataCfg_Hero[id].Name);
            // A temporary HeroData is built from the id only so that GetHeroIcon can supply the
            // icon name; it is not stored.
            HeroData data = new HeroData(id, 1, 1, 1);
            hero_Icon[i].sprite = Resources.Load<GameObject>("03_ItemPrefab/Hero_" + data.GetHeroIcon()).GetComponent<SpriteRenderer>().sprite;
        }

        void showSelet()
        {
            // As in the hero description popup, child 0 is despawned on every pass, which relies
            // on each DeSpawn detaching it from skillPanle.
            for (int i = 0, max = skillPanle.childCount; i < max; i++)
            {
                Game.C_ObjectPool.DeSpawn(skillPanle.GetChild(0), true);
            }

            Game.C_Localization.BulitText(hero_Des, Game.C_CfgData.DataCfg_Hero[hero_data[selet]].Des);

            Transform skill = Game.C_ObjectPool.SpawnObjByName(skilldesPath, skillPanle, Vector3.one);
            skill.localScale = Vector3.one;

            // Only the first HeroSkill entry is shown, so the selected hero's config needs at
            // least one skill.
            skill.GetComponent<UI_HeroSkillDes_Item>().Show_Item(Game.C_CfgData.DataCfg_Hero[hero_data[selet]].HeroSkill[0], hero_data[selet]);
        }



    }
}
