/*
 * Runs world events from configuration. An event id arriving on the WorldEven channel passes
 * through a random roll to one config entry, and that entry's WorldEvenId selects an effect.
 * Effects include granting mana, gold or gems, changing board pieces through MazeManager messages,
 * levelling a follower, offering a fairy, or mailing an item. The fairy path picks a candidate
 * under level and pick-count limits, updates the counters, then either re-enters the roll with the
 * fairy's linked event or opens a selection form.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
    public class WorldEven_Manager:MonoBehaviour
    {
        private void Awake()
        {
            // The payload's Values is cast to an int and used as the World_Even config id.
            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.WorldEven, (EvenK_V p) =>
            {
                WorldEvenCfg((int)p.Values);
            });
        }

        private void WorldEvenCfg(int id)
        {
            Cfg_World_Even evenCfg = Game.C_CfgData.DataCfg_World_Even[id];
            // Random.Range with floats includes both ends, so Rand is the chance of switching to
            // the linked EvenId. With Rand 0.3, a roll of 0.2 runs EvenId and a roll of 0.7 runs
            // the entry's own Id. A Rand of 1 or more always switches, and a negative Rand never
            // does.
            if (evenCfg.Rand >= Random.Range(0f,1f))
            {
                SeedWorldEven(evenCfg.EvenId);
            }
            else
            {
                SeedWorldEven(evenCfg.Id);
            }
        }

        private void SeedWorldEven(int id)
        {
            Cfg_World_Even evenCfg = Game.C_CfgData.DataCfg_World_Even[id];
            // Type 1, and any value without a case, does nothing; each other case reads Val,
            // DicKey or DicVal from the same entry.
            switch (evenCfg.WorldEvenId)
            {
                case 1:
                    break;
                //选择精灵
                case 2:
                    SeletFairy();
                    break;
                //增加法力值
                case 3:
                    Game.C_PlayerData._World._Data.C_Mana_Get(evenCfg.Val);
                    break;
                //增加钻石
                case 4:
                    Game.C_PlayerData._Play._Data.C_Gem_Get(evenCfg.Val);
                    break;
                //增加金币
                case 5:
                    Game.C_PlayerData._World._Data.C_Gold_Get(evenCfg.Val, false, false);
                    break;
                //增加符石
                case 6:
                    Game.C_PlayerData._Play._Data.C_Runes_Get(evenCfg.Val);
                    break;
                //获得新英雄
                case 10:
                    Game.C_PlayerData._World._Data.GetNewHero(evenCfg.Val);
                    break;
                //剧情完成
                case 11:
                    Game.C_PlayerData._World._Data.m_Level.StroyFinish(evenCfg.Val);
                    break;
                //英雄获得
                case 12:
                    Game.C_PlayerData._Play._Data.m_HeroGetId = evenCfg.Val;
                    break;
                //随机勇气，智慧
                case 13:
                    Game.C_PlayerData._Play._Data.m_HeroPowerUp.Add(1);
                    Game.C_PlayerData._Play._Data.m_HeroPowerUp.Add(11);
                    break;
                //回去调整
                case 14:
                    Game.C_UI._ShowUIForms("04_UIPrefab/04_Battle/UIBattle_GoBack");
                    Game.C_MsgEvent.SendMessage(EnumEvenKey.UI, new EvenK_V("UIBattle_GoBack", 0));
                    // Besides opening the go-back form and naming it on the UI channel, this case
                    // pauses the battle.
                    Game.C_TempData.Battle.Pause = true;
                    break;
                //接收邮件物品
                case 20:
                    Dictionary<int, int> dicItem = new Dictionary<int, int>();
                    dicItem.Add(evenCfg.DicKey, evenCfg.Val);
                    AddMail(dicItem);
                    break;
                //增加属性
                case 21:
                    Game.C_PlayerData._World._Data.m_World_Att[evenCfg.DicKey] += evenCfg.DicVal;
                    break;
                //棋盘增加
                case 30:
                    Game.C_MsgEvent.SendMessage(EnumEvenKey.MazeManager, new EvenK_V("ChessAdd", evenCfg.Val));
                    break;
                //棋盘掉落
                case 31:
                    Game.C_MsgEvent.SendMessage(EnumEvenKey.MazeManager, new EvenK_V("ChessNumLose", evenCfg.Val));
                    break;
                //棋子升级
                case 32:
                    Game.C_MsgEvent.SendMessage(EnumEvenKey.MazeManager, new EvenK_V("ChessUp", evenCfg.Val));
                    break;
                //棋子随机升级
                case 33:
                    // Integer Random.Range excludes its upper bound, so the count is 1 to Val
                    // inclusive. Val 3 gives 1, 2 or 3; Val 0 gives Range(1, 1), which returns 1.
                    int upNum = Random.Range(1, evenCfg.Val+1);
                    Game.C_MsgEvent.SendMessage(EnumEvenKey.MazeManager, new EvenK_V("ChessUpNum",upNum));
                    break;
                //boss时间增加
                case 34:
                    Game.C_MsgEvent.SendMessage(EnumEvenKey.WorldLevel, new EvenK_V("BossTimeAdd", evenCfg.Val));
                    break;
                //战斗角色升级
                case 35:
                    // Picks a random follower key, raises that follower's level by 1 to Val, then
                    // sends the id on HeroUpData.
                    int heroId = Game.C_RandSeed.RandomDic<HeroData>(Game.C_PlayerData._World._Data.m_Follow);
                    Game.C_PlayerData._World._Data.m_Follow[heroId].M_Level += Random.Range(1, evenCfg.Val + 1);
                    Game.C_MsgEvent.SendMessage(EnumEvenKey.HeroUpData, new EvenK_V("LevelUp", heroId));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 选择精灵
        /// </summary>
        private void SeletFairy()
        {
            List<int> fairyIds = new List<int>();
            foreach (var item in Game.C_CfgData.DataCfg_SeletFairy)
            {
                // A fairy is a candidate when its Level is 0 or less, which always passes, or when
                // it is not above the current level's m_Id.
                if (item.Value.Level <= 0 || item.Value.Level <= Game.C_PlayerData._World._Data.m_Level.m_Id)
                {
                    // A positive GameNum caps picks counted in _Play data, and a positive WorldNum
                    // caps picks counted in _World data. TryGetValue leaves picks at 0 for a fairy
                    // never picked, and a limit of zero or less means no cap.
                    if(item.Value.GameNum>0)
                    {
                        int picks = 0;
                        Game.C_PlayerData._Play._Data.m_SeletFairy.TryGetValue(item.Key, out picks);
                        if (picks>= item.Value.GameNum)
                        {
                            continue;
                        }
                    }
                    if (item.Value.WorldNum > 0)
                    {
                        int picks = 0;
                        Game.C_PlayerData._World._Data.m_SeletFairy.TryGetValue(item.Key, out picks);
                        if (picks >= item.Value.WorldNum)
                        {
                            continue;
                        }
                    }
                    // A fairy whose linked event mails key 3 is dropped when NeedMetal, given the
                    // amount already waiting in the world mailbox, returns false.
                    Cfg_World_Even worldEvenCfg = Game.C_CfgData.DataCfg_World_Even[item.Value.WorldEvenId];
                    if (worldEvenCfg.WorldEvenId == 20 && worldEvenCfg.DicKey == 3)
                    {
                        int mailed = 0;
                        Game.C_PlayerData._World._Data.m_MailBox.TryGetValue(3, out mailed);
                        if (!Function_World.NeedMetal(false, mailed, 0))
                        {
                            continue;
                        }
                    }
                    // Stores the config's Id, not the dictionary key; the lookups below index
                    // DataCfg_SeletFairy with it, so the two must match.
                    fairyIds.Add(item.Value.Id);
                }
            }
            int fairyId = Game.C_RandSeed.Array_RandSelet(fairyIds, false)[0];
            // Counters rise at selection time, before any form is shown, in each scope whose limit
            // is positive, matching the checks above.
            if (Game.C_CfgData.DataCfg_SeletFairy[fairyId].GameNum>0)
            {
                if (Game.C_PlayerData._Play._Data.m_SeletFairy.ContainsKey(fairyId))
                {
                    Game.C_PlayerData._Play._Data.m_SeletFairy[fairyId] += 1;
                }
                else
                {
                    Game.C_PlayerData._Play._Data.m_SeletFairy.Add(fairyId, 1);
                }
            }
            if (Game.C_CfgData.DataCfg_SeletFairy[fairyId].WorldNum > 0)
            {
                if (Game.C_PlayerData._World._Data.m_SeletFairy.ContainsKey(fairyId))
                {
                    Game.C_PlayerData._World._Data.m_SeletFairy[fairyId]+=1;
                }
                else
                {
                    Game.C_PlayerData._World._Data.m_SeletFairy.Add(fairyId, 1);
                }
            }
            // With Ads at 0, the linked event runs at once through WorldEvenCfg, so it gets its
            // own Rand roll. Otherwise the selection form opens and receives the fairy id on the
            // SeletFairy channel.
            if (Game.C_CfgData.DataCfg_SeletFairy[fairyId].Ads==0)
            {
                WorldEvenCfg(Game.C_CfgData.DataCfg_SeletFairy[fairyId].WorldEvenId);
            }
            else
            {
                Game.C_UI._ShowUIForms("04_UIPrefab/04_Battle/UIBattle_SeletFairy");
                Game.C_MsgEvent.SendMessage(EnumEvenKey.SeletFairy, new EvenK_V("SeletFairy", fairyId));
            }
        }

        /// <summary>
        /// 奖励物品
        /// </summary>
        /// <param name="dicItem"></param>
        private void AddMail(Dictionary<int, int> dicItem)
        {
            // The break at the bottom ends the loop once an entry is stored, so at most one entry
            // is stored per call; a continue moves on to the next entry.
            foreach (var item in dicItem)
            {
                // Key 3 is stored only if NeedMetal accepts the waiting amount plus this one: with
                // 2 waiting and Val 1, it is asked about 3.
                if (item.Key == 3)
                {
                    int metal = 0;
                    Game.C_PlayerData._World._Data.m_MailBox.TryGetValue(item.Key, out metal);
                    metal += item.Value;
                    if (!Function_World.NeedMetal(true, metal,0))
                    {
                        continue;        
                    }
                    else
                    {
                        Game.C_UI._ShowItem(new Vector2(0, 500), "Metal");
                    }
                }
                else if(item.Key == 4)
                {
                    // Key 4 is refused once pending hero mail plus current followers reach setting
                    // 12's Val. With that Val at 5, 2 pending and 3 following give 5, so the item
                    // is skipped.
                    int hero = 0;
                    Game.C_PlayerData._World._Data.m_MailBox.TryGetValue(item.Key, out hero);
                    hero += Game.C_PlayerData._World._Data.m_Follow.Count;
                    if (hero >= Game.C_CfgData.DataCfg_Setting[12].Val)
                    {
                        continue;
                    }
                    else
                    {
                        Game.C_UI._ShowItem(new Vector2(0, 500), "Hero");
                    }
                }
                else if (item.Key == 5)
                {
                    int grail = 0;
                    Game.C_PlayerData._World._Data.m_MailBox.TryGetValue(item.Key, out grail);
                    // Key 5 is kept to one: any grail already in the world mailbox causes the new
                    // one to be skipped.
                    if (grail >=1)
                    {
                        continue;
                    }
                    else
                    {
                        Game.C_UI._ShowItem(new Vector2(0, 500), "Grail");
                    }
                }
                // Keys 3, 4 and 5 accumulate in the world data mailbox; every other key goes to
                // the _Play data mailbox, added to any existing count.
                if (item.Key == 3 || item.Key == 4 || item.Key == 5)
                {
                    if (Game.C_PlayerData._World._Data.m_MailBox.ContainsKey(item.Key))
                    {
                        Game.C_PlayerData._World._Data.m_MailBox[item.Key] += item.Value;
                    }
                    else
                    {
                        Game.C_PlayerData._World._Data.m_MailBox.Add(item.Key, item.Value);
                    }
                }
                else
                {
                    if (Game.C_PlayerData._Play._Data.m_MailBox.ContainsKey(item.Key))
                    {
                        Game.C_PlayerData._Play._Data.m_MailBox[item.Key] += item.Value;
                    }
                    else
                    {
                        Game.C_PlayerData._Play._Data.m_MailBox.Add(item.Key, item.Value);
                    }
                }
                break;
            }
            // The mailbox announcement is sent even when every entry was skipped.
            Game.C_MsgEvent.SendMessage(EnumEvenKey.ItemMailBox, new EvenK_V("Show", 0));
        }
    }
}
