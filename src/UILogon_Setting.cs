/*
 * Settings panel of nine on/off toggles, each backed by a boolean in C_SetData. Button
 * Btn_Item_0N, its handler and slot N of btn_Item and btn_Text all refer to the same setting, from
 * Sound at 0 to HeroShadow at 8. A click flips the flag and redraws that one button through
 * Btn_Show; sound and music also set their volume to 0 or 1. OnEnable redraws all nine, so the
 * panel shows the current values each time it opens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
namespace RenroRex
{
    public class UILogon_Setting : BaseUIForm
    {
        /// <summary>
        /// Both arrays are indexed 0 to 8 in toggle order and must hold at least nine entries each.
        /// </summary>
        public Button[] btn_Item;
        public Text[] btn_Text;
        private void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Fixed;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy; 
            // Localizes every text under this form once, when it first wakes; the toggle labels
            // are rewritten afterwards by Btn_Show.
            Game.C_Localization._AllBulitText(gameObject);
            RigisterButtonObjectEvent("Btn_Item_00", p =>
            {
                OnBtn_Sound();
            });
            RigisterButtonObjectEvent("Btn_Item_01", p =>
            {
                OnBtn_Music();
            });
            RigisterButtonObjectEvent("Btn_Item_02", p =>
            {
                OnBtn_Item_02();
            });
            RigisterButtonObjectEvent("Btn_Item_03", p =>
            {
                OnBtn_Item_03();
            });
            RigisterButtonObjectEvent("Btn_Item_04", p =>
            {
                OnBtn_Item_04();
            });
            RigisterButtonObjectEvent("Btn_Item_05", p =>
            {
                OnBtn_Item_05();
            });
            RigisterButtonObjectEvent("Btn_Item_06", p =>
            {
                OnBtn_Item_06();
            });
            RigisterButtonObjectEvent("Btn_Item_07", p =>
            {
                OnBtn_Item_07();
            });
            RigisterButtonObjectEvent("Btn_Item_08", p =>
            {
                OnBtn_Item_08();
            });

            //按钮事件
            RigisterButtonObjectEvent("Btn_Closed", p =>
            {
                // Closes by the same resource path the logon screen uses to open it.
                Game.C_UI._CloseUIForms("04_UIPrefab/01_Logon/UILogon_Setting");
            });
        }

        private void OnEnable()
        {
            // Refreshing on enable, not only in Awake, keeps the buttons in step with settings
            // changed elsewhere, for example by the Record reset on the logon screen.
            Btn_Show(btn_Item[0], btn_Text[0], Game.C_SetData.Sound);
            Btn_Show(btn_Item[1], btn_Text[1], Game.C_SetData.Music);
            Btn_Show(btn_Item[2], btn_Text[2], Game.C_SetData.LetterCount);
            Btn_Show(btn_Item[3], btn_Text[3], Game.C_SetData.HitDamageShow);
            Btn_Show(btn_Item[4], btn_Text[4], Game.C_SetData.NormalDamageShow);
            Btn_Show(btn_Item[5], btn_Text[5], Game.C_SetData.GoldGetShow);
            Btn_Show(btn_Item[6], btn_Text[6], Game.C_SetData.BossShow);
            Btn_Show(btn_Item[7], btn_Text[7], Game.C_SetData.CameraSnake);
            Btn_Show(btn_Item[8], btn_Text[8], Game.C_SetData.HeroShadow);
        }

        private void OnBtn_Sound()
        {
            // Sound and music keep the flag and the audio volume together: off writes volume 0 and
            // on writes 1, so any earlier volume other than 1 is not restored.
            if (Game.C_SetData.Sound)
            {
                Game.C_SetData.Sound = false;
                Game.C_Audio.SoundVolume = 0;
            }
            else
            {
                Game.C_SetData.Sound = true;
                Game.C_Audio.SoundVolume = 1;
            }
            // The redraw reads the flag back after the change, so the button shows the stored
            // value.
            Btn_Show(btn_Item[0], btn_Text[0], Game.C_SetData.Sound);
        }
        private void OnBtn_Music()
        {
            if (Game.C_SetData.Music)
            {
                Game.C_SetData.Music = false;
                Game.C_Audio.MusicVolume = 0;
            }
            else
            {
                Game.C_SetData.Music = true;
                Game.C_Audio.MusicVolume = 1;
            }
            Btn_Show(btn_Item[1], btn_Text[1], Game.C_SetData.Music);
        }
        private void OnBtn_Item_02()
        {
            // From here on the toggles only flip their flag and redraw; no other effect is applied
            // in this form.
            if (Game.C_SetData.LetterCount)
            {
                Game.C_SetData.LetterCount = false;
            }
            else
            {
                Game.C_SetData.LetterCount = true;
            }
            Btn_Show(btn_Item[2], btn_Text[2], Game.C_SetData.LetterCount);
        }
        private void OnBtn_Item_03()
        {
            if (Game.C_SetData.HitDamageShow)
            {
                Game.C_SetData.HitDamageShow = false;
            }
            else
            {
                Game.C_SetData.HitDamageShow = true;
            }
            Btn_Show(btn_Item[3], btn_Text[3], Game.C_SetData.HitDamageShow);
        }
        private void OnBtn_Item_04()
        {
            if (Game.C_SetData.NormalDamageShow)
            {
                Game.C_SetData.NormalDamageShow = false;
            }
            else
            {
                Game.C_SetData.NormalDamageShow = true;
            }
            Btn_Show(btn_Item[4], btn_Text[4], Game.C_SetData.NormalDamageShow);
        }
        private void OnBtn_Item_05()
        {
            if (Game.C_SetData.GoldGetShow)
            {
                Game.C_SetData.GoldGetShow = false;
            }
            else
            {
                Game.C_SetData.GoldGetShow = true;
            }
            Btn_Show(btn_Item[5], btn_Text[5], Game.C_SetData.GoldGetShow);
        }
        private void OnBtn_Item_06()
        {
            if (Game.C_SetData.BossShow)
            {
                Game.C_SetData.BossShow = false;
            }
            else
            {
                Game.C_SetData.BossShow = true;
            }
            Btn_Show(btn_Item[6], btn_Text[6], Game.C_SetData.BossShow);
        }
        private void OnBtn_Item_07()
        {
            if (Game.C_SetData.CameraSnake)
            {
                Game.C_SetData.CameraSnake = false;
            }
            else
            {
                Game.C_SetData.CameraSnake = true;
            }
            Btn_Show(btn_Item[7], btn_Text[7], Game.C_SetData.CameraSnake);
        }
        private void OnBtn_Item_08()
        {
            if (Game.C_SetData.HeroShadow)
            {
                Game.C_SetData.HeroShadow = false;
            }
            else
            {
                Game.C_SetData.HeroShadow = true;
            }
            Btn_Show(btn_Item[8], btn_Text[8], Game.C_SetData.HeroShadow);
        }



        /// <summary>
        /// Draws one toggle: true makes the button interactable with localized text 520, false
        /// makes it non-interactable with text 521. For example, Sound off leaves btn_Item[0]
        /// disabled and btn_Text[0] showing text 521.
        /// </summary>
        private void Btn_Show(Button _button,Text _text,bool _Val)
        {
            if (_Val)
            {
                _button.interactable = true;
                Game.C_Localization.BulitText(_text, 520);
            }
            else
            {
                _button.interactable = false;
                Game.C_Localization.BulitText(_text, 521);
            }
        }
    }
}
