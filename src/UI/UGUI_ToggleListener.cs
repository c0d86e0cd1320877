/*
 * Sends toggle changes to notifyGo: first the assigned toggleGroup object, then this toggle's
 * GameObject and its new state.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// Toggle改变转发给所在的界面，带上它的ToggleGroup物体
    /// </summary>
    public class UGUI_ToggleListener : MonoBehaviour
    {
        public UGUI_Base notifyGo;
        public GameObject toggleGroup;

        public void OnClickToggle(bool isOn)
        {
            notifyGo.onToggleChange(toggleGroup, gameObject, isOn);
        }
    }
}
