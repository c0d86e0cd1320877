using UnityEngine;
using UnityEngine.UI;

public class Win_ShareTip : Window_Base_UGUI
{
    public Win_ShareTip()
    {
    }

    public override void Refresh()
    {
        // The mask is not clickable for the first 2s after opening, so a stray tap cannot dismiss
        // the tip straight away.
        setButtonInteractable("btn_mask", false);
        GameInvoke.UIInvoke(this, () =>
        {
            setButtonInteractable("btn_mask", true);
            
        }, 2f);
    }

    public override void update()
    {
    }

    protected override void InitUI()
    {
        rigistButtons(new string[] { "btn_share", "btn_mask" });
    }

    public override void OnClickButton(GameObject go)
    {
        if (go == getUIGameObject<Button>("btn_share"))
        {
            // Share opens the main menu's share panel only if that window (made from
            // UI_Path.Win_GameMain, so named Win_Main) exists; the tip closes either way.
            Win_GameMain uiGame = UGUIManager.Instance.GetUI(UI_Path.Win_GameMain) as Win_GameMain;
            if (uiGame != null)
            {
                uiGame.ShareDo();
            }

            UGUIManager.Instance.CloseUI(this);
        }
        else if (go == getUIGameObject<Button>("btn_mask"))
        {
            UGUIManager.Instance.CloseUI(this);
        }
    }
}
