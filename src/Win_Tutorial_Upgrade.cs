using UnityEngine;

/// <summary>
/// 升级引导 (第一次钓鱼后打开)。No button of its own: Win_GameMain's length button closes it.
/// </summary>
public class Win_Tutorial_Upgrade : Window_Base_UGUI
{

    public Win_Tutorial_Upgrade() { }
    
    public override void Refresh()
    {
        
    }

    public override void update()
    {
    }

    protected override void InitUI()
    {
    }
}
