/*
 * Bottom tab bar for the main-city pages. Awake links each button to OnToggleClick with its index,
 * takes the slider control from C_UI._UpSliderBar and listens for story-lock and red-tip changes.
 * Update maps the scrollbar position to the nearest tab and restyles the tabs when that tab
 * changes. Tabs whose index is not in m_Story show a lock and ignore clicks.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace RenroRex
{
    using static Game;

    public class UI_Slider_MainCity : MonoBehaviour
    {
        public UISliderControl m_UISliderControl;
        public Scrollbar m_Scrollbar;
        public Transform m_Enty_BG;
        public Transform m_Enty_Button;
        public RectTransform[] m_BG;
        public Button[] m_Buttons;
        public RectTransform[] m_Image;
        public RectTransform[] m_Text;
        public RectTransform[] m_Lock;
        public RectTransform[] m_RedTip;

        private void OnEnable()
        {
            // Unity runs Awake before OnEnable, so m_UISliderControl has been set by the time tab
            // 2 is chosen here.
            m_UISliderControl.IniSelet(2);
        }
        private void Update()
        {
            // Example: with 5 buttons and a scrollbar value of 0.6, 0.6 × 4 = 2.4, which rounds to
            // tab 2.
            int nowIndex = Mathf.RoundToInt(m_Scrollbar.value * (m_Buttons.Length - 1));
            if (indexNow != nowIndex)
            {
                Onindex(nowIndex);
                // indexNow is updated only after Onindex, because Onindex uses it as the previous
                // tab to restore.
                indexNow = nowIndex;
            }
        }

        /// <summary>
        /// Starts at 0, so tab 0 counts as the styled tab until the first change.
        /// </summary>
        private int indexNow = 0;
        void Awake()
        {
            for (int i = 0; i < m_Buttons.Length; i++)
            {
                int index = i;//C#不支持for中变量的值变化所以先用临时变量代会，
                m_Buttons[i].onClick.AddListener(delegate { OnToggleClick(index); });
            }
            m_UISliderControl = C_UI._UpSliderBar(m_Scrollbar);

            C_MsgEvent.AddMsgListener(EnumEvenKey.StoryLock, p =>{
                showLock();
            });
            C_MsgEvent.AddMsgListener(EnumEvenKey.RedTip, p => {
                showRedTip();

            });
        }

        void Start()
        {
            showLock();
            showRedTip();
        }
        void showLock()
        {
            for (int i = 0; i < m_Lock.Length; i++)
            {
                // Tab i counts as unlocked when story id i is in m_Story; OnToggleClick uses the
                // same check.
                if (C_PlayerData._Play._Data.m_Story.Contains(i))
                {
                    m_Lock[i].gameObject.SetActive(false);
                }
                else 
                {
                    m_Lock[i].gameObject.SetActive(true);
                }
            }
        }

        void showRedTip()
        {
            for (int i = 0; i < m_RedTip.Length; i++)
            {
                // A nonzero entry at the same index shows the tip. The player's m_RedTip must have
                // at least as many entries as m_RedTip here.
                if (C_PlayerData._Play._Data.m_RedTip[i] == 0)
                {
                    m_RedTip[i].gameObject.SetActive(false);
                }
                else
                {
                    m_RedTip[i].gameObject.SetActive(true);
                }
            }
        }


        /// <summary>
        /// Moves the shared background and button markers to the target's sibling slot. It widens
        /// the target background to 2x horizontally, shows its text and raises its icon to (-90,
        /// 20) at 1.2x. The previous tab's background, text and icon are then set back.
        /// </summary>
        void Onindex(int indexTarget)
        {
            this.m_Enty_BG.SetSiblingIndex(indexTarget);
            this.m_Enty_Button.SetSiblingIndex(indexTarget);
            this.m_BG[indexTarget].localScale = new Vector2(2, 1);
            this.m_BG[this.indexNow].localScale = Vector2.one;
            this.m_Text[indexTarget].gameObject.SetActive(true);
            this.m_Text[this.indexNow].gameObject.SetActive(false);
            this.m_Image[indexTarget].anchoredPosition = new Vector2(-90, 20);
            this.m_Image[indexTarget].localScale = new Vector2(1.2f, 1.2f);
            this.m_Image[this.indexNow].anchoredPosition = Vector2.zero;
            this.m_Image[this.indexNow].localScale = Vector2.one;

        }





        private void OnToggleClick(int index)
        {

            // Clicks on locked tabs are ignored, so the slider does not move to them.
            if (!C_PlayerData._Play._Data.m_Story.Contains(index))
            {
                return;
            }
            m_UISliderControl.OnButtonClick(index);
        }




    }
}
