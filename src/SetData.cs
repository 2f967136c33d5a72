/*
 * Stores player details and game settings in Unity PlayerPrefs, with one key per property named
 * after the property. Every setter writes its key and calls PlayerPrefs.Save straight away, and
 * every getter reads straight from PlayerPrefs, so the class keeps no fields. Booleans are stored
 * as 0 or 1 and read back as false for 0 and true for anything else, while an unset key reads as
 * 0, false or an empty string. The constructor treats an empty FirstLogonTime as a first run and
 * resets all stored preferences to defaults.
 */
using UnityEngine;
using System;

namespace RenroRex
{
    /// <summary>
    /// 永久化数据
    /// </summary>
    public class SetData
    {
        /// <summary>
        /// IniSetData calls PlayerPrefs.DeleteAll, so constructing this on a first run also removes
        /// any keys written by other code before it.
        /// </summary>
        public SetData()
        {
            if (string.IsNullOrEmpty(FirstLogonTime) == true)
            {
                IniSetData();
            }
        }

        public void IniSetData()
        {
            // DeleteAll runs first so the defaults written after it are kept; moving it later
            // would erase them.
            PlayerPrefs.DeleteAll();
            // One DateTime value feeds both times, so on a fresh start FirstLogonTime and
            // LastLogonTime hold equal strings in the current culture's format.
            DateTime date = DateTime.Now;
            this.LastLogonTime = date.ToString();
            this.FirstLogonTime = date.ToString();
            // Every setting is written out, because an unset bool key would read as false.
            IniOtherData();
        }
        #region 玩家数据
        /// <summary>
        /// 国家
        /// </summary>
        public int Nation
        {
            get
            {
                // GetInt returns 0 for a key that was never written.
                return PlayerPrefs.GetInt("Nation");
            }
            set
            {
                PlayerPrefs.SetInt("Nation", value);
                PlayerPrefs.Save();
            }
        }
        /// <summary>
        /// 玩家姓名
        /// </summary>
        public string PLayerName
        {
            get
            {
                // An unset name reads as an empty string.
                return PlayerPrefs.GetString("PLayerName");
            }
            set
            {
                PlayerPrefs.SetString("PLayerName", value);
                PlayerPrefs.Save();
            }
        }
        /// <summary>
        /// 第一次登录的时间
        /// </summary>
        public string FirstLogonTime
        {
            get
            {
                // Empty here means no first-run setup has been done, which is what the constructor
                // checks.
                return PlayerPrefs.GetString("FirstLogonTime");
            }
            set
            {
                PlayerPrefs.SetString("FirstLogonTime", value);
                PlayerPrefs.Save();
            }
        }
        /// <summary>
        /// 最近登陆时间
        /// </summary>
        public string LastLogonTime
        {
            get
            {
                // Holds DateTime.ToString text, which GameTime parses back with
                // Convert.ToDateTime.
                return PlayerPrefs.GetString("LastLogonTime");
            }
            set
            {
                PlayerPrefs.SetString("LastLogonTime", value);
                PlayerPrefs.Save();
            }
        }
        #endregion

        #region 游戏设置
        /// <summary>
        /// 初始化其他数据
        /// </summary>
        void IniOtherData()
        {
            // Music starts off and Sound on, and each assignment triggers its own
            // PlayerPrefs.Save.
            Music = false;
            Sound = true;
            LetterCount = true;

            HitDamageShow = true;
            NormalDamageShow = true;
            GoldGetShow = true;
            BossShow = true;

            // CameraSnake defaults on and HeroShadow off, and the language is picked last from the
            // system language.
            CameraSnake = true;
            HeroShadow = false;
            IniLanguage();
        }
        void IniLanguage()
        {
            // Only Chinese, ChineseSimplified, ChineseTraditional, French, German, Japanese,
            // Korean, Russian and Spanish map to their own language; every other system language,
            // whether listed or caught by default, maps to English. For example,
            // SystemLanguage.Italian gives English, while both Chinese and ChineseSimplified give
            // Enum_Language.Chinese.
            switch (Application.systemLanguage)
            {
                case SystemLanguage.Afrikaans:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Arabic:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Basque:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Belarusian:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Bulgarian:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Catalan:
                    Language = Enum_Language.English;
                    break;
                // Generic Chinese is treated the same as ChineseSimplified.
                case SystemLanguage.Chinese:
                    Language = Enum_Language.Chinese;
                    break;
                case SystemLanguage.Czech:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Danish:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Dutch:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.English:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Estonian:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Faroese:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Finnish:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.French:
                    Language = Enum_Language.French;
                    break;
                case SystemLanguage.German:
                    Language = Enum_Language.German;
                    break;
                case SystemLanguage.Greek:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Hebrew:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Hungarian:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Icelandic:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Indonesian:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Italian:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Japanese:
                    Language = Enum_Language.Japanese;
                    break;
                case SystemLanguage.Korean:
                    Language = Enum_Language.Korean;
                    break;
                case SystemLanguage.Latvian:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Lithuanian:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Norwegian:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Polish:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Portuguese:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Romanian:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Russian:
                    Language = Enum_Language.Russian;
                    break;
                case SystemLanguage.SerboCroatian:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Slovak:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Slovenian:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Spanish:
                    Language = Enum_Language.Spanish;
                    break;
                case SystemLanguage.Swedish:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Thai:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Turkish:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Ukrainian:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Unknown:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.Vietnamese:
                    Language = Enum_Language.English;
                    break;
                case SystemLanguage.ChineseSimplified:
                    Language = Enum_Language.Chinese;
                    break;
                case SystemLanguage.ChineseTraditional:
                    // ChineseTraditional is the only Chinese variant with its own setting.
                    Language = Enum_Language.ChineseTraditional;
                    break;
                // Catches system languages not listed above.
                default:
                    Language = Enum_Language.English;
                    break;
            }
        }
        /// <summary>
        /// 游戏语言
        /// </summary>
        public Enum_Language Language
        {
            get
            {
                // Stored as the enum's integer; an unset key reads as 0 and is cast to whichever
                // Enum_Language member has the value 0.
                return (Enum_Language)PlayerPrefs.GetInt("Language");
            }
            set
            {
                PlayerPrefs.SetInt("Language", (int)value);
                PlayerPrefs.Save();
            }
        }
        
