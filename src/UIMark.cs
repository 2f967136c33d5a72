/*
 * Shows one shared mask, the canvas's UIMask child, next to a given form. SetMask moves it into
 * the form's parent at the form's sibling index: when the mask comes from another parent, this
 * pushes the form one place later, so the form is drawn over it. ClosedMask hides it again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
    /// <summary>
    /// 遮罩: the canvas's UIMask node, shown just under the popup form.
    /// </summary>
    public class UIMark
    {
        private static UIMark _Instance;

        public static UIMark GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new UIMark();
            }
            return _Instance;
        }

        private Transform Mask()
        {
            return GameObject.FindGameObjectWithTag(UIConst.SYS_TAG_CANVAS).FindTheChild("UIMask");
        }

        public void SetMask(GameObject form, UIFormLucenyType lucency)
        {
            Transform mask = Mask();
            mask.SetParent(form.transform.parent, false);
            mask.SetSiblingIndex(form.transform.GetSiblingIndex());
            // Either half lucency type gives 50% black; any other type leaves the mask fully
            // transparent.
            mask.GetComponent<Image>().color = new Color(0, 0, 0, lucency == UIFormLucenyType.HalfLucecy || lucency == UIFormLucenyType.HalfPentrate ? 0.5f : 0f);
            mask.gameObject.SetActive(true);
        }

        public void ClosedMask()
        {
            Mask().gameObject.SetActive(false);
        }
    }
}
