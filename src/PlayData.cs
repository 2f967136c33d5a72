/*
 * Holds the player's persistent profile as the struct PlaySaveData inside the PlayData manager:
 * currencies, purchases, achievements and progress lists. It is saved under "SavePlay" and read
 * back with Newtonsoft.Json. _IniPlayData either loads that data or builds a new profile with its
 * lists pre-sized, then raises the stored version to setting 10. The currency and privilege
 * methods change values, save through C_PlayerData._Play and broadcast ItemUpData. Purchase ids
 * are stored in a device-dependent encoding, and _SteamUpDataAch pushes unlocked achievements to
 * Steam.
 */
using System;
using UnityEngine;
using static RenroRex.Game;
using System.Collections.Generic;

namespace RenroRex
{
    /// <summary>
    /// PlaySaveData is a struct, so methods such as C_Runes_Cost change the copy they are called on
    /// but save C_PlayerData._Play._Data; call them through that field directly, or the saved data
    /// will not include the change.
    /// </summary>
    [System.Serializable]
    public struct PlaySaveData
    {
        public int m_Version;
        //购物商城已经购买的商品ID
        public List<int> _AppBuyShop;

        //已经解锁的成就
        public List<int> _UnLockAchieve;

        //剧情触发保存
        public List<int> m_Story;

        //存档红点
        public List<int> m_RedTip;
        //新手保存
        public List<int> m_NewPlayer;

        //英雄升级帮助
        public List<int> m_HeroPowerUp;

        //邮箱
        public Dictionary<int, int> m_MailBox;
        //技能Buff临时存储
        public Dictionary<int, float> m_SkillBuffTime;
        //学识点行动点等特权物品
        public Dictionary<int, int> m_Privilege_Item;
        //神器
        public Dictionary<int, ArtfactData> m_Artifact;
        //精灵
        public Dictionary<int, int> m_SeletFairy;

        //卢恩
        public double m_Runes;

        //钻石
        public int m_Gem;
        //棋子抽卡下标
        public int m_HeroGetId;
        //回档礼包只能送对应礼包数量次
        public List<int> m_Return;

        //历最高层数多两层送广告解锁
        public List<int> m_LevelMax;
        /// <summary>
        /// Lifetime totals: only the Get methods add to them, and the Cost methods compare the
        /// balance against them.
        /// </summary>
        public double m_SumRunes;
        public int m_SumGem;

        //花掉卢恩
        public void C_Runes_Cost(double val)
        {
            // The cost is subtracted as given, with no check against the current balance.
            m_Runes -= val;
            C_PlayerData._Play._SavePlayData();
            C_MsgEvent.SendMessage(EnumEvenKey.ItemUpData, new EvenK_V("CostRunes", 0));
            // Each Get raises the balance and the total by the same amount, so with non-negative
            // costs the balance stays at or below the total; a balance above 1.1 times the total,
            // for example 1200 against 1000, sets the world level id back to 1.
            if (m_Runes > m_SumRunes * 1.1f)
            {
                C_PlayerData._World._Data.m_Level.m_Id = 1;
            }
        }