        public bool Music
        {
            get
            {
                // Convert.ToBoolean maps 0 to false and any non-zero int to true.
                return Convert.ToBoolean(PlayerPrefs.GetInt("Music"));
            }
            set
            {
                // Convert.ToInt32 stores true as 1 and false as 0.
                PlayerPrefs.SetInt("Music", Convert.ToInt32(value));
                PlayerPrefs.Save();
            }
        }
        /// <summary>
        /// 音效开关
        /// </summary>
        public bool Sound
        {
            get
            {
                return Convert.ToBoolean(PlayerPrefs.GetInt("Sound"));
            }
            set
            {
                PlayerPrefs.SetInt("Sound", Convert.ToInt32(value));
                PlayerPrefs.Save();
            }
        }
        /// <summary>
        /// 震动开关
        /// </summary>
        public bool LetterCount
        {
            get
            {
                // Read and written under the key LetterCount, which IniOtherData sets to true.
                return Convert.ToBoolean(PlayerPrefs.GetInt("LetterCount"));
            }
            set
            {
                PlayerPrefs.SetInt("LetterCount", Convert.ToInt32(value));
                PlayerPrefs.Save();
            }
        }
        /// <summary>
        /// 暴击特效
        /// </summary>
        public bool HitDamageShow
        {
            get
            {
                // Each toggle from here on follows the same 0/1 pattern under a key equal to its
                // property name.
                return Convert.ToBoolean(PlayerPrefs.GetInt("HitDamageShow"));
            }
            set
            {
                PlayerPrefs.SetInt("HitDamageShow", Convert.ToInt32(value));
                PlayerPrefs.Save();
            }
        }
        /// <summary>
        /// 普通特效
        /// </summary>
        public bool NormalDamageShow
        {
            get
            {
                return Convert.ToBoolean(PlayerPrefs.GetInt("NormalDamageShow"));
            }
            set
            {
                PlayerPrefs.SetInt("NormalDamageShow", Convert.ToInt32(value));
                PlayerPrefs.Save();
            }
        }
        /// <summary>
        /// 飘金币
        /// </summary>
        public bool GoldGetShow
        {
            get
            {
                return Convert.ToBoolean(PlayerPrefs.GetInt("GoldGetShow"));
            }
            set
            {
                PlayerPrefs.SetInt("GoldGetShow", Convert.ToInt32(value));
                PlayerPrefs.Save();
            }
        }
        /// <summary>
        /// 怪物特效
        /// </summary>
        public bool BossShow
        {
            get
            {
                return Convert.ToBoolean(PlayerPrefs.GetInt("BossShow"));
            }
            set
            {
                PlayerPrefs.SetInt("BossShow", Convert.ToInt32(value));
                PlayerPrefs.Save();
            }
        }
        /// <summary>
        /// 镜头震动
        /// </summary>
        public bool CameraSnake
        {
            get
            {
                // The key is spelled CameraSnake; changing the string would make existing saves
                // read as false.
                return Convert.ToBoolean(PlayerPrefs.GetInt("CameraSnake"));
            }
            set
            {
                PlayerPrefs.SetInt("CameraSnake", Convert.ToInt32(value));
                PlayerPrefs.Save();
            }
        }
        /// <summary>
        /// 主角的阴影
        /// </summary>
        public bool HeroShadow
        {
            get
            {
                // An unset key reads false, the same value IniOtherData writes as the default.
                return Convert.ToBoolean(PlayerPrefs.GetInt("HeroShadow"));
            }
            set
            {
                PlayerPrefs.SetInt("HeroShadow", Convert.ToInt32(value));
                PlayerPrefs.Save();
            }
        }
        #endregion
    }
}
