/*
 * Shows one follower hero's row: icon, class, level, damage, medal count, learned skills and one
 * action button that either learns a pending skill or buys a level. Show_Item picks the hero from
 * the player's follow dictionary and builds the row. The listeners added in Awake then redraw it
 * when that hero changes, battle attributes change, or gold is spent or gained. Whether
 * M_LearnSkill has a first entry decides, in HeroUpLevel, UpDataGold and UpDataHero alike, which
 * cost is checked and shown. The skill strip under Plane holds the learned skills plus at most one
 * locked skill, and ShowNewSkill extends it in place after a learn.
 */
using DG.Tweening;
using RenroRex;
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex {
    /// <summary>
    /// 英雄属性 界面item
    /// </summary>
    public class UI_HeroData_Item : BaseUIItem {
        public Image _Icon;
        public Text _Name;
        public Text _Level;
        public Text _Damage;
        public Image _ClassIcon;
        public Button _LevelUp;
        public Text _Cost;
        public Text _DamageAdd;
        public Text _LearnSkill;
        public Image _MedalIcon;
        public Text _Medal;

        /// <summary>
        /// Parent for the floating text spawned when a skill is learned; the level-up effect is
        /// spawned under _Icon instead.
        /// </summary>
        public Transform ShowAnimAttPlane;

        //技能的显示
        public Transform Plane;
        /// <summary>
        /// Set by Show_Item; every handler and refresh reads it, so Show_Item must run before any
        /// of the messages below arrive.
        /// </summary>
        HeroData heroData;

        /// <summary>
        /// Listeners are registered once and compare against whatever heroData holds when a message
        /// arrives.
        /// </summary>
        void Awake() {
            Game.C_Localization._AllBulitText(this.gameObject);

            RigisterButton("Btn_LevelUP", HeroUpLevel);
            RigisterButton("Icon", HeroDes);

            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.HeroUpData, (p) => {
                // HeroUpData carries a hero config id in Values, and only the matching row
                // redraws.
                if ((int)p.Values == heroData.M_CfgId) {
                    UpDataHero();
                }
                // A GetSkill message for this hero runs both blocks: the row is redrawn first,
                // then ShowNewSkill grows the skill strip.
                if (p.Key == "GetSkill" && (int)p.Values == heroData.M_CfgId) {
                    ShowNewSkill();
                }
            });
            // A battle attribute change can alter damage, so every row redraws whichever hero it
            // shows.
            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.BattleAttUpData, (p) => {
                UpDataHero();
            });
            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.ItemUpData, (p) => {
                // A gold change only affects what can be afforded, so only the button state is
                // refreshed.
                if (p.Key == "CostGold") {
                    UpDataGold();
                }
                if (p.Key == "GetGold") {
                    UpDataGold();
                }
            });
        }
        /// <summary>
        /// Opens the description form first, then sends it this hero's config id.
        /// </summary>
        void HeroDes() {
            Game.C_UI._ShowUIForms("04_UIPrefab/04_Battle/UIBattle_HeroDes");
            Game.C_MsgEvent.SendMessage(EnumEvenKey.UI, new EvenK_V("UIBattle_HeroDes", heroData.M_CfgId));
        }
        public override void Show_Item(int id, int data = 0) {
            // id is a key into the player's follow dictionary.
            heroData = Game.C_PlayerData._World._Data.m_Follow[id];
            Game.C_Localization.BulitText(this._Name, Game.C_CfgData.DataCfg_Hero[heroData.M_CfgId].Name);

            this._ClassIcon.sprite = Resources.Load<GameObject>("03_ItemPrefab/HeroClass_" + Game.C_CfgData.DataCfg_Hero[id].HeroClass).GetComponent<SpriteRenderer>().sprite;
            this._Icon.sprite = Resources.Load<GameObject>("03_ItemPrefab/Hero_" + heroData.GetHeroIcon()).GetComponent<SpriteRenderer>().sprite;
            // UpDataHero fills the numbers and the button; ShowAllSkill rebuilds the skill strip
            // from scratch.
            UpDataHero();
            ShowAllSkill();
        }
        string anim_HeroAtt_Path = "14_UIText/Anim_UI_HeroAtt";

        string Skill_Path = "15_UIItem/Hero_Skill";
        string anim_LevelUp_Path = "14_UIText/Anim_UI_LevelUp";
        /// <summary>
        /// With a pending skill, learns the first entry of M_LearnSkill; otherwise buys one level.
        /// Each branch repeats the UpDataGold gold check and returns with no effect when gold is
        /// short.
        /// </summary>
        void HeroUpLevel() {
            if (heroData.M_LearnSkill.Count > 0) {
                if(Game.C_PlayerData._World._Data.m_Gold < heroData.SkillLearnCost(heroData.M_LearnSkill[0])) {
                    return;
                }
                // The floating text is spawned and filled before HeroSkillLearn runs. Scale and
                // anchored position are set explicitly so it sits at the parent's origin at normal
                // size.
                Transform animObj = Game.C_ObjectPool.SpawnObjByName(anim_HeroAtt_Path, ShowAnimAttPlane, Vector3.zero);
                animObj.localScale = Vector3.one;
                animObj.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;
                var cfg = Game.C_CfgData.DataCfg_HeroSkill[heroData.M_LearnSkill[0]];
                var text = animObj.gameObject.FindTheChild("Text").GetComponent<Text>();
                // The description takes one argument: the skill's ArgVal formatted according to
                // its attribute type.
                Game.C_Localization.BulitText(text,cfg.Des, new string[] { Function_World.ShowAttVal((Enum_Battle_Att)cfg.EffectArg, cfg.ArgVal) });
                heroData.HeroSkillLearn(heroData.M_LearnSkill[0]);
            } else {
                if (Game.C_PlayerData._World._Data.m_Gold < heroData.LevelUPCost(1, -1)) {
                    return;
                }
                // The level is bought before the effect is spawned, and the effect is placed on
                // the hero icon.
                heroData.HeroLevelUp(1);

                Transform animObj = Game.C_ObjectPool.SpawnObjByName(anim_LevelUp_Path, this._Icon.transform, Vector3.zero);
                animObj.localScale = Vector3.one;
                animObj.GetComponent<RectTransform>().anchoredPosition = Vector3.zero;

            }
        }

        /// <summary>
        /// Redraws level, damage, button state and medal. It then switches the cost panel between
        /// learning and levelling, using the same pending-skill test as HeroUpLevel.
        /// </summary>
        void UpDataHero() {
            this._Level.text = heroData.M_Level.ToString();
            this._Damage.text = Function_World.ShowDoubleVal(heroData.HeroDamage(), true);
            UpDataGold();
            UpDataMedal(heroData.M_Medal);
            if (heroData.M_LearnSkill.Count > 0) {
                ShowSkillCost();
            } else {
                ShowLevelCost();
            }
        }

        //奖牌的数量
        void UpDataMedal(int num) {
            // A count of 0 hides the medal icon and leaves the _Medal text as it was.
            if(num == 0) {
                _MedalIcon.gameObject.SetActive(false);
                return;
            }
            _MedalIcon.gameObject.SetActive(true);
            _Medal.text = num.ToString();
        }

        //更新是否可升级
        void UpDataGold() {
            // Only gold strictly below the cost disables the button. For example, a cost of 100
            // with 100 gold leaves it interactable.
            if (heroData.M_LearnSkill.Count > 0) {
                if (Game.C_PlayerData._World._Data.m_Gold < heroData.SkillLearnCost(heroData.M_LearnSkill[0])) {
                    this._LevelUp.interactable = false;
                } else {
                    this._LevelUp.interactable = true;
                }
            } else {
                if (Game.C_PlayerData._World._Data.m_Gold < heroData.LevelUPCost(1, -1)) {
                    this._LevelUp.interactable = false;
                } else {
                    this._LevelUp.interactable = true;
                }
            }
        }
        //技能学习
        void ShowSkillCost() {
            // Learning mode hides the damage gain and shows the pending skill's name next to its
            // cost.
            _DamageAdd.gameObject.SetActive(false);
            _LearnSkill.gameObject.SetActive(true);
            this._Cost.text = "      " + Function_World.ShowDoubleVal(heroData.SkillLearnCost(heroData.M_LearnSkill[0]),true);
            Game.C_Localization.BulitText(this._LearnSkill, Game.C_CfgData.DataCfg_HeroSkill[heroData.M_LearnSkill[0]].Name);
        }
        //英雄升级
        void ShowLevelCost() {
            _DamageAdd.gameObject.SetActive(true);
            _LearnSkill.gameObject.SetActive(false);
            this._Cost.text = "      " + Function_World.ShowDoubleVal(heroData.LevelUPCost(1, -1), true);
            // The gain shown is HeroDamage(0, true), formatted the same way as the cost.
            _DamageAdd.text = "      +" + Function_World.ShowDoubleVal(heroData.HeroDamage(0, true), true);
        }

        /// <summary>
        /// Walks the hero's configured skills in order. Learned skills are shown bright; the first
        /// unlearned one is shown dimmed with its learn level, and the loop stops there. For
        /// example, configured skills A, B and C with only A learned show A bright, B locked and no
        /// C.
        /// </summary>
        void ShowAllSkill() {
            //清除
            for (int i = 0, max = Plane.childCount; i < max; i++) {
                // The child count is read once and child 0 is despawned each pass, because
                // despawning detaches it and changes the indices.
                Game.C_ObjectPool.DeSpawn(Plane.GetChild(0), true);
            }
            foreach (var item in Game.C_CfgData.DataCfg_Hero[heroData.M_CfgId].HeroSkill) {
                if(heroData.M_HeroSkill.Contains(item)) {
                    ShowHeroSkill(item, 0);
                } else {
                    ShowHeroSkill(item, Game.C_CfgData.DataCfg_HeroSkill[item].learnLevel);
                    break;
                }
            }
        }
        void ShowNewSkill() {
            // The last strip entry is taken as the skill just learned. This holds when
            // ShowAllSkill built the strip and skills are learned in config order.
            var skillTrans = Plane.GetChild(Plane.childCount - 1);
            var textObj = skillTrans.gameObject.FindTheChild("Text").GetComponent<Text>();
            skillTrans.GetComponent<Image>().color = Color.white;
            textObj.enabled = false;
            // From() makes the icon start at twice its size and bounce down to its current scale
            // over 0.5 seconds.
            skillTrans.DOScale(new Vector3(2, 2, 2), 0.5f).From().SetEase(Ease.OutBounce);
            // M_HeroSkill.Count is the index of the next configured skill. With three configured
            // and two learned, HeroSkill[2] is appended; with all three learned, nothing is added.
            if (heroData.M_HeroSkill.Count < Game.C_CfgData.DataCfg_Hero[heroData.M_CfgId].HeroSkill.Length) {
                int id = Game.C_CfgData.DataCfg_Hero[heroData.M_CfgId].HeroSkill[heroData.M_HeroSkill.Count];
                ShowHeroSkill(id, Game.C_CfgData.DataCfg_HeroSkill[id].learnLevel);
            }
        }
        /// <summary>
        /// showLevel 0 draws a learned icon, white with no text. Any other value draws it dark grey
        /// with localized text 204 holding that level.
        /// </summary>
        void ShowHeroSkill(int skillId, int showLevel) {
            var skillTrans = Game.C_ObjectPool.SpawnObjByName(Skill_Path, Plane, Vector3.one);
            skillTrans.localScale = Vector3.one;
            skillTrans.GetComponent<Image>().sprite = Resources.Load<GameObject>("03_ItemPrefab/HeroSkill_" + Game.C_CfgData.DataCfg_HeroSkill[skillId].Icon).GetComponent<SpriteRenderer>().sprite;
            var textObj = skillTrans.gameObject.FindTheChild("Text").GetComponent<Text>();
            if (showLevel == 0) {
                skillTrans.GetComponent<Image>().color = Color.white;
                textObj.enabled = false;
            } else {
                skillTrans.GetComponent<Image>().color = new Color(0.25f, 0.25f, 0.25f, 1);
                textObj.enabled = true;
                Game.C_Localization.BulitText(textObj, 204, new string[] { showLevel.ToString() });
            }
        }
    }
}
