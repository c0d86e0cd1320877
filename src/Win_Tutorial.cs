using UnityEngine;
using UI;

/// <summary>
/// 新手引导 (国内版首次游戏时打开)：与钓鱼引导相同，按钮关闭它
/// </summary>
public class Win_Tutorial : Win_Tutorial_Fishing
{

    public Win_Tutorial() { }

    /// <summary>
    /// Closing enters WaterUp, as Win_BuyVIP's close does; already in WaterUp this changes nothing.
    /// </summary>
    public override void ondestroy()
    {
        //进入水上状态
        Mono_Singleton<GL_Game>._instance.GameState = EGameState.WaterUp;
    }
}
