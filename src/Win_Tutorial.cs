using UnityEngine;
using UI;

/// <summary>
/// 新手引导 (国内版首次游戏时打开)
/// </summary>
public class Win_Tutorial : Window_Base_UGUI
{

    public Win_Tutorial() { }
    
    public override void Refresh()
    {
        
    }

    public override void update()
    {
    }

    protected override void InitUI()
    {
        rigistButtons("btn_close");
    }

    public override void OnClickButton(GameObject go)
    {
        if (go == getUIGameObject<UnityEngine.UI.Button>("btn_close"))
        {
            UGUIManager.Instance.CloseUI(this);
        }
    }

    /// <summary>
    /// Closing enters WaterUp, as Win_BuyVIP's close does; already in WaterUp this changes nothing.
    /// </summary>
    public override void ondestroy()
    {
        //进入水上状态
        Mono_Singleton<GL_Game>._instance.GameState = EGameState.WaterUp;
    }
}
