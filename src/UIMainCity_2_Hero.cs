/*
 * Hero page. Start adds one item for each follower in m_Follow, and each "GetNewHero" message adds
 * one more. Any HeroUpData, BattleAttUpData or GetNewHero message recomputes the totals for damage
 * and medals.
 */
using UnityEngine;
using UnityEngine.UI;
namespace RenroRex
{
    using static Game;

    public class UIMainCity_2_Hero : BaseUIForm
    {
        public Transform Herodata_Prefab;
        public Transform HeroPlane;
        public Text _AllDamge;
        public Text _Matal;
        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Normal;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;
            C_Localization._AllBulitText(this.gameObject);
            C_MsgEvent.AddMsgListener(EnumEvenKey.HeroUpData, p =>
            {
                UpdataShow();
            });
            C_MsgEvent.AddMsgListener(EnumEvenKey.BattleAttUpData, p =>
            {
                UpdataShow();
            });
            C_MsgEvent.AddMsgListener(EnumEvenKey.Hero, p =>
            {
                if (p.Key == "GetNewHero")
                {
                    // Appends an item for the hero id carried by the message and then refreshes
                    // the totals.
                    ShowNewHeroData((int)p.Values);
                    UpdataShow();
                }
            });
        }

        void Start()
        {
            foreach (var item in C_PlayerData._World._Data.m_Follow)
            {
                ShowNewHeroData(item.Value.M_CfgId);
            }

            UpdataShow();
        }

        void ShowNewHeroData(int cfgId)
        {
            Transform heroItem = GameObject.Instantiate(Herodata_Prefab);
            heroItem.SetParent(HeroPlane);
            heroItem.localScale = Vector3.one;
            heroItem.GetComponent<UI_HeroData_Item>().Show_Item(cfgId);
        }

        /// <summary>
        /// Adds up HeroDamage and M_Medal over all followers. The medal cap is n(n-1)/2 for n
        /// followers, e.g. 4 followers give a cap of 6, so the label shows something like "2/6".
        /// </summary>
        void UpdataShow()
        {
            double AllDamge = 0;
            int Materl = 0;
            int MaxMaterl = 0;
            foreach (var data in C_PlayerData._World._Data.m_Follow)
            {
                AllDamge += data.Value.HeroDamage();
            }
            _AllDamge.text = Function_World.ShowDoubleVal(AllDamge);

   

            foreach (var data in C_PlayerData._World._Data.m_Follow)
            {
                Materl += data.Value.M_Medal;
            }

            MaxMaterl = C_PlayerData._World._Data.m_Follow.Count * (C_PlayerData._World._Data.m_Follow.Count - 1)/2;
            _Matal.text = Materl + "/" + MaxMaterl;
        }

    }
}
