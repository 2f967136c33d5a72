/*
 * Shows one slot in an item reveal. Show_Item sets the closed look, with particles on and the
 * type's showcase icon. An ItemShow message whose Key parses to this slot's index then opens it,
 * hiding the particles and possibly swapping the icon. Only type 3 also shows the hero name and
 * medal bonus.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex {
    /// <summary>
    /// 道具展示
    /// </summary>
    public class UI_ShowItem_Item : BaseUIItem
    {
        public Image _Icon;
        public Transform _ItemAdd;
        public Text _MetalAdd;
        public Text _Name;
        public Transform Particle;

        int itemType;
        int index;

        void Awake() {
            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.ItemShow, (p) => {
                // Key is parsed with int.Parse, which throws on a non-numeric key. Inactive slots
                // ignore the message, and Values carries the hero id.
                if (this.gameObject.activeSelf && index == int.Parse(p.Key)) {
                    ShowOpenItem((int)p.Values);
                }
            });
        }
        public override void Show_Item(int _itemType, int _index) {
            this.itemType = _itemType;
            this.index = _index;
            Particle.gameObject.SetActive(true);
            _ItemAdd.gameObject.SetActive(false);
            _Icon.sprite = Resources.Load<GameObject>("03_ItemPrefab/ItemShow_" + _itemType).GetComponent<SpriteRenderer>().sprite;
        }

        /// <summary>
        /// Types 3 and 4 show the hero's icon and need heroId in the follow dictionary; type 3 also
        /// shows the medal bonus. Other types keep the icon that Show_Item gave them.
        /// </summary>
        void ShowOpenItem(int heroId) {
            Particle.gameObject.SetActive(false);
            // An empty path leaves the icon unchanged; type 5 switches to the fixed Item_5 sprite.
            string path = "";
            if (itemType ==3) {
                path = "03_ItemPrefab/Hero_" + Game.C_PlayerData._World._Data.m_Follow[heroId].GetHeroIcon();
                _ItemAdd.gameObject.SetActive(true);
                Game.C_Localization.BulitText(_MetalAdd, 213, new string[] { Function_World.ShowAttVal(Enum_Battle_Att.B_AllDamage, (Game.C_PlayerData._World._Data.m_Follow[heroId].HeroMetalDamage() - 1)) });
                // heroId serves both as the follow dictionary key and as the hero config key here.
                Game.C_Localization.BulitText(_Name, Game.C_CfgData.DataCfg_Hero[heroId].Name);
            } else if(itemType == 4) {
                path = "03_ItemPrefab/Hero_" + Game.C_PlayerData._World._Data.m_Follow[heroId].GetHeroIcon();
            } else if (itemType == 5) {
                path = "03_ItemPrefab/Item_5";
            }
            if (path != "") {
                _Icon.sprite = Resources.Load<GameObject>(path).GetComponent<SpriteRenderer>().sprite;
            }
        }
    }
}
