/*
 * Singleton component that reports device connectivity from Application.internetReachability.
 * IsNetwork counts carrier data and local network alike as connected.
 */
using UnityEngine;

/// <summary>
/// 网络监测
/// </summary>
public class GL_NetworkReachability : Mono_Singleton<GL_NetworkReachability>
{
    public GL_NetworkReachability()
    {
    }

    public void Start()
    {
    }

    /// <summary>
    /// 网络状态
    /// </summary>
    /// <returns></returns>
    public NetworkReachability GetNetworkState()
    {
        return Application.internetReachability;
    }

    /// <summary>
    /// 有无网络
    /// </summary>
    /// <returns></returns>
    public bool IsNetwork()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
