/*
 * Runs the main city item mailbox. It lists the mail counts from the world mailbox and the play
 * mailbox as pooled items. A "ShowItemType" message reveals one type. Type 4 goes straight to hero
 * selection. Other types queue one entry per mail, and type 3 entries must also pass Condition.
 * The queue is shown in batches of up to five at fixed positions. Each Btn_Show press alternates
 * between opening the displayed batch and showing the next one, and closes the view when the queue
 * is empty. ShowNow blocks new reveals until the view closes or a "ShowItemFinish" message
 * arrives.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
    public class UIMainCity_ItemMail : BaseUIForm
    {
        public Transform Mailplane;
        public Transform Showplane;
        public Transform Btn_Show;
        public Image BG;

        bool ShowNow = false;
        /// <summary>
        /// The batch on screen now. It is emptied after opening, and that is how openItem tells
        /// opening apart from showing the next batch.
        /// </summary>
        private List<int> showItemNow = new List<int>();

        private string MailItemPath = "15_UIItem/MailBox_Item";
        private string ItemShow_Path = "15_UIItem/ShowItem_Item";
        /// <summary>
        /// Queue of item types still to reveal, taken from the front in batches.
        /// </summary>
        private List<int> showItemData;

        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Fixed;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Pentrate;

            Game.C_Localization._AllBulitText(gameObject);

            RigisterButton("Btn_Show", openItem);

            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.ItemMailBox, p =>
            {
                if (p.Key == "Show")
                {
                    ShowMailAll();
                }
                if (p.Key == "ShowItemType")
                {
                    AddShowPlane((int)p.Values);
                }
                if (p.Key == "ShowItemFinish")
                {
                    ShowNow = false;
                }
            });
        }

        void Start()
        {
            ShowMailAll();
        }

        void ShowMailAll()
        {
            // The count is read once and child 0 is taken on every pass. This works when DeSpawn
            // moves each child out of Mailplane.
            int count = Mailplane.childCount;
            for (int j = 0; j < count; j++)
            {
                Game.C_ObjectPool.DeSpawn(Mailplane.GetChild(0));
            }

            // World mailbox entries are listed first, then play mailbox entries.
            foreach (var mail in Game.C_PlayerData._World._Data.m_MailBox)
            {
                Game.C_ObjectPool.SpawnObjByName(MailItemPath, Mailplane, Vector3.zero).GetComponent<UI_MailBox_Item>().Show_Item(mail.Key, mail.Value);
            }

            foreach (var mail in Game.C_PlayerData._Play._Data.m_MailBox)
            {
                Game.C_ObjectPool.SpawnObjByName(MailItemPath, Mailplane, Vector3.zero).GetComponent<UI_MailBox_Item>().Show_Item(mail.Key, mail.Value);
            }
        }

        void AddShowPlane(int showType)
        {
            if (ShowNow)
            {
                return;
            }
            // A hero mail is consumed through selection instead of the reveal view. The list is
            // rebuilt so the count drops.
            if (showType == 4)
            {
                openHero();
                ShowMailAll();
                return;
            }
            showItemData = new List<int>();
            // Types 3 and 5 are counted in the world mailbox, and every other type in the play
            // mailbox.
            if (showType == 3 || showType == 5)
            {
                int count = 0;
                Game.C_PlayerData._World._Data.m_MailBox.TryGetValue(showType, out count);
                for (int i = 0; i < count; i++)
                {
                    // Condition receives the index of the mail. For example, a world count of 2
                    // for type 3 calls Condition(3, 0) and Condition(3, 1), and only the passing
                    // calls add an entry.
                    if (Condition(showType, i))
                    {
                        showItemData.Add(showType);
                    }
                }
            }
            else
            {
                int count = 0;
                Game.C_PlayerData._Play._Data.m_MailBox.TryGetValue(showType, out count);
                for (int i = 0; i < count; i++)
                {
                    showItemData.Add(showType);
                }
            }
            // If nothing was queued, the view is not opened and ShowNow stays false.
            if (showItemData.Count > 0)
            {
                ShowItem();
            }
        }

        /// <summary>
        /// For type 3, a value of 1 is passed when the world mailbox also holds hero mail (key 4).
        /// A failed NeedMetal check shows tip 312. Every other type passes.
        /// </summary>
        bool Condition(int itemType, int otherNum = 0)
        {
            if (itemType == 3)
            {
                int otherHero = 0;
                if (Game.C_PlayerData._World._Data.m_MailBox.ContainsKey(4))
                {
                    otherHero = 1;
                }
                if (Function_World.NeedMetal(false, otherNum, otherHero))
                {
                    return true;
                }
                Game.C_UI._ShowTip(312);
                return false;
            }
            return true;
        }

        void ShowItem()
        {
            ShowNow = true;

            Btn_Show.gameObject.SetActive(true);
            Showplane.gameObject.SetActive(true);
            BG.enabled = true;

            int count = Showplane.childCount;
            for (int j = 0; j < count; j++)
            {
                Game.C_ObjectPool.DeSpawn(Showplane.GetChild(0));
            }
            showItemNow = new List<int>();
            // At most five are shown at a time. For example, 7 queued entries show 5 now and 2 on
            // the press after these are opened.
            int batchCount = Mathf.Min(5, showItemData.Count);

            List<Vector2> positions = new List<Vector2>();
            positions.Add(new Vector2(0f, 50f));
            positions.Add(new Vector2(-300f, 400f));
            positions.Add(new Vector2(300f, 500f));
            positions.Add(new Vector2(-300f, -400f));
            positions.Add(new Vector2(300f, -300f));
            for (int i = 0; i < batchCount; i++)
            {
                Transform item = Game.C_ObjectPool.SpawnObjByName(ItemShow_Path, Showplane, Vector3.zero);
                item.GetComponent<RectTransform>().anchoredPosition = positions[i];
                // The slot index given here is the same one later sent as the ItemShow message key
                // by openMetal and openGrail.
                item.GetComponent<UI_ShowItem_Item>().Show_Item(showItemData[i], i);
                showItemNow.Add(showItemData[i]);
            }
        }

        void openItem()
        {
            if (showItemNow.Count > 0)
            {
                for (int i = 0; i < showItemNow.Count; i++)
                {
                    switch (showItemNow[i])
                    {
                        case 3:
                            openMetal(i);
                            break;
                        case 5:
                            openGrail(i);
                            break;
                    }
                }
                // The shown batch is always the first entries of the queue, so the same number are
                // removed from the front.
                for (int i = 0; i < showItemNow.Count; i++)
                {
                    showItemData.RemoveAt(0);
                }
                showItemNow = new List<int>();
            }
            else if (showItemData.Count != 0)
            {
                ShowItem();
            }
            else
            {
                ShowNow = false;

                Btn_Show.gameObject.SetActive(false);
                Showplane.gameObject.SetActive(false);
                BG.enabled = false;
            }
            ShowMailAll();
        }

        /// <summary>
        /// The threshold is the follower count plus the hero mails minus 1. A follower qualifies
        /// when M_Medal + M_IndexId is at or below it. For example, 3 followers and 1 hero mail
        /// give a threshold of 3, so medal 1 with index 2 qualifies and medal 2 with index 2 does
        /// not.
        /// </summary>
        void openMetal(int index)
        {
            int heroMails = 0;
            Game.C_PlayerData._World._Data.m_MailBox.TryGetValue(4, out heroMails);
            int threshold = Game.C_PlayerData._World._Data.m_Follow.Count + heroMails - 1;
            List<int> candidates = new List<int>();
            foreach (var follow in Game.C_PlayerData._World._Data.m_Follow)
            {
                if (follow.Value.M_Medal + follow.Value.M_IndexId <= threshold)
                {
                    candidates.Add(follow.Value.M_CfgId);
                }
            }

            // Taking element [0] requires at least one qualifying follower.
            int key = Game.C_RandSeed.Array_RandSelet(candidates, true, 1)[0];
            Game.C_PlayerData._World._Data.m_Follow[key].HeroMetalGet();
            // The mail count is decremented, and the key is removed when it reaches zero so
            // listings skip it.
            Game.C_PlayerData._World._Data.m_MailBox[3]--;
            if (Game.C_PlayerData._World._Data.m_MailBox[3] == 0)
            {
                Game.C_PlayerData._World._Data.m_MailBox.Remove(3);
            }
            Game.C_PlayerData._World._SaveWorldSaveData();
            Game.C_MsgEvent.SendMessage(EnumEvenKey.ItemShow, new EvenK_V(index.ToString(), key));
        }

        void openHero()
        {
            // Once the follower cap in DataCfg_Setting[12] is reached, the method returns before
            // the hero mail is consumed.
            if (Game.C_PlayerData._World._Data.m_Follow.Count >= Game.C_CfgData.DataCfg_Setting[12].Val)
            {
                return;
            }

            List<int> candidates = new List<int>();
            // Candidates are hero ids 1 to m_HeroGetId that are not already followers, and at most
            // three are offered.
            for (int i = 1; i <= Game.C_PlayerData._Play._Data.m_HeroGetId; i++)
            {
                if (!Game.C_PlayerData._World._Data.m_Follow.ContainsKey(i))
                {
                    candidates.Add(i);
                }
            }

            int offerCount = Mathf.Min(candidates.Count, 3);
            List<int> offers = Game.C_RandSeed.Array_RandSelet(candidates, true, offerCount);
            Game.C_PlayerData._World._Data.m_MailBox[4]--;
            if (Game.C_PlayerData._World._Data.m_MailBox[4] == 0)
            {
                Game.C_PlayerData._World._Data.m_MailBox.Remove(4);
            }

            Game.C_TempData.Battle.Pause = true;
            Game.C_UI._ShowUIForms("04_UIPrefab/04_Battle/UIBattle_SeletHero");
            Game.C_MsgEvent.SendMessage(EnumEvenKey.SeletHero, new EvenK_V("SeletHero", offers));
        }

        void openGrail(int index)
        {
            // Sets m_Grail, the flag UIBattle_GoBack checks to show its Pass button.
            Game.C_PlayerData._World._Data.m_Grail = true;
            Game.C_PlayerData._World._Data.m_MailBox[5]--;
            if (Game.C_PlayerData._World._Data.m_MailBox[5] == 0)
            {
                Game.C_PlayerData._World._Data.m_MailBox.Remove(5);
            }
            Game.C_PlayerData._World._SaveWorldSaveData();
            Game.C_MsgEvent.SendMessage(EnumEvenKey.ItemUpData, new EvenK_V("GetGrail", 0));
            Game.C_MsgEvent.SendMessage(EnumEvenKey.ItemShow, new EvenK_V(index.ToString(), 0));
        }
    }
}
