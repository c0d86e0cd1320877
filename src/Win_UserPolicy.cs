using UnityEngine;
using UI;

/// <summary>
/// 用户协议 (国外版首次游戏时打开，设置界面的协议按钮也会打开)
/// </summary>
public class Win_UserPolicy : Window_Base_UGUI
{

    public Win_UserPolicy() { }
    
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
