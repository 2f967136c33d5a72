using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
    /// <summary>
    /// Runs a popup that shows the reward for leaving a level and grants it, either at the base
    /// amount or at ten times that amount after an ad. Start calls ShowAward once. ShowAward
    /// computes MonsterKill from the level time and the number of followers, and both grant paths
    /// reuse that value. The form shares the "AdsFinish" message with other forms, and it acts on
    /// the message only while Battle.AdsId is 0.
    /// </summary>
    public class UIBattle_OutAward : BaseUIForm
    {
        public Text OutDes;
        public Text GoldNum;
        public Text MonsterKill_Text;

        private int MonsterKill;




        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.PopUp;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.HalfLucecy;//this窒継象砿扨五

            Game.C_Localization._AllBulitText(gameObject);

            RigisterButtonObjectEvent("Btn_Get", p => {
                GetAward();
            });

            RigisterButtonObjectEvent("Btn_AdsGet", p => {
                ShowAds();
            });

            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.Ads, p => {
                if (p.Key == "AdsFinish")
                {
                    GetAdsAward();
                }
            });
        }

        private void Start()
        {
            ShowAward();
        }

        /// <summary>
        /// 鞫刻汒張跡隙
        /// </summary>
        public void ShowAward()
        {

            // TimeSpan(0,0,s) reads GetTime_Level as seconds. hours is the truncated TotalHours,
            // so it keeps counting past 24, and minutes is the 0–59 part. For example, 3725 s
            // becomes "1" and "2".
            var timeSpan = new System.TimeSpan(0,0,Game.C_Time.GetTime_Level);
            var hours = ((int)timeSpan.TotalHours).ToString();
            var minutes = timeSpan.Minutes.ToString();
            string[] OutDes_Text = {hours,minutes};
            Game.C_Localization.BulitText(OutDes, 161, OutDes_Text);
            // MonsterKill is time × follower count / 900, rounded down, with a floor of 1. For
            // example, 1800 s with 3 followers gives 6, while 100 s with 2 followers gives 0.22,
            // which becomes 0 and is raised to 1.
            MonsterKill = Mathf.Max(1, (int)((Game.C_Time.GetTime_Level * Game.C_PlayerData._World._Data.m_Follow.Count) / 900f));
            string[] MonsterKill_Args = { MonsterKill.ToString() };
            Game.C_Localization.BulitText(MonsterKill_Text, 162, MonsterKill_Args);
            // Here the return value of C_Gold_Get is displayed; GetAward later passes the same
            // MonsterKill with false as the second argument.
            GoldNum.text = Function_World.ShowDoubleVal(Game.C_PlayerData._World._Data.C_Gold_Get(MonsterKill, true, true));
        }

        public void ShowAds()
        {
            if (Game.C_GameAds._TryAdsReady())
            {
                // AdsId 0 marks this form as the one that requested the ad; UIBattle_SeletFairy
                // uses 1, and each form checks the id on "AdsFinish".
                Game.C_TempData.Battle.AdsId = 0;
                //峈簞
                if (Game.C_GameAds._TryAdsPass())
                {
                    // When _TryAdsPass is true, the reward is granted at once and no ad is shown.
                    GetAdsAward();
                }
                else
                {
                    Game.C_GameAds._ShowAds();
                }
            }
            else
            {
                Game.C_UI._ShowTip(313);
            }
        }

        public void GetAdsAward()                  //瑞数数据堐虴
        {
            if (Game.C_TempData.Battle.AdsId == 0)
            {
                // The ad reward is ten times the base, so MonsterKill 6 grants 60 in this call.
                Game.C_PlayerData._World._Data.C_Gold_Get(MonsterKill * 10, false, true);
                Game.C_UI._CloseUIForms(UIConst.UIBattle_OutAward);

                Game.C_PlayerData._World._SaveWorldSaveData();
            }
        }

        public void GetAward()              //堐虴
        {
            Game.C_PlayerData._World._Data.C_Gold_Get(MonsterKill, false, true);
            Game.C_UI._CloseUIForms(UIConst.UIBattle_OutAward);
            Game.C_PlayerData._World._SaveWorldSaveData();
        }
    }
}
