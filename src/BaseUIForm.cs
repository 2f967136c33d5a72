/*
 * Base MonoBehaviour for UI windows: Display, Redisplay, Freeze and Hiding switch the GameObject
 * on or off. For forms whose CurrentUIType is PopUp, Display and Redisplay ask the UIMark
 * singleton for a mask and Hiding closes it. Subclasses wire up their buttons through the
 * protected helpers, which find children by name with UnityHelps.FindTheChild.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RenroRex
{
    /// <summary>
    /// 所有个UI 窗体类的父类，写通用的方法
    /// </summary>
    public class BaseUIForm : MonoBehaviour
    {
        /// <summary>
        /// Starts as a fresh UIType, so the state methods can read UIForms_Type before anything is
        /// assigned through CurrentUIType.
        /// </summary>
        private UIType _CurrentUIType = new UIType();

        public UIType CurrentUIType
        {
            get
            {
                return _CurrentUIType;
            }
            set
            {
                _CurrentUIType = value;
            }
        }

        /// <summary>
        /// 显示状态
        /// </summary>
        public virtual void Display()
        {
            // The object is activated before the mask request, and SetMask receives this
            // GameObject together with the form's lucency type.
            this.gameObject.SetActive(true);

            //如果自己是全屏窗体，就不用加遮罩。
            //只有是弹出窗体，才需要加
            if (_CurrentUIType.UIForms_Type == UIFormType.PopUp)
            {
                //给它加一个遮罩，判断要不要加“透明度”，加载哪一层的遮罩
                UIMark.GetInstance().SetMask(this.gameObject, _CurrentUIType.UIForm_LucencyType);
            }
        }

        /// <summary>
        /// 隐藏状态
        /// </summary>
        public virtual void Hiding()
        {
            // ClosedMask takes no form argument, so only pop-up forms call it.
            this.gameObject.SetActive(false);
            //关闭遮罩
            if (_CurrentUIType.UIForms_Type == UIFormType.PopUp)
            {
                //如果存在“遮罩”，取消遮罩
                UIMark.GetInstance().ClosedMask();
            }
        }

        /// <summary>
        /// 重新显示状态
        /// </summary>
        public virtual void Redisplay()
        {
            // Performs the same steps as Display, so subclasses can override re-showing apart from
            // first showing.
            this.gameObject.SetActive(true);
            //给它加一个遮罩，判断要不要加“透明度”，加载哪一层的遮罩
            if (_CurrentUIType.UIForms_Type == UIFormType.PopUp)
            {
                UIMark.GetInstance().SetMask(this.gameObject, _CurrentUIType.UIForm_LucencyType);
            }
        }

        /// <summary>
        /// 冻结状态【当该窗体下面盖了一个全屏窗体，该窗体就应该是冻结状态，不能与用户交互】
        /// </summary>
        public virtual void Freeze()
        {
            // Only keeps the object active; nothing here blocks input.
            this.gameObject.SetActive(true);
        }

        //-------------------------------------
        // UI 操作

        /// <summary>
        /// 使用事件触发器注册方法
        /// </summary>
        /// <param name="buttonName">名字</param>
        /// <param name="delHandle"></param>
        protected void RigisterButtonObjectEvent(string buttonName, EventTriggerListener.VoidDelegate delHandle)
        {
            Transform tfGameObj = UnityHelps.FindTheChild(this.gameObject, buttonName);
            if (null != tfGameObj)
            {
                // Assigns onClick, so a second registration on the same child replaces the first
                // handler; a child that is not found is skipped.
                EventTriggerListener.Get(tfGameObj.gameObject).onClick = delHandle;
            }
        }
        /// <summary>
        /// 原生的注册方法
        /// </summary>
        /// <param name="buttonName"></param>
        /// <param name="delHandle"></param>
        protected void RigisterButton(string buttonName, UnityEngine.Events.UnityAction delHandle)
        {
            // The null-conditional stops a missing child from throwing, and a child without a
            // Button also yields null and is skipped.
            Button button = UnityHelps.FindTheChild(this.gameObject, buttonName)?.GetComponent<Button>();
            if (null != button)
            {
                // AddListener accumulates, so registering the same name twice runs the handler
                // twice per click.
                button.onClick.AddListener(delHandle);
            }
        }

        protected void RigisterAllButton(string child, EventTriggerListener.VoidDelegate delHandle)
        {
            // Walks the direct children of the named child and gives each one the same handler,
            // replacing any earlier onClick.
            foreach (Transform button in UnityHelps.FindTheChild(this.gameObject, child))
            {
                EventTriggerListener.Get(button.gameObject).onClick = delHandle;
            }
        }
    }
}
