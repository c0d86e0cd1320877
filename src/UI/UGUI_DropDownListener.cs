/*
 * Sends the dropdown's new index and its clicks to notifyGo, each with this dropdown's GameObject
 * so the window knows the sender.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 下拉框的选择和点击转发给所在的界面
    /// </summary>
    public class UGUI_DropDownListener : MonoBehaviour
    {
        public UGUI_Base notifyGo;

        public void OnDropdownChange(int value)
        {
            notifyGo.onDropdownChange(gameObject, value);
        }

        public void OnClick()
        {
            notifyGo.onDropdownClick(gameObject);
        }
    }
}