        //获得卢恩
        public void C_Runes_Get(double val)
        {
            m_Runes += val;
            m_SumRunes += val;
            // Index 3 exists for new saves, which start with ten red-tip entries; it is set on
            // every rune gain and announced by the RedTip event below.
            m_RedTip[3] = 1;
            C_PlayerData._Play._SavePlayData();
            C_UI._ShowAtt(Vector2.zero, 1104, val);
            C_UI._ShowItem(Vector2.zero, "Runes");
            C_MsgEvent.SendMessage(EnumEvenKey.ItemUpData, new EvenK_V("GetRunes", 0));
            C_MsgEvent.SendMessage(EnumEvenKey.RedTip, new EvenK_V("RedTip", 0));
        }
        //花掉钻石
        public void C_Gem_Cost(int val)
        {
            m_Gem -= val;
            C_PlayerData._Play._SavePlayData();
            C_MsgEvent.SendMessage(EnumEvenKey.ItemUpData, new EvenK_V("CostGem", 0));
            // Same check as for runes but without the 10% margin: any balance above the lifetime
            // gem total sets the world level id back to 1.
            if (m_Gem > m_SumGem)
            {
                C_PlayerData._World._Data.m_Level.m_Id = 1;
            }
        }
        //花掉特权物品
        public void C_Privilege_Cost(int id, int val)
        {
            // The indexer reads before it writes, so an id not yet in m_Privilege_Item throws
            // KeyNotFoundException rather than starting from 0; the same holds in C_Privilege_Get.
            C_PlayerData._Play._Data.m_Privilege_Item[id] -= val;
            C_PlayerData._Play._SavePlayData();
            C_MsgEvent.SendMessage(EnumEvenKey.ItemUpData, new EvenK_V("Privilege_Item", 0));
        }
        //获得特权物品
        public void C_Privilege_Get(int id, int val)
        {
            C_PlayerData._Play._Data.m_Privilege_Item[id] += val;
            C_PlayerData._Play._SavePlayData();
            C_MsgEvent.SendMessage(EnumEvenKey.ItemUpData, new EvenK_V("Privilege_Item", 0));
        }

        //获得钻石
        public void C_Gem_Get(int val)
        {
            m_Gem += val;
            m_SumGem += val;
            C_PlayerData._Play._SavePlayData();
            C_UI._ShowAtt(Vector2.zero, 1101, val);
            C_UI._ShowItem(Vector2.zero, "Gem");
            C_MsgEvent.SendMessage(EnumEvenKey.ItemUpData, new EvenK_V("GetGem", 0));
        }



    }
    //角色数据管理
    [Serializable]
    public class PlayData
    {
        //数据保存名字
        string SaveName = "SavePlay";


