/*
 * The settings window toggles audio, opens share, VIP, review, policy and external pages, and
 * closes itself. The sound button only flips GL_CoreData.IsAudioSwitch. update notices the change
 * through the curSound cache and swaps the sound_on and sound_off objects, so they also follow
 * changes made anywhere else.
 */
using UnityEngine;
using UnityEngine.UI;

public class Win_Setting : Window_Base_UGUI
{
    /// <summary>
    /// Last audio state drawn; Refresh resets it from the data, and update redraws only when the
    /// two differ.
    /// </summary>
    bool curSound = true;

    public Win_Setting()
    {
    }

    public override void Refresh()
    {
        curSound = Mono_Singleton<GL_CoreData>._instance.IsAudioSwitch;
        getGameObject("sound_on").SetActive(curSound);
        getGameObject("sound_off").SetActive(!curSound);
    }

    public override void update()
    {
        if (Mono_Singleton<GL_CoreData>._instance.IsAudioSwitch != curSound)
        {
            curSound = Mono_Singleton<GL_CoreData>._instance.IsAudioSwitch;
            getGameObject("sound_on").SetActive(curSound);
            getGameObject("sound_off").SetActive(!curSound);
        }
        // The no-ads button is hidden, every frame, while a subscription is active.
        getUIGameObject<Button>("btn_noAD").SetActive(!Mono_Singleton<GL_CoreData>._instance._isSubscription);
    }

    protected override void InitUI()
    {
        rigistGameObjects(new string[] { "sound_on", "sound_off" });
        rigistButtons(new string[] { "btn_sound", "btn_facebook", "btn_twitter", "btn_noAD", "btn_moreGames", "btn_review", "btn_close" , "btn_policy"});
    }

    public override void OnClickButton(GameObject go)
    {
        if (go == getUIGameObject<Button>("btn_sound"))
        {
            // Only the data flag changes here; the icons are swapped on the next update.
            Mono_Singleton<GL_CoreData>._instance.IsAudioSwitch = !Mono_Singleton<GL_CoreData>._instance.IsAudioSwitch;
        }
        else if (go == getUIGameObject<Button>("btn_facebook"))
        {
            Mono_Singleton<GL_SDK>._instance.Share_Facebook();
        }
        else if (go == getUIGameObject<Button>("btn_twitter"))
        {
            Mono_Singleton<GL_SDK>._instance.Share_Twitter();
        }
        else if (go == getUIGameObject<Button>("btn_noAD"))
        {
            UGUIManager.Instance.ShowUI(UI_Path.Win_BuyVIP, null, false);
            Debug.Log("noAD~");
        }
        else if (go == getUIGameObject<Button>("btn_moreGames"))
        {
            // Opens a fixed external store page, not the GL_ConstData game URL used for reviews.
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.moregames");
        }
        else if (go == getUIGameObject<Button>("btn_review"))
        {
            Application.OpenURL(GL_ConstData.GetGameURL());
        }
        else if (go == getUIGameObject<Button>("btn_close"))
        {
            UGUIManager.Instance.HideUI(this);
        }
        else if( go == getUIGameObject<Button>("btn_policy"))
        {
            UGUIManager.Instance.ShowUI(UI_Path.Win_UserPolicy, null, false);
        }
    }
}
