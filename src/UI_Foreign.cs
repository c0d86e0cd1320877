using UnityEngine;

/// <summary>
/// 游戏的界面表现：根据游戏状态切换界面，显示钓鱼的金币变化
/// </summary>
public class UI_Foreign
{
    public UI_Foreign()
    {
    }

    /// <summary>
    /// 游戏状态改变后调用：打开新状态的界面，隐藏其他状态的界面。
    /// None、Advert、Exit 不改变界面。
    /// </summary>
    public void View_GameModeChange()
    {
        switch (Mono_Singleton<GL_Game>._instance.GameState)
        {
            case EGameState.WaterUp:
                {
                    ShowStateUI(UI_Path.Win_GameMain);
                }
                break;
            case EGameState.WaterDown:
                {
                    ShowStateUI(UI_Path.Win_Game);
                }
                break;
            case EGameState.Settlement:
                {
                    //结算界面 播放每条鱼的金币动画
                    Win_GameEndEarnings win = ShowStateUI(UI_Path.Win_GameEndEarnings) as Win_GameEndEarnings;
                    win.AnimDo(Mono_Singleton<GL_Game>._instance.GetFishingBonusMoneys());
                }
                break;
            case EGameState.OfflineEarnings:
                {
                    ShowStateUI(UI_Path.Win_OfflineEarnings);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 钓到一条鱼：在钓鱼界面飘出鱼的价钱
    /// </summary>
    public void View_FishingNumChange(GL_Fish fish)
    {
        Win_Game win = UGUIManager.Instance.GetUI(UI_Path.Win_Game) as Win_Game;
        win.FishingGoldView(fish.Price, fish._fishType);
    }

    /// <summary>
    /// 坏鱼吃掉鱼：在钓鱼界面飘出失去的金币
    /// </summary>
    public void View_BadFishEaten(int value)
    {
        Win_Game win = UGUIManager.Instance.GetUI(UI_Path.Win_Game) as Win_Game;
        win.FishingGoldView(value, EFishType.Bad, true);
    }

    /// <summary>
    /// Shows the state window at path and hides the other state windows; returns the shown one. The end
    /// window is closed instead, so each settlement starts its count-up from a fresh window.
    /// </summary>
    private Window_Base_UGUI ShowStateUI(string path)
    {
        string[] stateUIs = new string[] { UI_Path.Win_GameMain, UI_Path.Win_Game, UI_Path.Win_GameEndEarnings, UI_Path.Win_OfflineEarnings };
        foreach (string ui in stateUIs)
        {
            if (ui == UI_Path.Win_GameEndEarnings && ui != path)
            {
                UGUIManager.Instance.CloseUI(ui);
            }
            else if (ui != path)
            {
                UGUIManager.Instance.HideUI(ui);
            }
        }
        return UGUIManager.Instance.ShowUI(path);
    }
}
