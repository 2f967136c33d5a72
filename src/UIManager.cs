/*
 * Loads UI forms from Resources by path, parents each under a layer node of the canvas chosen by
 * its form type, and shows or hides it by its show mode. _IniCanvas must run first for each scene,
 * because it binds the layer nodes and clears the three form collections. Normal and HideOther
 * forms are tracked in _ShownForms. ReverseChange forms go on a stack, where only the top is
 * active and the form below it is frozen. Floating texts such as tips, stat gains and damage
 * numbers come from the shared object pool and are placed under the canvas's UIText node.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
    /// <summary>
    /// UI管理: forms keyed by their Resources path (UIConst), on the scene's canvas.
    /// </summary>
    public class UIManager
    {
        private const string CanvasPath = "04_UIPrefab/00_Common/Canvas";

        private Transform _Canvas;
        private Transform _Normal;
        private Transform _Fixed;
        private Transform _PopUp;
        private Transform _TextRoot;
        // 所有加载过的窗体
        private Dictionary<string, BaseUIForm> _AllForms = new Dictionary<string, BaseUIForm>();
        // 当前显示的窗体 (Normal and HideOther modes)
        private Dictionary<string, BaseUIForm> _ShownForms = new Dictionary<string, BaseUIForm>();
        // 反向切换的窗体栈
        private Stack<BaseUIForm> _StackForms = new Stack<BaseUIForm>();

        public float UI_Height
        {
            // Reads the height from the canvas rect's sizeDelta, so it throws until _IniCanvas has
            // bound a canvas.
            get { return _Canvas.GetComponent<RectTransform>().sizeDelta.y; }
        }

        /// <summary>
        /// Runs on every scene load: takes the scene's canvas, else makes one, and forgets the last
        /// scene's forms.
        /// </summary>
        public void _IniCanvas()
        {
            GameObject canvas = GameObject.FindGameObjectWithTag(UIConst.SYS_TAG_CANVAS);
            if (canvas == null)
            {
                canvas = Object.Instantiate(Resources.Load<GameObject>(CanvasPath));
            }
            _Canvas = canvas.transform;
            _Normal = _Canvas.Find("Normal");
            _Fixed = _Canvas.Find("Fixed");
            _PopUp = _Canvas.Find("PopUp");
            _TextRoot = _Canvas.Find("UIText");
            // Clearing the caches here makes each scene load its forms anew under its own canvas.
            _AllForms.Clear();
            _ShownForms.Clear();
            _StackForms.Clear();
        }

        public void _ShowUIForms(string path)
        {
            BaseUIForm form;
            // A path not seen since the last _IniCanvas is instantiated once and cached; later
            // calls reuse that same instance.
            if (!_AllForms.TryGetValue(path, out form))
            {
                form = Object.Instantiate(Resources.Load<GameObject>(path)).GetComponent<BaseUIForm>();
                // Forms set their type in Awake, so it is read after instantiation.
                switch (form.CurrentUIType.UIForms_Type)
                {
                    case UIFormType.Normal:
                        form.transform.SetParent(_Normal, false);
                        break;
                    case UIFormType.Fixed:
                        form.transform.SetParent(_Fixed, false);
                        break;
                    case UIFormType.PopUp:
                        form.transform.SetParent(_PopUp, false);
                        break;
                }
                _AllForms.Add(path, form);
            }
            // The show mode decides what happens to the other forms. For example, opening
            // HideOther form C while Normal form A and stacked form B are up hides A and B, and
            // records C next to A in _ShownForms.
            switch (form.CurrentUIType.UIForms_ShowMode)
            {
                case UIFormShowMode.Normal:
                    _ShownForms[path] = form;
                    form.Display();
                    break;
                case UIFormShowMode.ReverseChange:
                    // A form that is already anywhere in the stack is left as it is, even if it is
                    // not on top.
                    if (_StackForms.Contains(form))
                    {
                        return;
                    }
                    if (_StackForms.Count > 0)
                    {
                        // The previous top is frozen, not hidden, before the new form goes above
                        // it.
                        _StackForms.Peek().Freeze();
                    }
                    _StackForms.Push(form);
                    form.Display();
                    break;
                case UIFormShowMode.HideOther:
                    foreach (BaseUIForm item in _ShownForms.Values)
                    {
                        item.Hiding();
                    }
                    // Stacked forms are hidden but stay in the stack, so closing the HideOther
                    // form can bring the top back.
                    foreach (BaseUIForm item in _StackForms)
                    {
                        item.Hiding();
                    }
                    _ShownForms[path] = form;
                    form.Display();
                    break;
            }
        }

        public void _CloseUIForms(string path)
        {
            BaseUIForm form;
            if (!_AllForms.TryGetValue(path, out form))
            {
                return;
            }
            if (form.CurrentUIType.UIForms_ShowMode == UIFormShowMode.ReverseChange)
            {
                if (_StackForms.Count == 0 || _StackForms.Peek() != form)
                {
                    // A form under the top is hidden and taken out; the top stays shown.
                    if (_StackForms.Contains(form))
                    {
                        form.Hiding();
                        // The rebuild keeps the stack's order. Where enumerates from the top,
                        // Reverse puts the bottom first, and the new Stack pushes the bottom
                        // first. For example, [C top, B, A] without B gives [C top, A].
                        _StackForms = new Stack<BaseUIForm>(_StackForms.Where(item => item != form).Reverse());
                    }
                    return;
                }
                // Closing the top pops it and redisplays the form below, which becomes the new
                // top.
                _StackForms.Pop().Hiding();
                if (_StackForms.Count > 0)
                {
                    _StackForms.Peek().Redisplay();
                }
                return;
            }
            // Remove returns false for a form that is not shown now, so a second close does not
            // hide it again.
            if (_ShownForms.Remove(path))
            {
                form.Hiding();
            }
            // Closing a HideOther form redisplays every form still in _ShownForms, plus the stack
            // top, including Normal forms that _NormalFromsClose had hidden.
            if (form.CurrentUIType.UIForms_ShowMode == UIFormShowMode.HideOther)
            {
                foreach (BaseUIForm item in _ShownForms.Values)
                {
                    item.Redisplay();
                }
                if (_StackForms.Count > 0)
                {
                    _StackForms.Peek().Redisplay();
                }
            }
        }

        public void _NormalFromsClose()
        {
            // The forms are only hidden and stay in _ShownForms, so _NormalFromsShow brings the
            // same set back.
            foreach (BaseUIForm item in _ShownForms.Values)
            {
                if (item.CurrentUIType.UIForms_Type == UIFormType.Normal)
                {
                    item.Hiding();
                }
            }
        }

        public void _NormalFromsShow()
        {
            foreach (BaseUIForm item in _ShownForms.Values)
            {
                if (item.CurrentUIType.UIForms_Type == UIFormType.Normal)
                {
                    item.Redisplay();
                }
            }
        }

        public UISliderControl _UpSliderBar(Scrollbar scrollbar)
        {
            UISliderControl control = scrollbar.GetComponent<UISliderControl>();
            if (control == null)
            {
                control = scrollbar.gameObject.AddComponent<UISliderControl>();
            }
            return control;
        }

        // 浮动文字: from the pool, under the canvas, started by UIAnim.
        private void ShowText(string path, Vector3 pos, string text, float delay)
        {
            Transform item = Game.C_ObjectPool.SpawnObjByName(path, _TextRoot, pos);
            Text showText = item.GetComponent<Text>();
            if (text != null)
            {
                showText.text = text;
            }
            item.GetComponent<UIAnim>().IniTextShow(delay);
        }

        public void _ShowTip(int textId)
        {
            ShowText("14_UIText/Text_Tip", Vector3.zero, Game.C_Localization.BulitText(textId), 0);
        }

        public void _ShowAtt(Vector2 pos, int textId, double val)
        {
            ShowText("14_UIText/Text_Att", pos, Game.C_Localization.BulitText(textId) + " +" + Function_World.ShowDoubleVal(val), 0);
        }

        public void _ShowItem(Vector2 pos, string name)
        {
            ShowText("14_UIText/Item_" + name, pos, null, 0);
        }

        public void _ShowDamage(DamageText damage)
        {
            string path = "14_UIText/Text_Damage_Normal";
            bool show = Game.C_SetData.NormalDamageShow;
            // M_Type 3 picks the heal prefab and is checked before M_Crit, so it wins over a crit.
            // It still follows the normal-damage setting, because only the crit branch swaps the
            // setting.
            if (damage.M_Type == 3)
            {
                path = "14_UIText/Text_Damage_Heal";
            }
            else if (damage.M_Crit)
            {
                path = "14_UIText/Text_Damage_Crit";
                show = Game.C_SetData.HitDamageShow;
            }
            if (show)
            {
                ShowText(path, damage.M_Pos, Function_World.ShowDoubleVal(damage.M_Val), damage.M_Delay);
            }
        }
    }
}
