/*
 * Pop-up for the end of the maze. It waits for the MazeManager "End_Data" message and fills its
 * texts from the list of ints that message carries. Btn_Close returns to the main city scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
    public class UIMaze_End : BaseUIForm
    {
        public Text Layer;
        public Text Map;
        public Text Exp;

        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.PopUp;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.HalfLucecy;
            Game.C_Localization._AllBulitText(gameObject);

            RigisterButtonObjectEvent("Btn_Close", p =>
            {
                Game.C_Scene._LoadScene(EnumSceneType.UIMainCity);
            });

            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.MazeManager, p =>
            {
                if (p.Key == "End_Data")
                {
                    UpData((List<int>)p.Values);
                }
            });
        }

        /// <summary>
        /// Requires at least two values: data[0] is shown as Layer, and data[1] fills localized
        /// text 1001 for Map.
        /// </summary>
        void UpData(List<int> data)
        {
            Game.C_Localization.BulitText(Layer, data[0].ToString());
            Game.C_Localization.BulitText(Map, 1001, new string[] { data[1].ToString() }, 0, "");
        }
    }
}
