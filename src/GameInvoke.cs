/*
 * Runs an action once after a delay, using a coroutine on the given behaviour that waits with
 * WaitForSeconds, so scaled time applies.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 延时调用
/// </summary>
public static class GameInvoke
{
    /// <summary>
    /// seconds秒(游戏时间)后执行action，协程挂在behaviour上，behaviour失活时不再执行
    /// </summary>
    public static void UIInvoke(MonoBehaviour behaviour, Action action, float seconds)
    {
        behaviour.StartCoroutine(InvokeDo(action, seconds));
    }

    static IEnumerator InvokeDo(Action action, float seconds)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }
}
