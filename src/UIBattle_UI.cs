using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
    /// <summary>
    /// Runs the fixed battle HUD. It has buttons that send Maze_Next and Maze_End to the maze
    /// manager, an ammo counter, and two skill buttons. An IniSkill message loads the skill weapons
    /// into Skill_Data. Update then shows icon i each frame while that weapon has NoTargetAttack
    /// set or a current target. Pressing a skill button sets Work on that weapon, but only when it
    /// has both energy and ammo.
    /// </summary>
    public class UIBattle_UI : BaseUIForm
    {
        public Text layer;
        public Transform Ammo;
        public Text Ammo_Num;
        public Transform[] Skill_Icon;
        List<EntityAttackData> Skill_Data = new List<EntityAttackData>();
        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.Fixed;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.Normal;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.Lucecy;//this窒継象砿扨五
            Game.C_Localization._AllBulitText(gameObject);

            RigisterButtonObjectEvent("Btn_Enter", p => {
                Game.C_MsgEvent.SendMessage(EnumEvenKey.MazeManager, new EvenK_V("Maze_Next", 0));
            });
            RigisterButtonObjectEvent("Btn_Out", p => {
                Game.C_MsgEvent.SendMessage(EnumEvenKey.MazeManager, new EvenK_V("Maze_End", 0));
            });

            RigisterButtonObjectEvent("Skill_0", p => {
                ShowSkill(0);
            });
            RigisterButtonObjectEvent("Skill_1", p => {
                ShowSkill(1);
            });

            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.UI, p=> {
                if(p.Key== "Ammo_Updata")
                {
                    // An ammo count of 0 hides the counter; any other value shows it, so 7 is
                    // displayed as "7".
                    if((int)p.Values==0)
                    {
                        Ammo.gameObject.SetActive(false);
                    }
                    else
                    {
                        Ammo.gameObject.SetActive(true);
                        Ammo_Num.text = p.Values.ToString();
                    }
                }
            });

            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.Skill, p=> {
                if(p.Key== "IniSkill")
                {
                    // The icons are hidden on load, and Update turns each one back on in the next
                    // frame if its weapon qualifies.
                    Skill_Icon[0].gameObject.SetActive(false);
                    Skill_Icon[1].gameObject.SetActive(false);

                    Skill_Data.Clear();

                    List<EntityAttackData> temp =(List<EntityAttackData>)p.Values;

                    // Copying into Skill_Data keeps this form's list separate from the sender's
                    // list object. The EntityAttackData entries themselves are shared, so Update
                    // sees their live state.
                    for (int i = 0; i < temp.Count; i++)
                    {
                        Skill_Data.Add(temp[i]);
                    }
                }
            });


        }

        private void OnEnable()
        {
            Skill_Icon[0].gameObject.SetActive(false);
            Skill_Icon[1].gameObject.SetActive(false);
        }

        private void Update()
        {
            // Skill_Data must not hold more entries than Skill_Icon has elements, because icon i
            // is addressed by the same index.
            for (int i = 0; i < Skill_Data.Count; i++)
            {
                if (Skill_Data[i].NoTargetAttack || Skill_Data[i].Target_Now != null)
                {
                    Skill_Icon[i].gameObject.SetActive(true);
                }
                else
                {
                    Skill_Icon[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// id must be below Skill_Data.Count. When the check fails, nothing happens, and Work stays
        /// as it was.
        /// </summary>
        void ShowSkill(int id)
        {
            if(Skill_Data[id].OwnEnergy&&Skill_Data[id].OwnAmmo)
            {
                Skill_Data[id].Work = true;
            }
        }
    }
}
