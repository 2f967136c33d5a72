/*
 * Puts rewarded video ads behind checks keyed on Game.GameMod. Only modes 0 and 3 register with
 * Unity Ads and show real ads. For the pass check, mode 2 always passes, mode 1 never does, and
 * any other mode asks PlayerData about purchase 0. Callers check _TryAdsReady and then call
 * _ShowAds. A finished video is broadcast as an "AdsFinish" message on the Ads channel, while a
 * failed or skipped one shows a tip.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace RenroRex
{
    //1. 继承 IUnityAdsListener
    public class GameAds : Singleton<GameAds>, IUnityAdsListener
    {


        
        //2. 当点击时是否 “Try”成功
        public bool _TryAdsReady()
        {
            // Outside the ad modes no placement is needed, so this reports ready.
            if (Game.GameMod == 0 || Game.GameMod == 3)
            {
                if (Advertisement.IsReady("rewardedVideo"))
                {
                    return true;
                }
                return false;
            }
            return true;
        }
        //3. 是否通过：调用广告后，对应的金额是否足够
        public bool _TryAdsPass()
        {
            if (Game.GameMod == 1)
            {
                return false;
            }
            else if (Game.GameMod == 2)
            {
                return true;
            }
            else
            {
                // Reached for modes 0, 3 and any value other than 1 or 2.
                return Game.C_PlayerData._Play._AppBuyIdTry(0);
            }
        }
        //4. 执行广告
        public void _ShowAds()
        {
            // Does nothing when the placement is not ready, and then no callback or message
            // follows.
            if (Game.GameMod == 0 || Game.GameMod == 3)
            {
                if (Advertisement.IsReady("rewardedVideo"))
                {
                    Advertisement.Show("rewardedVideo");
                }
                
            }
        }
        /// <summary>
        /// This empty override stops the Singleton base Awake from running, so this object is
        /// neither kept across scene loads nor destroyed as a duplicate there.
        /// </summary>
        public override void Awake()
        {
        }
        public void Start()
        {
            
            iniAds();
        }
        private void iniAds()
        {
            if (Game.GameMod == 3 || Game.GameMod == 0)
            {
                // The listener is added before initializing so the callbacks below receive the
                // events.
                Advertisement.AddListener(this);
                Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
            } 
        }
        //5. 接收到广告初始化完成的消息
        public void OnUnityAdsReady(string placementId)
        {
           
            Debug.Log("OnUnityAdsReady");

        }
        //6. 当广告播放出错时
        public void OnUnityAdsDidError(string message)
        {
            Debug.Log("OnUnityAdsDidError");
        }
        //7. 当广告开始播放时，
        public void OnUnityAdsDidStart(string placementId)
        {
            Debug.Log("OnUnityAdsDidStart");

        }
        //8. 当广告播放结束时
        public void OnUnityAdsDidFinish(string placementId, ShowResult showResult)
        {
            
            switch (showResult)
            {
                default:
                    break;
                case ShowResult.Failed:
                    Debug.Log("Failed");
                    Game.C_UI._ShowTip(314);
                    break;
                case ShowResult.Skipped:
                    Debug.Log("Skipped");
                    Game.C_UI._ShowTip(315);
                  
                    break;
                case ShowResult.Finished:
                    Debug.Log("Finished");
                    // Only a Finished result sends this; listeners on the Ads channel act on it.
                    Game.C_MsgEvent.SendMessage(EnumEvenKey.Ads, new EvenK_V("AdsFinish", 0));
  
                    break;
            }
        }

    }
}
