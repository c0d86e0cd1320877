/*
 * Keeps one callback list per EEventID in registration order, and SendEvent calls each callback in
 * that order with the same param. Registering a callback twice adds it twice, and UnregisterEvent
 * removes only one copy. Sending or unregistering an ID that has no list does nothing. None of the
 * three methods reads its flag argument.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏事件：按事件ID注册回调，发送事件时调用该ID的所有回调
/// </summary>
public class GL_GameEvent : Mono_Singleton<GL_GameEvent>
{
    /// <summary>
    /// 事件ID对应的回调列表
    /// </summary>
    private Dictionary<EEventID, List<EventCallBack>> _events = new Dictionary<EEventID, List<EventCallBack>>();

    /// <summary>
    /// 注册事件 (flag 未使用，调用处都传 false)
    /// </summary>
    public void RegisterEvent(EEventID id, EventCallBack callBack, bool flag)
    {
        List<EventCallBack> list;
        if (!_events.TryGetValue(id, out list))
        {
            list = new List<EventCallBack>();
            _events[id] = list;
        }
        list.Add(callBack);
    }

    /// <summary>
    /// 注销事件
    /// </summary>
    public void UnregisterEvent(EEventID id, EventCallBack callBack, bool flag)
    {
        List<EventCallBack> list;
        if (_events.TryGetValue(id, out list))
        {
            list.Remove(callBack);
        }
    }

    /// <summary>
    /// 发送事件：调用该ID的所有回调
    /// </summary>
    public void SendEvent(EEventID id, EventParam param, bool flag)
    {
        List<EventCallBack> list;
        if (_events.TryGetValue(id, out list))
        {
            foreach (EventCallBack callBack in list)
            {
                callBack(param);
            }
        }
    }
}
