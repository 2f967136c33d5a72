/*
 * World page. It shows mana, the learned level skills and a running total of hit damage. Start
 * hides the hit panel, credits mana for the elapsed time and may open the out-award form. It then
 * builds the skill items and applies the mana and story lock states. After that, messages drive
 * the page: each "UpDataTime" tick adds P_ManaAdd mana, "GetSkill" adds an item and re-sorts, and
 * hit messages add to or clear the damage total.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
    using static Game;

    public class UIMainCity_3_World : BaseUIForm
    {
        public Transform ManaTra;
        public Text Mana_Text;
        public Text Mana_Add_Text;

        public Slider ManaSlider;

        public Transform Skill_Prefab;
        public Transform SkillPlane;


        public Transform HitShow;
        public Text HitDamage;
        /// <summary>
        /// Damage summed since the hit panel last appeared; ClosedHitDamge sets it back to 0.
        /// </summary>
        private double sumHitDamage;
        /// <summary>
        /// Handle to the latest scheduled reset, so that ShowHitDamge can cancel it.
        /// </summary>
        private Coroutine closedHit;
        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Normal;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            C_Localization._AllBulitText(this.gameObject);
            C_MsgEvent.AddMsgListener(EnumEvenKey.WorldLevel, p =>
            {
                if (p.Key == "StartLevel")
                {
                    LevelData _level = (LevelData)p.Values;
                    
                }

            });
            C_MsgEvent.AddMsgListener(EnumEvenKey.WorldMana, p =>
            {
                ShowMana();
            });
            C_MsgEvent.AddMsgListener(EnumEvenKey.Skill, p =>
            {

                if (p.Key == "GetSkill")
                {
                    Show_Skill((int)p.Values);
                    SkillSort();
                }

            });

            C_MsgEvent.AddMsgListener(EnumEvenKey.GameTime, p =>
            {
                if (p.Key == "UpDataTime")
                {
                    C_PlayerData._World._Data.C_Mana_Get(C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.P_ManaAdd));
                }

            });

            C_MsgEvent.AddMsgListener(EnumEvenKey.StoryLock, p =>
            {
                SkillLock();
            });


            C_MsgEvent.AddMsgListener(EnumEvenKey.HitDamge, p =>
            {

                if (p.Key == "ClosedHit")
                {
                    // Every ClosedHit message starts its own 1.5-second reset; a new hit stops it.
                    closedHit = StartCoroutine(ClosedHitDamge());
                }
                if (p.Key == "ShowHitDamge")
                {
                    ShowHitDamge((double)p.Values);
                }
            });
        }

        void Start()
        {
            HitShow.gameObject.SetActive(false);
            IniMana();
            IniOutAward();
            foreach (var item in C_PlayerData._World._Data.m_Skill)
            {
                Show_Skill(item.Key);
            }
            ShowMana();
            SkillLock();
        }
        void ShowHitDamge(double val)
        {
            // Cancelling the reset keeps the total growing while hits keep arriving. Example: hits
            // of 100 and then 250 show 350, and each hit pulses the panel from 1.5x back to 1x.
            if (closedHit != null) StopCoroutine(closedHit);
            HitShow.gameObject.SetActive(true);
            sumHitDamage += val;
            HitDamage.text = Function_World.ShowDoubleVal(sumHitDamage);
            HitShow.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            HitShow.DOScale(Vector3.one, .5f);
        }

        IEnumerator ClosedHitDamge()
        {
            yield return new WaitForSeconds(1.5f);
            sumHitDamage = 0;
            HitShow.gameObject.SetActive(false);
        }


        /// <summary>
        /// Only Lv-type skills with a level above 0 get an item. m_Skill must contain cfgId.
        /// </summary>
        void Show_Skill(int cfgId)
        {
            if (C_CfgData.DataCfg_Skill[cfgId].SkillType != (int)Enum_Skill_Type.Lv)
            {
                return;
            }
            if (C_PlayerData._World._Data.m_Skill[cfgId].M_Level == 0)
            {
                return;
            }
            Transform skill = GameObject.Instantiate(Skill_Prefab);
            skill.SetParent(SkillPlane);
            skill.localScale = Vector3.one;
            skill.GetComponent<UI_SkillShow_Item>().Show_Item(cfgId);
        }






        /// <summary>
        /// Credits mana at P_ManaAdd per minute of GetTime_Level. Example: P_ManaAdd 2 with 600
        /// elapsed gives 2 × 10 = 20 mana.
        /// </summary>
        void IniMana()
        {
            C_PlayerData._World._Data.C_Mana_Get(C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.P_ManaAdd) * (C_Time.GetTime_Level / 60));
        }
        void IniOutAward()
        {
            // The out-award form opens only once at least 60 units of GetTime_Level have passed.
            if(C_Time.GetTime_Level /60 >= 1)
            {
                C_UI._ShowUIForms("04_UIPrefab/04_Battle/UIBattle_OutAward");
            }
        }

        /// <summary>
        /// Example: 50 mana with P_ManaMax 200 puts the slider at 0.25 and the text at "50/200". A
        /// P_ManaAdd of 2.5 shows as "+2.5".
        /// </summary>
        void ShowMana()
        {
            ManaSlider.value = (float)(C_PlayerData._World._Data.m_Mana / C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.P_ManaMax));
            Mana_Text.text = C_PlayerData._World._Data.m_Mana + "/" + C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.P_ManaMax);
            Mana_Add_Text.text = "+" + C_TempData.Battle.C_GetAtt_Double(Enum_Battle_Att.P_ManaAdd).ToString("F1");
        }
        /// <summary>
        /// Gathers every child's config id, sorts the ids ascending and moves each matching child
        /// to the end in that order, so the children end up sorted by id. Every child needs a
        /// UI_SkillShow_Item, and the ids must be distinct, since Dictionary.Add throws on a
        /// duplicate.
        /// </summary>
        void SkillSort()
        {
            List<int> cfgIds = new List<int>();
            Dictionary<int, Transform> itemById = new Dictionary<int, Transform>();
            for (int i = 0; i < SkillPlane.childCount; i++)
            {
                cfgIds.Add(SkillPlane.GetChild(i).GetComponent<UI_SkillShow_Item>().skillData.M_CfgId);
                itemById.Add(SkillPlane.GetChild(i).GetComponent<UI_SkillShow_Item>().skillData.M_CfgId, SkillPlane.GetChild(i));
            }
            cfgIds.Sort();
            for (int i = 0; i < cfgIds.Count; i++)
            {
                itemById[cfgIds[i]].SetAsLastSibling();
            }
        }
        /// <summary>
        /// The mana area is visible only once story step 0 is in m_Story.
        /// </summary>
        void SkillLock()
        {
            if (!C_PlayerData._Play._Data.m_Story.Contains(0))
            {
                ManaTra.gameObject.SetActive(false);
            }
            else
            {
                ManaTra.gameObject.SetActive(true);
            }
        }

    }
}
