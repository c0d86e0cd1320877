/*
 * Passes this button's GameObject to notifyGo.OnClickButton, so one window can tell its buttons
 * apart.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 按钮点击转发给所在的界面
    /// </summary>
    public class UGUI_ButtonListener : MonoBehaviour
    {
        public UGUI_Base notifyGo;

        public void OnClickButton()
        {
            notifyGo.OnClickButton(gameObject);
        }
    }
}
