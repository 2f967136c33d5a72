using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
    /// <summary>
    /// Runs a popup that shows a configured description together with a gold amount. After an ad,
    /// or an ad pass, it sends the world event named in the config. A SeletFairy message sets Id,
    /// which selects the DataCfg_SeletFairy entry used both for the text and for the event. The
    /// form sets Battle.AdsId to 1 before any ad and acts on the shared "AdsFinish" message only
    /// while that id is still 1. Btn_Exit closes the form without sending anything.
    /// </summary>
    public class UIBattle_SeletFairy : BaseUIForm
    {
        public Text Das;
        private int Id;

        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.PopUp;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.HalfLucecy;//this窒継象砿扨五

            Game.C_Localization._AllBulitText(gameObject);

            RigisterButtonObjectEvent("Btn_OK", p => {
                ShowAds();
            });
            RigisterButtonObjectEvent("Btn_Exit", p => {
                Game.C_UI._CloseUIForms(UIConst.UIBattle_SeletFairy);
            });


            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.SeletFairy, p=>{
                if(p.Key== "SeletFairy")
                {
                    Id = (int)p.Values;
                    showFairy();
                }
            });

            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.Ads, p => {
                if (p.Key == "AdsFinish")
                {
                    GetAdsAward();
                }
            });

        }


        void showFairy()
        {
            // The amount inserted into the text is the return value of C_Gold_Get(500, true,
            // false), formatted by ShowDoubleVal.
            Game.C_Localization.BulitText(Das, Game.C_CfgData.DataCfg_SeletFairy[Id].Das,new string[] { Function_World.ShowDoubleVal(Game.C_PlayerData._World._Data.C_Gold_Get(500, true, false)) });
        }

        void ShowAds()
        {
            if (Game.C_GameAds._TryAdsReady())
            {
                Game.C_TempData.Battle.AdsId = 1;
                //峈簞
                if (Game.C_GameAds._TryAdsPass())
                {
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

        void GetAdsAward()                  //瑞数数据堐虴
        {
            // An "AdsFinish" from an ad requested by another form leaves AdsId set to a different
            // value, so it is ignored here.
            if (Game.C_TempData.Battle.AdsId == 1)
            {
                Game.C_MsgEvent.SendMessage(EnumEvenKey.WorldEven, new EvenK_V("WorldEven", Game.C_CfgData.DataCfg_SeletFairy[Id].WorldEvenId));


                Game.C_UI._CloseUIForms(UIConst.UIBattle_SeletFairy);
            }
        }

    }
}
