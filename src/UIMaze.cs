/*
 * Maze entry form that hides the other forms while open and loads the maze scene when Btn_Enter is
 * pressed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
    public class UIMaze : BaseUIForm
    {


        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Normal;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.HideOther;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            Game.C_Localization._AllBulitText(gameObject);

            RigisterButtonObjectEvent("Btn_Enter",p =>
            {
                Game.C_Scene._LoadScene(EnumSceneType.UIMaze);
            });
        }
    }
}
