using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
    /// <summary>
    /// Runs a popup that offers up to three artifacts. An ArtfactSelet message delivers a list of
    /// artifact ids, resets the selection to the first one, hides every button, and then shows one
    /// button per id. Btn_1 to Btn_3 set Selet as an index into that list and refresh the two
    /// description texts. Btn_Ok sends the chosen id as "GetNewArtfact" and closes the form.
    /// </summary>
    public class UIBattle_SeletArtifact : BaseUIForm
    {
        public Image[] _Icon;
        public Text[] _Name;
        public Transform[] _Btn;
        public Text _Des_1;
        public Text _Des_2;

        private List<int> _data;
        private int Selet;

        void Awake()
        {
            CurrentUIType.UIForms_Type = UIFormType.PopUp;
            CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
            CurrentUIType.UIForm_LucencyType = UIFormLucenyType.HalfLucecy;//this窒継象砿扨五

            Game.C_Localization._AllBulitText(gameObject);

            RigisterButtonObjectEvent("Btn_Ok", p => {
                // Selet is a position in _data, so _data[Selet] turns the chosen button into an
                // artifact id.
                Game.C_MsgEvent.SendMessage(EnumEvenKey.ArtfactGet,new EvenK_V("GetNewArtfact",_data[Selet]));
                Game.C_UI._CloseUIForms(UIConst.UIBattle_SeletArtifact);

            });

            RigisterButtonObjectEvent("Btn_1", p =>
            {
                Selet = 0;
                showDes();
            });
            RigisterButtonObjectEvent("Btn_2", p =>
            {
                Selet = 1;
                showDes();
            });
            RigisterButtonObjectEvent("Btn_3", p =>
            {
                Selet = 2;
                showDes();
            });

            Game.C_MsgEvent.AddMsgListener(EnumEvenKey.ArtfactSelet, p=> {
                if(p.Key=="ArtfactSelet")
                {
                    _data = (List<int>)p.Values;
                    // The selection is reset for every new list, so an index left over from an
                    // earlier offer is not carried forward.
                    Selet = 0;
                    showDes();

                    for (int i = 0; i < _Btn.Length; i++)
                    {
                        _Btn[i].gameObject.SetActive(false);
                    }

                    // _data.Count must not exceed the lengths of _Btn, _Name and _Icon, because
                    // showArtfact indexes all three with i.
                    for (int i = 0; i < _data.Count; i++)
                    {
                        showArtfact(i, _data[i]);
                    }
                }
            });
        }

        void showArtfact(int i,int id)
        {
            _Btn[i].gameObject.SetActive(true);
            Game.C_Localization.BulitText(_Name[i], Game.C_CfgData.DataCfg_Artifact[id].Name);
            _Icon[i].sprite = Resources.Load<GameObject>("03_ItemPrefab/Artifact_" + id).GetComponent<SpriteRenderer>().sprite;
        }

        void showDes()
        {
            var data = Game.C_CfgData.DataCfg_Artifact[_data[Selet]];
            // _Des_1 fills the config's Des text with the formatted UpAtt2 value. _Des_2 fills
            // text 401 with UpAtt × 100, so an UpAtt of 0.15 is shown as about 15.
            Game.C_Localization.BulitText(_Des_1, data.Des, new string[] { Function_World.ShowAttVal((Enum_Battle_Att)data.UpAtt2_Type, data.UpAtt2_Vall) });
            Game.C_Localization.BulitText(_Des_2, 401, new string[] { (data.UpAtt * 100f).ToString() });
            
        }

    }
}
