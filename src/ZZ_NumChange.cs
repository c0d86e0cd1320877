/*
 * Rolls a Text's integer display toward a target value frame by frame. Init reads the current
 * number from the text and derives a per-step increment. NumRoll then adds that increment on each
 * frame, clamps at the target and writes the truncated value back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ZZ_NumChange : MonoBehaviour
{
    public Text num;//组件
    int _curNum;//当前数值
    int _fromNum;//从哪开始
    int _toNum;//到哪结束
    float _duration;//时间
    float _speed;//速度

    void Init(int endNum)
    {
        if (num == null)
        {
            Debug.LogError("没找到Text组件");
        }
        if(_duration <= 0)
        {
            Debug.LogError("减少的时间设置错误，不能设置小于等于0的值");
        }


        // The text must hold a plain integer for int.Parse to succeed.
        _curNum = int.Parse(num.text);
        _fromNum = _curNum;
        _toNum = endNum;
        int totalNum = _toNum - _fromNum;
        // The increment is per frame, not per second: going from 0 to 100 with _duration 50 gives
        // 2 per yielded frame.
        _speed = (totalNum) / _duration;
    }

    IEnumerator NumRoll(float curNum)
    {
        while (true)
        {
            // With _speed zero neither branch moves the value, so the display keeps the start
            // number.
            if (_speed > 0)
            {
                curNum = Mathf.Min(curNum + _speed, _toNum);
                // The cast truncates, so 3.9 shows as 3 until the clamp lands exactly on _toNum.
                _curNum = (int)curNum;
            }
            if (_speed < 0)
            {
                curNum = Mathf.Max(curNum + _speed, _toNum);
                _curNum = (int)curNum;
            }

            num.text = _curNum.ToString();

            if (_curNum == _toNum)
            {
                StopCoroutine("NumRoll");
                yield return null;
            }
            yield return null;
        }
    }

}
