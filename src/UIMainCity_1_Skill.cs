/*
 * Builds the skill page. Start first rewrites the saved privilege timers to their remaining time
 * and re-applies their buffs. It then fills SkillPlane in passes: Skill-type entries, frame 100,
 * Lv-type upgrade entries, frame 101, then P-type privilege entries. Each pass walks the world's
 * m_Skill dictionary and skips ids of other types, so the order of the children follows the
 * passes. IniPrivilege must run before Show_Privilege, because Show_Privilege reads the timers it
 * rewrites.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace RenroRex
{
    using static Game;

    public class UIMainCity_1_Skill : BaseUIForm
    {
        public Transform SkillPlane;
        public Transform SkillGrail_Prefab;
        public Transform Farme_Prefab;
        public Transform SkillUp_Prefab;
        public Transform Privilege_Prefab;
        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Normal;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            C_Localization._AllBulitText(this.gameObject);
            RigisterButtonObjectEvent("Btn_Enter", p =>
            {
                C_Scene._LoadScene(EnumSceneType.UIMaze);
            });
            C_MsgEvent.AddMsgListener(EnumEvenKey.GameTime, p =>
            {
            });

        }

        void Start()
        {
            IniPrivilege();
            foreach (var item in C_PlayerData._World._Data.m_Skill)
            {
                ShowSkillGrail(item.Key);
            }

            Show_Farme(100);


            foreach (var item in C_PlayerData._World._Data.m_Skill)
            {
                Show_SkillUp(item.Key);
            }
            Show_Farme(101);
            foreach (var item in C_PlayerData._World._Data.m_Skill)
            {
                Show_Privilege(item.Key);
            }

        }



        /// <summary>
        /// Each Show method looks up the skill's config by id and builds a prefab only when the
        /// type matches that pass.
        /// </summary>
        void ShowSkillGrail(int cfgId)
        {
            if (C_CfgData.DataCfg_Skill[cfgId].SkillType != (int)Enum_Skill_Type.Skill)
            {
                return;
            }
            Transform grail = GameObject.Instantiate(SkillGrail_Prefab);
            grail.SetParent(SkillPlane);
            grail.localScale = Vector3.one;
            grail.GetComponent<UI_SkillGrail_Item>().Show_Item(cfgId);
        }
        void Show_SkillUp(int cfgId)
        {
            if (C_CfgData.DataCfg_Skill[cfgId].SkillType != (int)Enum_Skill_Type.Lv)
            {
                return;
            }
            Transform skillUp = GameObject.Instantiate(SkillUp_Prefab);
            skillUp.SetParent(SkillPlane);
            skillUp.localScale = Vector3.one;
            skillUp.GetComponent<UI_Skill_UP_Item>().Show_Item(cfgId);
        }

        void Show_Privilege(int cfgId)
        {
            if (C_CfgData.DataCfg_Skill[cfgId].SkillType != (int)Enum_Skill_Type.P)
            {
                return;
            }
            // Remaining buff seconds, cut to an int for the item; 0 when the skill has no saved
            // timer.
            float time = 0;
            if (C_PlayerData._Play._Data.m_SkillBuffTime.ContainsKey(cfgId))
            {
                time = C_PlayerData._Play._Data.m_SkillBuffTime[cfgId];
            }
            Transform privilege = GameObject.Instantiate(Privilege_Prefab);
            privilege.SetParent(SkillPlane);
            privilege.localScale = Vector3.one;
            privilege.GetComponent<UI_SkillPrivilege_Item>().Show_Item(cfgId, (int)time);
        }




        void Show_Farme(int id)
        {
            Transform Farme = GameObject.Instantiate(Farme_Prefab);
            Farme.SetParent(SkillPlane);
            Farme.localScale = Vector3.one;
            // The frame id is passed on with a second argument of 0.
            Farme.GetComponent<UI_Farme_Item>().Show_Item(id,0);
        }

        /// <summary>
        /// 记录上次BuffID和剩余时间，开启存档
        /// </summary>
        void IniPrivilege()
        {

            // Example: a stored value of 300 with GetTime_Level at 120 leaves 180, so the buff is
            // kept and re-added for 180 s. A stored 100 gives -20, so that entry is dropped.
            Dictionary<int, float> buffList = new Dictionary<int, float>();
            foreach (var data in C_PlayerData._Play._Data.m_SkillBuffTime)
            {
                if (data.Value - C_Time.GetTime_Level> 0)
                {
                    float leftTime = data.Value - C_Time.GetTime_Level;
                    buffList.Add(data.Key, leftTime);
                    Cfg_Skill _skill = C_CfgData.DataCfg_Skill[data.Key];
                    for (int i = 0; i < _skill.BuffAttType.Length; i++)
                    {
                        // Adds one BuffData for each entry in BuffAttType, paired with the
                        // BuffAttVal at the same index.
                        C_TempData.Battle.C_AddBuff(new BuffData(leftTime,(Enum_Battle_Att)_skill.BuffAttType[i], _skill.BuffAttVal[i],data.Key));
                    }
                }
            }

            // The timers are collected into a separate dictionary and written back afterwards,
            // because changing m_SkillBuffTime while enumerating it would throw. After this, it
            // holds only positive remaining times.
            C_PlayerData._Play._Data.m_SkillBuffTime.Clear();
            foreach (var buff in buffList)
            {
                C_PlayerData._Play._Data.m_SkillBuffTime.Add(buff.Key, buff.Value);
            }
        }

    }
}
