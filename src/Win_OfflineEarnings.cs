/*
 * Shows the offline earnings held in GL_Game: btn_collect1 claims them directly, and btn_collect2
 * claims them through an ad that needs network.
 */
using UnityEngine;
using UnityEngine.UI;


public class Win_OfflineEarnings : Window_Base_UGUI
{
    public Win_OfflineEarnings()
    {
    }

    public override void Refresh()
    {
        setText("t_earning", "+$" + Mono_Singleton<GL_Game>._instance.TheOfflineEarnings);
    }

    public override void update()
    {
        bool isNetwork = Mono_Singleton<GL_Game>._instance.IsNetwork;

        // Rechecked every frame, so the ad button becomes usable as soon as the connection
        // returns.
        setButtonInteractable("btn_collect2", isNetwork);
    }


    protected override void InitUI()
    {
        rigistTexts(new string[] { "t_earning" });

        rigistButtons(new string[] { "btn_collect1", "btn_collect2" });
    }

    public override void OnClickButton(GameObject go)
    {
        if (go == getUIGameObject<Button>("btn_collect1"))
        {
            Mono_Singleton<GL_Game>._instance.OfflineEarningsSucceed(1);
        }
        else if (go == getUIGameObject<Button>("btn_collect2"))
        {
            if (Mono_Singleton<GL_Game>._instance.IsNetwork)
            {
                Singleton<GL_AD_Logic>._instance.PlayAD(GL_ConstData.AD_OfflineMulti, Mono_Singleton<GL_Game>._instance._isLoadOfflineEarningsAD);
                // The stored _isLoadOfflineEarningsAD value is passed where other windows pass a
                // timestamp, and it is reset to 0 right after.
                Mono_Singleton<GL_Game>._instance._isLoadOfflineEarningsAD = 0;
            }
            else
            {
                UGUIManager.Instance.ShowUI(UI_Path.Win_ErrorNetwork, null, false);
            }
        }
    }
}
