/*
 * One artifact row in a list. Show_Item stores the config id, loads the icon and calls
 * UpDataArtfact, which fills in the name, level and two descriptions, then either the max-level
 * label or the upgrade cost. Awake subscribes to artifact updates for this id and to rune gains or
 * spends, so the row and its level-up button stay current. The level-up handler charges runes at
 * the pre-upgrade price, raises the level, refreshes battle attributes and redraws.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace RenroRex
{
    public class UI_ArtfactData_Item : BaseUIItem
    {

        public Image _Icon;
        public Text _Name;
        public Text _Level;
        public Text _Des_1;
        public Text _Des_2;

        public Text _UpShow;

        public Button _BtnLevelUp;

        public Transform _CostShow;
        public Text _CostText;


        int cfgId;
        /// <summary>
        /// Cost of the next level; 0 marks max level and makes UpDataRunes leave the button
        /// disabled.
        /// </summary>
        double _Cost;
        string anim_LevelUp_Path = "14_UIText/Anim_UI_LevelUp";

        private void Awake()
        {
            Game.C_Localization._AllBulitText(gameObject);
            RigisterButton("Btn_LevelUP", ArtfaUpLevel);
            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.ArtfactUpData, p=> { if (p.Key == cfgId.ToString()) { UpDataArtfact(); } });
            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.ItemUpData, p => { if (p.Key == "GetRunes" || p.Key == "CostRunes") { UpDataRunes(); } });
        }
        public override void Show_Item(int id, int data = 0)
        {
            cfgId = id;
            // The prefab 03_ItemPrefab/Artifact_<id> must exist and carry a SpriteRenderer, or
            // this line throws.
            _Icon.sprite = Resources.Load<GameObject>("03_ItemPrefab/Artifact_" + id).GetComponent<SpriteRenderer>().sprite;
            UpDataArtfact();
        }
        private void UpDataArtfact()
        {
            //可取值
            ArtfactData v_Art = Game.C_PlayerData._Play._Data.m_Artifact[cfgId];
            Cfg_Artifact v_Cfg = Game.C_CfgData.DataCfg_Artifact[cfgId];
            //显示数值
            Game.C_Localization.BulitText(_Name, v_Cfg.Name);
            _Level.text = v_Art.M_Level.ToString();
            Game.C_Localization.BulitText(_Des_1, v_Cfg.Des, new string[] { Function_World.ShowAttVal((Enum_Battle_Att)v_Cfg.UpAtt2_Type, (v_Art.M_Level * v_Cfg.UpAtt2_Vall)) });
            // The second description shows level times UpAtt as a percentage; for example level 3
            // with UpAtt 0.05 gives 15.
            Game.C_Localization.BulitText(_Des_2, 401, new string[] { ((v_Art.M_Level * v_Cfg.UpAtt) * 100).ToString() });
            //满级
            if (v_Art.M_Level >= Game.C_CfgData.DataCfg_Artifact[cfgId].MaxLevel)
            {
                _Cost = 0;
                _UpShow.gameObject.SetActive(true);
                Game.C_Localization.BulitText(_UpShow, 51);
                _CostShow.gameObject.SetActive(false);
                _BtnLevelUp.interactable = false;
                return;
            }
            //未满级
            _UpShow.gameObject.SetActive(false);
            _Cost = Function_World.Artfact_Cost(v_Art);
            _CostText.text = "      " + Function_World.ShowDoubleVal(_Cost);
            UpDataRunes();
        }




        private void UpDataRunes()
        {
            if (_Cost == 0)
            {
                return;
            }
            // The cost is recomputed from the current level rather than read from _Cost, and the
            // button is enabled only when the player's runes cover it.
            if (Game.C_PlayerData._Play._Data.m_Runes < Function_World.Artfact_Cost(Game.C_PlayerData._Play._Data.m_Artifact[cfgId]))
            {
                _BtnLevelUp.interactable = false;
            }
            else
            {
                _BtnLevelUp.interactable = true;
            }
        }

        private void ArtfaUpLevel()
        {
            // The cost is taken before M_Level++, so the upgrade is charged at the current level's
            // price; the same check as in UpDataRunes turns away clicks that arrive while runes
            // are short.
            double v_Cost = Function_World.Artfact_Cost(Game.C_PlayerData._Play._Data.m_Artifact[cfgId]);
            if (Game.C_PlayerData._Play._Data.m_Runes < v_Cost)
            {
                return;
            }

            Transform trans = Game.C_ObjectPool.SpawnObjByName(anim_LevelUp_Path, _Icon.transform, Vector3.zero);
            trans.localScale = Vector3.one;
            trans.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;


            Game.C_PlayerData._Play._Data.m_Artifact[cfgId].M_Level++;
            //箭头属性刷新
            Game.C_TempData.Battle.C_ArtifactUpData();
            //我的 符陛消耗
            Game.C_PlayerData._Play._Data.C_Runes_Cost(v_Cost);
            // Redrawing last shows the new level, the next cost and the button state for the
            // remaining runes.
            UpDataArtfact();
        }
    }
}
