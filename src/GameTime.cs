/*
 * Singleton that keeps LastLogonTime current and measures offline time. Update advances the stored
 * time about every 60 seconds and broadcasts a GameTime message, and IniLevelTime turns the gap
 * since the stored time into seconds.
 */
using System;
using UnityEngine;

namespace RenroRex
{
    /// <summary>
    /// 游戏内 时间管理
    /// </summary>
    public class GameTime : Singleton<GameTime>
    {
        // 获取的时间
        public int GetTime_Level;

        float elapsed;
        void Update()
        {
            // elapsed adds up frame time, so the first frame at or past 60 seconds fires and
            // resets it.
            if (elapsed >= 60)
            {
                elapsed = 0;
                // 如果上次的大于，现在的
                if (Convert.ToDateTime(Game.C_SetData.LastLogonTime) < DateTime.Now)
                {
                    Game.C_SetData.LastLogonTime = DateTime.Now.ToString();
                }
                Game.C_MsgEvent.SendMessage(EnumEvenKey.GameTime, new EvenK_V("UpDataTime", 0));
            }
            else
            {
                elapsed += Time.deltaTime;
            }
        }
        /// <summary>
        /// 初始化 关卡时间
        /// </summary>
        public void IniLevelTime()
        {
            // A stored time in the future returns early and leaves GetTime_Level and LastLogonTime
            // unchanged.
            if (Convert.ToDateTime(Game.C_SetData.LastLogonTime) > DateTime.Now)
            {
                return;
            }

            TimeSpan away = DateTime.Now - Convert.ToDateTime(Game.C_SetData.LastLogonTime);
            Game.C_SetData.LastLogonTime = DateTime.Now.ToString();

            // Capped at 86400 seconds (24 hours); for example, 2 hours away gives 7200.
            GetTime_Level = Mathf.Min((int)away.TotalSeconds, 86400);
            Debug.Log("离线时间秒=" + GetTime_Level);
        }
    }
}
