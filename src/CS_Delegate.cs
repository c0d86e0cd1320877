/*
 * Defines the callback signature that event handlers use to receive an EventParam.
 */
using UnityEngine;

public delegate void EventCallBack(EventParam param);
