/*
 * Shows one mailbox item type with its icon and count; a click sends an ItemMailBox message with
 * key ShowItemType carrying the stored type.
 */
using RenroRex;
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex {
    /// <summary>
    /// 道具邮箱
    /// </summary>
    public class UI_MailBox_Item : BaseUIItem {
        public Image _Icon;
        public Text _Num;
        int itemType = 0;

        void Awake() {
            RigisterButton("Btn_Item", ShowMailBox);
        }
        public override void Show_Item(int _Type, int _num) {
            this._Icon.sprite = Resources.Load<GameObject>("03_ItemPrefab/Item_" + _Type).GetComponent<SpriteRenderer>().sprite;
            this._Num.text = _num.ToString();
            itemType = _Type;
        }
        void ShowMailBox() {
            Game.C_MsgEvent.SendMessage(EnumEvenKey.ItemMailBox, new EvenK_V("ShowItemType", itemType));
        }
    }
}
