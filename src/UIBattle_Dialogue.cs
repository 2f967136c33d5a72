/*
 * Runs the story dialogue shown during battle. A "ShowDialogueTip" message stores the dialogue
 * data and waits one second before showing the first entry. Each entry's text is typed out one
 * character at a time. Clicking the panel first completes the typing, then moves to the entry's
 * Jump id, and a Jump of 0 closes the dialogue. When an entry offers choices, up to three buttons
 * appear, and each runs an event entry whose codes jump, exit or raise a world event. id_Now,
 * id_Next and textFinsh are shared between the typing coroutine and the click handlers, and they
 * decide what the next click does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
    public class UIBattle_Dialogue : BaseUIForm
    {
        public RectTransform _namePlane;
        public Text _name;
        public Text _das;
        public Transform Panel;
        public Image _Icon;
        public Transform[] Selet_Even;
        public Text[] Selet_Das;

        /// <summary>
        /// Jump value of the current entry. 0 means close on the next click, and a negative value
        /// means a click after typing does nothing, so one of the choice buttons must be used.
        /// </summary>
        private int id_Next;
        private int id_Now;
        /// <summary>
        /// False while the typing coroutine is still running. Panel clicks check it to decide
        /// between finishing the text and advancing.
        /// </summary>
        private bool textFinsh;

        string dasShow = "";
        string typedText = "";
        private EntityDialogueData dialogueData;

        private void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Fixed;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;

            Game.C_Localization._AllBulitText(gameObject);

            RigisterButtonObjectEvent("Btn_Panel", p => { ShowNext(); });
            RigisterButtonObjectEvent("Selet_1", p =>
            {
                // Each choice button reads the entry shown now and runs the event id at its own
                // slot: 0, 1 or 2 for Selet_1 to Selet_3.
                var data = Game.C_CfgData.DataCfg_Dialogue[id_Now];
                PlayEven(data.Selet_Even[0]);
            });
            RigisterButtonObjectEvent("Selet_2", p =>
            {
                var data = Game.C_CfgData.DataCfg_Dialogue[id_Now];
                PlayEven(data.Selet_Even[1]);
            });
            RigisterButtonObjectEvent("Selet_3", p =>
            {
                var data = Game.C_CfgData.DataCfg_Dialogue[id_Now];
                PlayEven(data.Selet_Even[2]);
            });
            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.Dialogue, p =>
            {
                if (p.Key == "ShowDialogueTip")
                {
                    // The payload is kept because ExitDialogue later marks it finished or reads
                    // its unit and target.
                    dialogueData = (EntityDialogueData)p.Values;
                    StartCoroutine(showPanel(dialogueData.DialogueId));
                }
            });
        }

        private void OnEnable()
        {
            // The panel and the choices stay hidden from the time the form opens until showPanel
            // turns the panel on after its one-second wait.
            Panel.gameObject.SetActive(false);
            for (int i = 0; i < Selet_Even.Length; i++)
            {
                Selet_Even[i].gameObject.SetActive(false);
            }
            _das.text = "";
            Game.C_UI._NormalFromsClose();
            Game.C_MsgEvent.SendMessage(EnumEvenKey.BattleManager, new EvenK_V("StoryMainCamera",0));
        }

        IEnumerator showPanel(int id)
        {
            yield return new WaitForSeconds(1);
            Panel.gameObject.SetActive(true);
            ShowDialogue(id, true);
        }

        private void ShowNext()
        {
            // The first click during typing calls ShowDialogue without del. That stops the
            // coroutine, shows the full text at once and then brings up the choices.
            if (!textFinsh)
            {
                ShowDialogue(id_Now);
                ShowEven(id_Now);
                return;
            }

            if (id_Next >= 0)
            {
                if (id_Next==0)
                {
                    ExitDialogue();
                    return;
                }
                ShowDialogue(id_Next, true);
            }
        }

        /// <summary>
        /// del true starts the typewriter effect. del false shows the whole text immediately and
        /// marks typing as finished.
        /// </summary>
        void ShowDialogue(int id, bool del = false)
        {
            var data = Game.C_CfgData.DataCfg_Dialogue[id];

            // id_Next and id_Now are set before anything else, so the click and choice handlers
            // always refer to the entry that is shown now.
            id_Next = data.Jump;
            id_Now = id;

            if (data.ShakeCamera > 0)
            {
                //触发镜头震动
                Game.C_MsgEvent.SendMessage(EnumEvenKey.Camera, new EvenK_V("ShakeCamera", data.ShakeCamera));
            }
            // Right == 1 puts the name at x 300 and the portrait at x 420, facing forward. Any
            // other value uses -300 and -420 and rotates the portrait 180 degrees on Y, which
            // mirrors it.
            int namePosX = data.Right == 1 ? 300 : -300;
            _namePlane.anchoredPosition = new Vector2(namePosX, 0);
            Game.C_Localization.BulitText(_name, data.Name, null, 0, "");
            // The portrait sprite is taken from the SpriteRenderer of the prefab
            // "03_ItemPrefab/Hero_" + Icon, so that prefab must exist and must carry that
            // component.
            _Icon.sprite = Resources.Load<GameObject>("03_ItemPrefab/Hero_" + data.Icon).GetComponent<SpriteRenderer>().sprite;

            int iconPosX = data.Right == 1 ? 420 : -420;
            int iconAngleY = data.Right == 1 ? 0 : 180;
            _Icon.GetComponent<RectTransform>().anchoredPosition = new Vector2(iconPosX, 0);
            _Icon.GetComponent<RectTransform>().eulerAngles = new Vector3(0, iconAngleY, 0);

            // Choices from the previous entry are hidden here. ShowEven shows them again only
            // after the new text has finished.
            for (int i = 0; i < Selet_Even.Length; i++)
            {
                Selet_Even[i].gameObject.SetActive(false);
            }

            if (del)
            {
                dasShow = Game.C_Localization.BulitText(data.Das, null, 0, "");
                // Literal backslash-n sequences in the localized text become real line breaks
                // before typing starts, so the typed length counts the actual characters.
                dasShow = dasShow.Replace("\\n", "\n");
               textFinsh = false;
                StartCoroutine(ShowText(dasShow.Length));
            }
            else
            {
                // StopAllCoroutines also cancels the typing coroutine of this component, so a
                // half-typed line cannot overwrite the full text afterwards.
                StopAllCoroutines();
                textFinsh = true;
                Game.C_Localization.BulitText(_das, data.Das, null, 0, "");
            }
        }

        void ShowEven(int id)
        {
            // Ids of zero or below have no entry. A nonzero first slot in Selet_Even means the
            // entry has choices, and every slot is then passed on, so the button arrays must be at
            // least as long as the configured array.
            if (id<=0)
            {
                return;
            }
            var data = Game.C_CfgData.DataCfg_Dialogue[id];
            if (data.Selet_Even[0] != 0)
            {
                for (int i = 0; i < data.Selet_Even.Length; i++)
                {
                    ShowEvenBtn(Selet_Even[i], Selet_Das[i], data.Selet_Even[i]);
                }
            }
        }

        void ShowEvenBtn(Transform Selet_Btn, Text Selet_Des, int id)
        {
            if (id != 0)
            {
                Selet_Btn.gameObject.SetActive(true);
                Game.C_Localization.BulitText(Selet_Des, Game.C_CfgData.DataCfg_Dialogue_Even[id].SeletDes, null, 0, "");
            }
            else
            {
                Selet_Btn.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// SeletType codes run in order. A negative code jumps to that dialogue id with typing, for
        /// example -5 opens entry 5. A code from 0 to 9 exits with that code as the mode. A code of
        /// 10 or more is sent as a WorldEven, for example 15.
        /// </summary>
        void PlayEven(int id)
        {
            if (id == 0)
                return;
            var even = Game.C_CfgData.DataCfg_Dialogue_Even[id];
            for (int i = 0; i < even.SeletType.Length; i++)
            {
                if (even.SeletType[i]<0)
                {//跳转对话
                    ShowDialogue(-even.SeletType[i],true);
                    continue;
                }
                if (even.SeletType[i] < 10)
                {//退出对话
                    ExitDialogue(even.SeletType[i]);
                    continue;
                }
                //else 事件触发
                Game.C_MsgEvent.SendMessage(EnumEvenKey.WorldEven, new EvenK_V("WorldEven", even.SeletType[i]));
            }
        }

        /// <summary>
        /// One character is added every 0.05 seconds, so a 40-character line takes 2 seconds. After
        /// that the text is marked finished and the choices of id_Now are shown.
        /// </summary>
        IEnumerator ShowText(int strLength)
        {
            typedText = "";
            for (int i = 0; i < strLength; i++)
            {
                yield return new WaitForSeconds(0.05f);
                typedText += dasShow[i];
                _das.text = typedText;
            }

            StopAllCoroutines();
            textFinsh = true;
            ShowEven(id_Now);
        }

        /// <summary>
        /// Mode 1 marks the dialogue finished, and modes 2 and 3 set the unit to Dead. Every mode
        /// resumes the target's orders. Every mode except 3 also restores the normal forms and the
        /// story camera.
        /// </summary>
        void ExitDialogue(int Mode=1)
        {
            Game.C_UI._CloseUIForms("04_UIPrefab/04_Battle/UIBattle_Dialogue");
            if (Mode==1)
            {
                dialogueData.Finish = true;
            }
            if (Mode == 2 || Mode == 3)
            {
                dialogueData.GetComponent<EntityBaseData>().M_State = Enum_Unit_State.Dead;
            }
            Function_Battle.OrderGoOn(dialogueData.target);
            if (Mode!=3)
            {
                Game.C_UI._NormalFromsShow();
                Game.C_MsgEvent.SendMessage(EnumEvenKey.BattleManager, new EvenK_V("StoryMainCamera",0));
            }
        }
    }
}
