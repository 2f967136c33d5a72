/*
 * Runs the main city artifact tab. It lists the owned artifacts and shows the rune balance and the
 * total damage bonus from artifacts. Buying spends runes and opens the artifact selection form
 * with up to three random unowned ids. The chosen id returns as a "GetNewArtfact" message, which
 * records the artifact, refreshes the battle attributes, saves, and adds an item to the list.
 * Rune-change messages keep the balance and the buy button up to date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
    public class UIMainCity_4_Artifact : BaseUIForm
    {
        public Text AllDamage;
        public Text Runes;
        public Transform ShowNewArtifact;

        public Button Btn_NewArtifact;
        public Text Cost_NewArtifact;

        public Transform ArtifactPrefeb;
        public Transform Tre_Content;

        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Normal;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            Game.C_Localization._AllBulitText(gameObject);

            RigisterButtonObjectEvent("NewArtifact", p =>
            {
                BuyNewArtifact();
            });

            // "CostRunes" and "GetRunes" are handled the same way: the balance, the buy button and
            // the price are refreshed.
            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.ItemUpData, p =>
            {
                if (p.Key == "CostRunes")
                {
                    Show_Runes();
                    Show_NewArtifact();
                }
                else if (p.Key == "GetRunes")
                {
                    Show_Runes();
                    Show_NewArtifact();
                }
            });

            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.BattleAttUpData, p =>
            {
                if (p.Key == "ArtifactAtt")
                {
                    Show_AllDamage();
                }
            });

            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.ArtfactGet, p =>
            {
                if (p.Key == "GetNewArtfact")
                {
                    GetNewArtifact((int)p.Values);
                }
            });
        }

        void Start()
        {
            foreach (var artifact in Game.C_PlayerData._Play._Data.m_Artifact)
            {
                Show_Artifact(artifact.Key);
            }
            Show_Runes();
            Show_AllDamage();
            Show_NewArtifact();
        }

        void BuyNewArtifact()
        {
            // The price is checked before any runes are taken, so a short balance leaves
            // everything unchanged.
            if (Game.C_PlayerData._Play._Data.m_Runes < Function_World.Artfact_New())
            {
                return;
            }
            Game.C_PlayerData._Play._Data.m_Runes -= Function_World.Artfact_New();
            Game.C_MsgEvent.SendMessage(EnumEvenKey.ItemUpData, new EvenK_V("CostRunes", 0));

            List<int> candidates = new List<int>();
            // Candidates are ids 1 to DataCfg_Setting[14].Val that are not yet owned. For example,
            // with Val 10 and ids 1 to 3 owned, the candidates are 4 to 10.
            for (int i = 1; i <= Game.C_CfgData.DataCfg_Setting[14].Val; i++)
            {
                if (!Game.C_PlayerData._Play._Data.m_Artifact.ContainsKey(i))
                {
                    candidates.Add(i);
                }
            }

            // Offers at most three; with an empty candidate list offerCount is 0 and an empty list is
            // sent.
            int offerCount = Mathf.Min(candidates.Count, 3);
            List<int> offers = Game.C_RandSeed.Array_RandSelet(candidates, true, offerCount);

            // The selection form is shown first and the offers are sent to it afterwards.
            Game.C_UI._ShowUIForms("04_UIPrefab/04_Battle/UIBattle_SeletArtifact");
            Game.C_MsgEvent.SendMessage(EnumEvenKey.ArtfactSelet, new EvenK_V("ArtfactSelet", offers));
        }

        void GetNewArtifact(int cfgId)
        {
            // Dictionary.Add throws on a key that is already present. The buy path offers only
            // unowned ids.
            Game.C_PlayerData._Play._Data.m_Artifact.Add(cfgId, new ArtfactData(cfgId, 1));
            // The battle artifact attributes are refreshed before Show_AllDamage, which reads
            // m_Att_Artifact from the same battle data.
            Game.C_TempData.Battle.C_ArtifactUpData();
            Game.C_PlayerData._Play._SavePlayData();
            Show_NewArtifact();
            Show_AllDamage();
            Show_Artifact(cfgId);
        }

        private void Show_Artifact(int cfgId)
        {
            var item = Instantiate(ArtifactPrefeb);
            item.SetParent(Tre_Content);
            // The scale is reset after parenting so the item shows at its normal size inside the
            // content.
            item.localScale = Vector3.one;
            item.GetComponent<UI_ArtfactData_Item>().Show_Item(cfgId, 0);
        }


        private void Show_Runes()
        {
            Runes.text = Function_World.ShowDoubleVal(Game.C_PlayerData._Play._Data.m_Runes, true);
        }

        private void Show_AllDamage()
        {
            double allDamage = Game.C_TempData.Battle.m_Att_Artifact[(int)Enum_Battle_Att.B_AllDamage];
            AllDamage.text = Function_World.ShowAttVal(Enum_Battle_Att.B_AllDamage, allDamage);
        }

        private void Show_NewArtifact()
        {
            // The offer panel is hidden once the owned count reaches the configured total, and
            // nothing here shows it again. The button state and the price are still updated below.
            if (Game.C_PlayerData._Play._Data.m_Artifact.Count >= Game.C_CfgData.DataCfg_Setting[14].Val)
            {
                ShowNewArtifact.gameObject.SetActive(false);
            }

            if (Game.C_PlayerData._Play._Data.m_Runes < Function_World.Artfact_New())
            {
                Btn_NewArtifact.interactable = false;
            }
            else
            {
                Btn_NewArtifact.interactable = true;
            }

            Cost_NewArtifact.text = Function_World.ShowDoubleVal(Function_World.Artfact_New(), true);
        }
    }
}
