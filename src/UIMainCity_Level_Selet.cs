/*
 * Runs the level select pop-up as a snapping carousel. It builds DataCfg_Setting[10] level items.
 * Each frame it maps the scrollbar value to the nearest item, scales that item up and the previous
 * one down with DOTween, and hides the level name while the bar is between steps. Btn_Selet closes
 * the pop-up and sends the 1-based level as "SeletLevel".
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
    public class UIMainCity_Level_Selet : BaseUIForm
    {
        public Scrollbar m_Scrollbar;
        public UISliderControl m_UISliderControl;
        public Transform Content;
        public Transform Level_Prefab;
        public Transform Level_Name;
        public Text Level_Name_Text;
        public Text UnLock_Level;
        public Transform Selet_Level;

        /// <summary>
        /// Used as the carousel step count in Update; IniLevel_Item sets it to the number of items
        /// created, so snapping lines up.
        /// </summary>
        int childNum = 5;
        bool imageShow = true;
        private int _Selet_Level = 1;
        private int indexNow = 0;
        private List<Transform> level_Item;

        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.PopUp;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            Game.C_Localization._AllBulitText(gameObject);

            RigisterButtonObjectEvent("Btn_Exit", p => { Game.C_UI._CloseUIForms("04_UIPrefab/02_MainCity/UIMainCity_Level_Selet"); });
            RigisterButtonObjectEvent("Btn_Selet", p =>
            {
                Game.C_UI._CloseUIForms("04_UIPrefab/02_MainCity/UIMainCity_Level_Selet");
                Game.C_MsgEvent.SendMessage(EnumEvenKey.UI, new EvenK_V("SeletLevel", _Selet_Level));
            });
        }

        void OnEnable()
        {
            IniLevel_Item();
            // _Selet_Level keeps its last value, so reopening starts on the previous choice.
            m_UISliderControl.IniSelet(_Selet_Level - 1);
            OnIndex(_Selet_Level - 1);
            ShowName(_Selet_Level - 1);
        }

        void Update()
        {
            // Example with childNum 5: a value of 0.6 rounds to index 2, whose step is 0.5, so
            // offStep is 0.1 and the name hides. A value of 0.5 gives offStep 0 and the name
            // shows.
            int nearestIndex = Mathf.RoundToInt(m_Scrollbar.value * (childNum - 1));
            float offStep = Mathf.Abs(m_Scrollbar.value - nearestIndex * 1f / (childNum - 1));
            if (this.indexNow != nearestIndex)
            {
                this._Selet_Level = nearestIndex + 1;

                // The new item grows before the old one shrinks, and indexNow is updated only
                // after ExitIndex has used the old value.
                OnIndex(nearestIndex);
                ExitIndex(this.indexNow);
                this.indexNow = nearestIndex;
            }
            // The 0.001 tolerance decides when the bar counts as resting on a step. The name is
            // toggled only when this state changes, so it is not restarted every frame.
            if (imageShow && offStep > 0.001f)
            {
                imageShow = false;
                ColseName();
            }
            if (!imageShow && offStep <= 0.001f)
            {
                imageShow = true;
                ShowName(nearestIndex);
            }
        }
        
        void IniLevel_Item()
        {
            // Unity's Destroy takes effect at the end of the frame, so the children stay in place
            // and indexing by i reaches every one.
            for (int i = 0; i < Content.transform.childCount; i++)
            {
                Destroy(Content.transform.GetChild(i).gameObject);
            }

            level_Item = new List<Transform>();
            int levelCount = Game.C_CfgData.DataCfg_Setting[10].Val;
            childNum = levelCount;
            for (int j = 0; j < levelCount; j++)
            {
                Transform item = Instantiate(Level_Prefab);
                item.SetParent(Content);
                // Items start at 0.8, the same scale ExitIndex returns them to. The selected item
                // grows to 1.25.
                item.localScale = new Vector3(0.8f, 0.8f, 1);
                level_Item.Add(item);
            }
        }

        void OnIndex(int indexTarget)
        {
            level_Item[indexTarget].DOScale(new Vector3(1.25f, 1.25f, 1), 0.2f);
        }
        void ExitIndex(int indexNow)
        {
            level_Item[indexNow].DOScale(new Vector3(0.8f, 0.8f, 1), 0.2f);
        }

        void ShowName(int indexTarget)
        {
            // Config levels are keyed by index + 1, and the label shows the level's Id.
            var level = Game.C_CfgData.DataCfg_Level[indexTarget + 1];
            Level_Name_Text.text = level.Id.ToString();
            Level_Name.DOScale(Vector3.one, 0.2f).SetEase(Ease.OutBounce);
        }
        void ColseName()
        {
            Level_Name.transform.DOScale(Vector3.zero, 0.2f);
        }
    }
}
