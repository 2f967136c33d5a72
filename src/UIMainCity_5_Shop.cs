/*
 * Main city shop tab that only sets itself up as a normal, opaque form and localizes its texts.
 */
using UnityEngine;

namespace RenroRex
{
    public class UIMainCity_5_Shop : BaseUIForm
    {
        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Normal;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            Game.C_Localization._AllBulitText(gameObject);
        }
    }
}
