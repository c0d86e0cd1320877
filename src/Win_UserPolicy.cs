using UnityEngine;
using UI;

/// <summary>
/// 用户协议 (国外版首次游戏时打开，设置界面的协议按钮也会打开)：与新手引导相同，关闭后进入水上状态
/// </summary>
public class Win_UserPolicy : Win_Tutorial
{

    public Win_UserPolicy() { }
}
