/*
 * Hands each new slider value to notifyGo together with this slider's GameObject.
 */
using UnityEngine;

namespace UI
{
    /// <summary>
    /// 滑动条改变转发给所在的界面
    /// </summary>
    public class UGUI_SliderListener : MonoBehaviour
    {
        public UGUI_Base notifyGo;

        public void OnSlider(float value)
        {
            notifyGo.onSliderChange(gameObject, value);
        }
    }
}
