/*
 * Shows a string on a Text one growing prefix at a time in a single coroutine, then runs the
 * callback. StartEffect first stops every coroutine on this component, so a new call cancels a
 * print still running. A duration of zero or less shows the whole string at once and returns 0.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace UI
{
    /// <summary>
    /// 打字机效果：把文字一个个打到Text上
    /// </summary>
    public class PrinterText : MonoBehaviour
    {
        /// <summary>
        /// 在seconds秒(游戏时间)内把str打到text上，然后调用onFinished；seconds不大于0时立即显示。
        /// 返回所用的时间；再次调用会停止还在进行的效果。
        /// </summary>
        public float StartEffect(Text text, string str, float seconds, Action onFinished)
        {
            StopAllCoroutines();
            if (seconds <= 0f)
            {
                text.text = str;
                if (onFinished != null)
                {
                    onFinished();
                }
                return 0f;
            }
            StartCoroutine(PrintDo(text, str, seconds, onFinished));
            return seconds;
        }

        IEnumerator PrintDo(Text text, string str, float seconds, Action onFinished)
        {
            float dur = 0;
            text.text = string.Empty;
            while (dur < seconds)
            {
                dur += Time.deltaTime;
                // Example: 10 characters over 2 s, at 0.5 s, gives Lerp(0, 10, 0.25) = 2.5, cast
                // to 2 characters. Lerp clamps, so the last frame never reads past the string.
                int count = (int)Mathf.Lerp(0, str.Length, dur / seconds);
                text.text = str.Substring(0, count);
                yield return null;
            }
            text.text = str;
            if (onFinished != null)
            {
                onFinished();
            }
        }
    }
}
