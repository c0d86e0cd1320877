/*
 * A dropdown whose pointer click first runs Dropdown's own click handling, which opens the list,
 * and then invokes onClick, so listeners see the click after the list opens.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UI
{
    /// <summary>
    /// 下拉框：点击时除了展开，还发出 onClick
    /// </summary>
    public class GameDropDown : Dropdown
    {
        /// <summary>
        /// 点击事件 (UGUI_Base 注册 UGUI_DropDownListener.OnClick)
        /// </summary>
        public UnityEvent onClick = new UnityEvent();

        public override void OnPointerClick(PointerEventData eventData)
        {
            base.OnPointerClick(eventData);
            onClick.Invoke();
        }
    }
}
