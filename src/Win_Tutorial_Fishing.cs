/*
 * A window with one close button. InitUI registers btn_close, and OnClickButton closes this window
 * through UGUIManager when that button sent the click. Refresh and update do nothing.
 */
using UnityEngine;
using UI;

/// <summary>
/// 钓鱼引导 (首次进入水上状态时由主界面打开)
/// </summary>
public class Win_Tutorial_Fishing : Window_Base_UGUI
{

    public Win_Tutorial_Fishing() { }
    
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
}
