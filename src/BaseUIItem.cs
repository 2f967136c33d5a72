/*
 * Base MonoBehaviour for UI items: handlers attach either to the item itself through
 * EventTriggerListener or to a named child Button, and subclasses override Show_Item to fill the
 * item from an id and optional data.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
namespace RenroRex
{
    /// <summary>
    /// UI 显示方块
    /// </summary>
    public class BaseUIItem : MonoBehaviour
    {
        /// <summary>
        /// 不带参数的方法
        /// </summary>
        /// <param name="delHandle"></param>
        protected void RigisterBtnEvent(EventTriggerListener.VoidDelegate delHandle)
        {
            EventTriggerListener.Get(this.gameObject).onClick = delHandle;
        }

        protected void RigisterButton(string buttonName, UnityAction delHandle)
        {
            Button btn = UnityHelps.FindTheChild(this.gameObject, buttonName)?.GetComponent<Button>();
            if (null != btn)
            {
                btn.onClick.AddListener(delHandle);
            }
        }
        /// <summary>
        /// Does nothing in the base class; data defaults to 0.
        /// </summary>
        public virtual void Show_Item(int id, int data = 0)
        {

        }
    }
}
