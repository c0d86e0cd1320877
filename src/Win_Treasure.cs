/*
 * A treasure-chest popup that shows the box price and a countdown and offers an ad to unlock the
 * chest. It closes itself when GL_CoreData._uiShowBoxTime runs out. It also closes after the
 * unlock tap, whether or not an ad was available.
 */
using UnityEngine;
using UnityEngine.UI;

public class Win_Treasure : Window_Base_UGUI
{
    public Win_Treasure()
    {

    }

    public override void Refresh()
    {
        int reward = Mono_Singleton<GL_CoreData>._instance._data._boxPrice;
        setText("t_reward", reward.ToString() );

        // The button state is checked with timestamp 0 here, while the click checks again with the
        // current Timestamp before playing.
        bool ret = Singleton<GL_AD_Logic>._instance.IsAvailableAD(GL_ConstData.AD_OpenChest, 0L, 1);
        setButtonInteractable("btn_unlock", ret);

    }

    public override void update()
    {
        int time = Mono_Singleton<GL_CoreData>._instance._uiShowBoxTime;
        if ( time <= 0)
        {
            UGUIManager.Instance.CloseUI(this);
        }
        // t_clock is still written on the frame the window closes, using UIUtils.GetSecondString.
        setText("t_clock", UIUtils.GetSecondString(time));
    }

    protected override void InitUI()
    {
        rigistTexts(new string[] { "t_clock" , "t_reward" });
        rigistButtons(new string[] { "btn_unlock" });
    }

    public override void OnClickButton(GameObject go)
    {
        if ( go == getUIGameObject<Button>("btn_unlock"))
        {
            long timestamp = Mono_Singleton<GL_CoreData>._instance.Timestamp;
            bool ret = Singleton<GL_AD_Logic>._instance.IsAvailableAD(GL_ConstData.AD_OpenChest, timestamp, 1);
            if (ret)
            {
                Singleton<GL_AD_Logic>._instance.PlayAD(GL_ConstData.AD_OpenChest, timestamp);
            }
            
            UGUIManager.Instance.CloseUI(this);
        }
    }
}
