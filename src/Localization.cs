/*
 * Fills UI Text components with strings from the language table, picking the column for the
 * current language setting and applying one font loaded at construction. A string is built by
 * looking up the id, replacing each '#' with the next argument, turning literal "\n" pairs into
 * line breaks, then adding an optional prefix text and suffix. _AllBulitText applies this to a
 * whole hierarchy, reading ids from object names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace RenroRex{
    public class Localization 
    {
        public void _AllBulitText(GameObject goParent)
        {
            List<Transform> children = new List<Transform>();
            // Inactive children are included, and so is the parent itself.
            children.AddRange(goParent.GetComponentsInChildren<Transform>(true));
            for (int i = 0; i < children.Count; i++)
            {
                // Matches names such as "Text_12", which shows text 12; an object named just
                // "Text" is skipped. The part after the first underscore must parse as an integer
                // or int.Parse throws, and the object needs a Text component.
                if (children[i].name != "Text" && children[i].name.Split('_')[0] == "Text")
                {
                    string txt = "";
                    int id = int.Parse(children[i].name.Split('_')[1]);
                    txt = GetLanguageTxt(id);
                    children[i].GetComponent<Text>().text = txt;
                    children[i].GetComponent<Text>().font = _font;
                }
            }
        }
        public void BulitText( Text text, int id, string[] TextArg = null, int FristId = 0, string otherText = "")
        {
            // Id 0 only logs a warning and leaves the text as it was.
            if (id == 0)
            {
                Debug.LogWarning("Localization id =" + id);
                return;
            }
            text.font = _font;
            text.text = BulitText( id, TextArg, FristId, otherText);
        }
        public void BulitText(ShrinkText text, int id, string[] TextArg = null, int FristId = 0, string otherText = "")
        {
            // Same id 0 rule as the Text overload; a ShrinkText gets the same font and string.
            if (id == 0)
            {
                Debug.LogWarning("Localization id =" + id);
                return;
            }
            text.font = _font;
            text.text = BulitText(id, TextArg, FristId, otherText);
        }
        /// <summary>
        /// Shows the given string as is, with the shared font and no lookup.
        /// </summary>
        public void BulitText(Text text, string otherText = "")
        {
            text.font = _font;
            text.text = otherText;
        }

        /// <summary>
        /// 两个不需要拼接,不需要拼接外部参数
        /// </summary>
        public void Bulit_Tip_Des(Text text,int _Tipid,int _DesId)
        {
            string txt = "";
            // The title is wrapped in rich text tags, yellow at size 30, and the description
            // follows on a new line.
            txt = "<color=yellow><size=30>"+Game.C_Localization.GetLanguageTxt(_Tipid)+"</size></color>";
            txt += "\n" + Game.C_Localization.GetLanguageTxt(_DesId);
            text.font = _font;
            text.text = txt;
        }
        private string GetText(string data,string[] TextArg=null)
        {

            // Without arguments any '#' stays in the text.
            if (TextArg == null)
            {

                return data;
            }
            string newData = "";

            string[] parts = data.Split('#');
            if (parts.Length == 1)
            {
                return data;
            }
            // Each '#' takes the argument at its position: "Gain # gold in # days" with {"5","3"}
            // gives "Gain 5 gold in 3 days". TextArg needs at least as many entries as there are
            // '#' marks; extra entries are ignored.
            for (int i = 0; i < parts.Length-1; i++)
            {
                newData += parts[i] + TextArg[i];
            }
            data = newData + parts[parts.Length - 1];
            return data;
        }

        public string BulitText( int id, string[] TextArg = null, int FristId = 0, string otherText = "")
        {
            string txt = "";
            string txt_2 = "";
            txt = Game.C_Localization.GetLanguageTxt(id);
            txt = GetText(txt, TextArg);
            // Replaces a backslash followed by n, as stored in the table, with a real line break.
            txt = txt.Replace("\\n", "\n");
            // A FristId above 0 prepends its text and a space: prefix "Level" and text "Up" give
            // "Level Up", then otherText.
            if (FristId > 0)
            {
                txt_2 = Game.C_Localization.GetLanguageTxt( FristId) + " ";
            }
            return txt_2 + txt + otherText;
        }
        private string _fontPath = "07_Font/SIMHEI";
        private Font _font;
        public Localization()
        {
            // Resources.Load returns null if no font sits at this path under a Resources folder.
            _font = Resources.Load<Font>(_fontPath);
        }
        private string GetLanguageTxt(int id)
        {
            // Read on every lookup, so a language change applies to the next text built.
            Enum_Language language = Game.C_SetData.Language;
            string dataName =  "";
            switch (language)
            {
                case Enum_Language.English:
                    dataName = Game.C_CfgData.DataCfg_Language[id].English;
                    break;
                case Enum_Language.Chinese :
                    dataName = Game.C_CfgData.DataCfg_Language[id].Chinese;
                    break;
                case Enum_Language.ChineseTraditional:
                    dataName = Game.C_CfgData.DataCfg_Language[id].ChineseTraditional;
                    break;
                case Enum_Language.German:
                    dataName = Game.C_CfgData.DataCfg_Language[id].German;
                    break;
                case Enum_Language.French:
                    dataName = Game.C_CfgData.DataCfg_Language[id].French;
                    break;
                case Enum_Language.Spanish:
                    dataName = Game.C_CfgData.DataCfg_Language[id].Spanish;
                    break;
                case Enum_Language.Korean:
                    dataName = Game.C_CfgData.DataCfg_Language[id].Korean;
                    break;
                case Enum_Language.Russian:
                    dataName = Game.C_CfgData.DataCfg_Language[id].Russian;
                    break;
                case Enum_Language.Japanese:
                    dataName = Game.C_CfgData.DataCfg_Language[id].Japanese;
                    break;
                // Languages without a case here fall back to English.
                default:
                    dataName = Game.C_CfgData.DataCfg_Language[id].English;
                    break;
            }
            return dataName;
        }
    }
}
