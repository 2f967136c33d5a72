/*
 * Runs the fixed main-city HUD: it shows the level, gold, gem, monster count and a boss countdown.
 * Awake sets up the form, the buttons and the message listeners, Start fills in gold and gem, and
 * Update ticks the countdown every frame. A "StartLevel" message rebuilds the level widgets
 * through UpData_Level, which also sets _BossTime. ShowTime counts that value down only while the
 * battle locks and pause are clear. When it reaches zero, ShowTime raises BossWaitLock and starts
 * BossWait, which loses the boss level a second later if the lock is still set. A spent currency
 * refreshes at once, while a gained one refreshes after a short delay with a pulse.
 */
using System.Collections;
using System.Collections.Generic;
using Unity.Entities;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace RenroRex
{
    using static Game;

    public class UIMainCity : BaseUIForm
    {
        public Slider _Power_Slider;
        public Text _Level_Val;
        public Text _Gem_Val;
        public Text _Gold_Val;
        public Text _Power_Val;
        public Text _Power_Max;
        public Button Into_Boss;
        public Button GoAway_Boss;

        public Transform monsterShow;
        public Text monsterNum;

        public Text _BossTimeText;
        /// <summary>
        /// Seconds left on the boss countdown; at zero or below, ShowTime returns at once, so no
        /// countdown runs.
        /// </summary>
        private float _BossTime;
        /// <summary>
        /// Start shows this object only when Game.GameMod is 0.
        /// </summary>
        public Transform test;
        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Fixed;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Pentrate;
            C_Localization._AllBulitText(this.gameObject);
            RigisterButtonObjectEvent("Btn_Enter", p =>
            {
                C_Scene._LoadScene(EnumSceneType.UIMaze);
            });
            RigisterButtonObjectEvent("Btn_Test", p =>
            {
                // Sends two WorldEven messages, one after the other, each carrying a different
                // numeric value.
                C_MsgEvent.SendMessage(EnumEvenKey.WorldEven, new EvenK_V("WorldEven",10000));
                C_MsgEvent.SendMessage(EnumEvenKey.WorldEven, new EvenK_V("WorldEven",10001));
            });
            RigisterButtonObjectEvent("Btn_Boss", p =>
            {
                // The boss button starts the boss level through the current level object. The
                // leave button calls BossLevelLose(false), whereas a timeout in BossWait passes
                // true.
                C_PlayerData._World._Data.m_Level.BossLevel();
            });
            RigisterButtonObjectEvent("Btn_GoAway", p =>
            {
                C_PlayerData._World._Data.m_Level.BossLevelLose(false);
            });
            
            C_MsgEvent.AddMsgListener(EnumEvenKey.GameTime, p =>
            {
                if (p.Key == "UpDataTime")
                {
                    
                }
                if (p.Key == "LevelTime")
                {

                }
            });
            // Cost keys refresh the label right away, and Get keys go through a coroutine. Each
            // Get message starts its own coroutine, so rapid gains give several overlapping
            // pulses.
            C_MsgEvent.AddMsgListener(EnumEvenKey.ItemUpData, p =>
            {
                if (p.Key == "CostGold")
                {
                    UpData_Gold();
                }
                if (p.Key == "GetGold")
                {
                    StartCoroutine(Get_Gold());
                }
                if (p.Key == "CostGem")
                {
                    UpData_Gem();
                }
                if (p.Key == "GetGem")
                {
                    StartCoroutine(Get_Gem());
                }

            });
            C_MsgEvent.AddMsgListener(EnumEvenKey.WorldLevel, p =>
            {
                if (p.Key == "StartLevel")
                {
                    // The cast needs Values to hold a LevelData.
                    UpData_Level((LevelData)p.Values);
                }
                if (p.Key == "SceneMove")
                {
                    // This hides the text and the leave button but leaves _BossTime unchanged.
                    _BossTimeText.enabled = false;
                    GoAway_Boss.gameObject.SetActive(false);
                }
                if (p.Key == "BossTimeAdd")
                {
                    // Extra time is accepted only while the countdown text is visible, so it is
                    // dropped after SceneMove or on non-boss levels. Values must be a boxed int
                    // for the unboxing cast.
                    if (_BossTimeText.enabled)
                    {
                        _BossTime += (int)p.Values;
                    }
                }
            });
        }

        void Start()
        {
            this.UpData_Gold();
            this.UpData_Gem();
            if (Game.GameMod == 0)
            {
                test.gameObject.SetActive(true);
            }
            else
            {
                test.gameObject.SetActive(false);
            }
        }

        void Update()
        {
            ShowTime();
        }

        /// <summary>
        /// 更新战力
        /// </summary>
        void UpData_Power(bool Change_Power = false)
        {

        }

        /// <summary>
        /// 更新金币
        /// </summary>
        void UpData_Gold()
        {
            // Gold is read from the world data, while gem (UpData_Gem) is read from the play data.
            _Gold_Val.text = Function_World.ShowDoubleVal(C_PlayerData._World._Data.m_Gold);
        }

        IEnumerator Get_Gold()
        {
            // The label changes only after the delay, so it shows the value as it stands then and
            // not at the time of the message.
            yield return new WaitForSeconds(.5f);
            // Snaps the label to 1.5x and then lets DOTween shrink it back to 1x over half a
            // second.
            _Gold_Val.GetComponent<RectTransform>().localScale = new Vector3(1.5f,1.5f,1.5f);
            _Gold_Val.GetComponent<RectTransform>().DOScale(Vector3.one, .5f);
            _Gold_Val.text = Function_World.ShowDoubleVal(C_PlayerData._World._Data.m_Gold);
        }

        void UpData_Gem()
        {
            _Gem_Val.text = Function_World.ShowDoubleVal(C_PlayerData._Play._Data.m_Gem);
        }
        IEnumerator Get_Gem()
        {
            yield return new WaitForSeconds(.5f);
            _Gem_Val.GetComponent<RectTransform>().localScale = new Vector3(1.5f, 1.5f, 1.5f);
            _Gem_Val.GetComponent<RectTransform>().DOScale(Vector3.one, .5f);
            _Gem_Val.text = Function_World.ShowDoubleVal(C_PlayerData._Play._Data.m_Gem);
        }
        private string BossShowPath = "14_UIText/Anim_Boss_Show";
        void UpData_Level(LevelData levelData)
        {
            _Level_Val.text = levelData.m_Id.ToString();
            // The boss intro is spawned only when the BossShow setting is on and the level is a
            // Boss level. It is pooled under this form at 250 units above the anchor.
            if (C_SetData.BossShow)
            {
                if (levelData.m_Type == Enum_Level_Type.Boss)
                {
                    Transform show = C_ObjectPool.SpawnObjByName(BossShowPath, transform, Vector3.zero);
                    show.localScale = Vector3.one;
                    show.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 250);
                }
            }
            // Into_Boss appears only on Repeat levels, and GoAway_Boss only on Boss levels.
            if (levelData.m_Type == Enum_Level_Type.Repeat)
            {
                Into_Boss.gameObject.SetActive(true);
            }
            else
            {
                Into_Boss.gameObject.SetActive(false);
            }
            if(levelData.m_Type == Enum_Level_Type.Boss)
            {
                GoAway_Boss.gameObject.SetActive(true);
            }
            else
            {
                GoAway_Boss.gameObject.SetActive(false);
            }

            if (levelData.m_Type == Enum_Level_Type.Normal)
            {
                monsterShow.gameObject.SetActive(true);
                // Normal levels show the kill counter as "current/max", e.g. "3/10".
                monsterNum.text = levelData.m_Monster + "/" + levelData.m_MonsterMax;
            }
            else
            {
                monsterShow.gameObject.SetActive(false);
            }


            // The countdown is reset for every level so that a non-boss level stops it. A Boss
            // level then loads P_BossTime as whole seconds.
            _BossTime = 0;
            if (levelData.m_Type == Enum_Level_Type.Boss)
            {
                _BossTime = C_TempData.Battle.C_GetAtt_Int(Enum_Battle_Att.P_BossTime);
                _BossTimeText.enabled = true;
            }
            else
            {
                _BossTimeText.enabled = false;
            }
        }
         /// <summary>
         /// Example: with 0.05 s left and deltaTime 0.1, _BossTime becomes -0.05 and the text shows
         /// "0.0" because of Mathf.Max. The lock is raised and BossWait starts. On later frames the
         /// early return stops a second BossWait from starting.
         /// </summary>
         void ShowTime()
        {
            if (_BossTime <= 0)
            {
                return;
            }
            if (C_TempData.Battle.EffectLock || C_TempData.Battle.MoveSceneLock || C_TempData.Battle.Pause)
            {
                return;
            }
            _BossTime -= Time.deltaTime;
            _BossTimeText.text = Mathf.Max(0, _BossTime).ToString("F1");
            if(_BossTime <= 0)
            {
                // BossWait checks this flag one second later; the loss goes ahead only if nothing
                // has cleared the flag by then.
                C_TempData.Battle.BossWaitLock = true;
                StartCoroutine(BossWait());
            }
        }

        IEnumerator BossWait()
        {
            yield return new WaitForSeconds(1f);
            if (C_TempData.Battle.BossWaitLock)
            {
                C_PlayerData._World._Data.m_Level.BossLevelLose(true);
            }
        }







        /// <summary>
        /// 更新战力
        /// </summary>
        void Add_Power(int dat_Val)
        {
        }

        /// <summary>
        /// Counts the label up or down to tar_Val over 25 frames. Example: from "0" to 100, the
        /// step is 4 per frame and the last frame writes exactly 100. From 0 to 10 the integer step
        /// is 0, so the label stays put and then jumps on the last frame. The label must parse as a
        /// plain integer.
        /// </summary>
        IEnumerator Change_Text(Text _Text_Val, int tar_Val)
        {
            int time = 25;
            int ini_Val = int.Parse(_Text_Val.text);
            int dat_Val = (tar_Val - ini_Val) / time;
            for (int i = 0; i < time; i++)
            {
                ini_Val = ini_Val + dat_Val;
                _Text_Val.text = ini_Val.ToString();
                if (i == (time - 1))
                {
                    _Text_Val.text = tar_Val.ToString();
                }
                yield return null;
            }
        }



        /// <summary>
        /// Works like Change_Text and also moves the slider to value/max_Val each frame. The last
        /// frame sets both the text and the slider to the exact target.
        /// </summary>
        IEnumerator Change_Slider(Slider _Slider_Val, Text _Text_Val, int tar_Val, int max_Val)
        {
            int time = 25;
            int ini_Val = int.Parse(_Text_Val.text);
            int dat_Val = (tar_Val - ini_Val) / time;
            for (int i = 0; i < time; i++)
            {
                ini_Val = ini_Val + dat_Val;
                _Text_Val.text = ini_Val.ToString();
                _Slider_Val.value = (ini_Val * 1f / max_Val);
                if (i == (time - 1))
                {
                    _Text_Val.text = tar_Val.ToString();
                    _Slider_Val.value = (tar_Val * 1f / max_Val);
                }
                yield return null;
            }
        }
    }
}