        public PlaySaveData _Data;
        public void _DeletePlayData()
        {
            C_PlayerData.DestroyPersistentData(SaveName);
        }
        //存档
        public void _SavePlayData()
        {
            Debug.Log("SavePlayData");
            C_PlayerData.SavePersistentData<PlaySaveData>(SaveName, _Data);

        }
        //初始化
        public void _IniPlayData()
        {
            Debug.Log("IniPlayData");
            // Starts from an empty struct, so nothing from an earlier load survives.
            _Data = new PlaySaveData();

            if (C_PlayerData.ExistPersistentData(SaveName))
            {
                // Collections missing from the stored data stay null; only a brand-new profile
                // gets every list and dictionary created below.
                _Data = Newtonsoft.Json.JsonConvert.DeserializeObject<PlaySaveData>(C_PlayerData.LoadPersistentData(SaveName));
            }
            else
            {
                _Data._AppBuyShop = new List<int>();
                _Data._UnLockAchieve = new List<int>();
                _Data.m_Artifact = new Dictionary<int, ArtfactData>();
                _Data.m_SeletFairy = new Dictionary<int, int>();
               
                _Data.m_SkillBuffTime = new Dictionary<int, float>();
                _Data.m_Privilege_Item = new Dictionary<int, int>();
                _Data.m_Story = new List<int>();
                _Data.m_Return = new List<int>();
                _Data.m_LevelMax = new List<int>();
                _Data.m_MailBox = new Dictionary<int, int>();
                _Data.m_HeroPowerUp = new List<int>();
                _Data.m_NewPlayer = new List<int>();
                _Data.m_RedTip = new List<int>();

                // Ten zeros in each list, so indexes 0 to 9 of m_Return, m_LevelMax and m_RedTip
                // can be set without growing the lists.
                for (int i = 0; i < 10; i++)
                {
                    _Data.m_Return.Add(0);
                    _Data.m_LevelMax.Add(0);
                    _Data.m_RedTip.Add(0);
                }
                _Data.m_NewPlayer.Add(1);
                _Data.m_HeroGetId = 10;
                _Data.m_Runes = 0;
                _Data.m_Gem = 0;
                _Data.m_Story.Add(2);
                // m_Version is still 0 here, so if setting 10's Val is above 0 the version step
                // below saves the new profile a second time.
                _SavePlayData();
            }
            // Only raises the version; a stored version above setting 10's value is kept, and no
            // other data is changed.
            if (_Data.m_Version < C_CfgData.DataCfg_Setting[10].Val)
            {
                _Data.m_Version = C_CfgData.DataCfg_Setting[10].Val;
                _SavePlayData();
            }
        }
        //尝试存档里买了物品没
        public bool _AppBuyIdTry(int id)
        {
            // Purchases are matched by their encoded id, so saving and testing must both go
            // through IdToSave.
            if (C_PlayerData._Play._Data._AppBuyShop.Contains(IdToSave(id)))
                return true;
            else
                return false;
        }
        //如果没购买存档对应物品
        public void _AppBuyIdSave(int id)
        {
            int SaveId = IdToSave(id);
            // Skipping ids already present keeps the list free of duplicates and avoids a save
            // when nothing changed.
            if (!_Data._AppBuyShop.Contains(SaveId))
            {
                _Data._AppBuyShop.Add(SaveId);
                _SavePlayData();
            }
        }
        //购买ID转换存档ID
        private int IdToSave(int id)
        {
            // Rows are chosen by purchase id, so id must be 0 to 8 whenever the device identifier
            // is used.
            int[,] RanArray = new int[,] {
                { 1, 5, 12, 7 }
                , { 14, 2, 6, 8 }
                , { 5, 13, 7, 8 }
                , { 13, 2, 4, 8 }
                , { 6, 7, 11, 2 }
                , { 12, 3, 1, 9 }
                , { 4, 13, 7, 8 }
                , { 4, 11, 7, 5 }
                , { 14, 9, 2, 5 }
            };
            //随机四位数
            int add = id;
            string str1 = SystemInfo.deviceUniqueIdentifier;
            // With a device identifier of 10 characters or fewer, the stored value is just id.
            if (str1.Length > 10)
            {
                for (int i = 0; i < 4; i++)
                {
                    int val = RanArray[id, i];
                    int ranVal = str1[val];
                    // Adds the chosen character's code times 100, 1000, 10000 and 100000 for i = 0
                    // to 3; a code of 65 at i = 0 adds 6500. The result depends on the device, so
                    // a purchase saved on one device does not match the encoded id on another.
                    add += (int)Mathf.Pow(10, i + 2) * ranVal;
                }

            }
            return add;
        }
        /// <summary>
        /// Steam成就刷新
        /// </summary>
        public void _SteamUpDataAch()
        {
            // Achievements sync only while the Steam API is initialised and only in game mode 2.
            if (SteamManager.Initialized)
            {
                if (Game.GameMod == 2)
                {
                    bool upSave = false;
                    foreach (var achieveId in C_PlayerData._Play._Data._UnLockAchieve)
                    {
                        string key = "ACHIEVEMENT_";
                        string pad = "";
                        // Ids below 10 get a leading zero: 7 becomes ACHIEVEMENT_07, while 12
                        // gives ACHIEVEMENT_12.
                        if (achieveId < 10)
                        {
                            pad = "0";
                        }
                        string keyfull = key + pad + achieveId;
                        bool achieved = false;
                        Steamworks.SteamUserStats.GetAchievement(keyfull, out achieved);
                        // Only achievements that Steam does not yet report as set are set, and any
                        // one of them marks the batch for upload.
                        if (achieved == false)
                        {
                            upSave = true;
                            Steamworks.SteamUserStats.SetAchievement(keyfull);
                        }
                    }
                    if (upSave == true)
                    {
                        // StoreStats runs once after the loop, and only if something was set.
                        Steamworks.SteamUserStats.StoreStats();
                    }
                }
            }

        }
    }
}
