/*
 * List item that shows the localized text whose id is passed to Show_Item.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace RenroRex
{
    public class UI_Farme_Item : BaseUIItem
    {
        public Text Des;
        public override void Show_Item(int id, int data = 0)
        {
            Game.C_Localization.BulitText(Des, id);
        }
    }
}
