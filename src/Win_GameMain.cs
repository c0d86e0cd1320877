/*
 * Drives the main menu: the money counter, three upgrade rows (length, OE, strength), the torpedo
 * and golden-mode toggles, the share bar, the VIP entry and the treasure shortcut. Refresh redraws
 * everything from GL_Game and GL_CoreData and also runs one-time first-game and first-fishing
 * steps. update runs every frame to tween money changes and to re-sync the torpedo, VIP and box
 * visibility. Each upgrade button gets an EButtonState from GL_Game: AD plays the upgrade ad,
 * Normal spends money and then calls Refresh, and Gray disables the button. curShareState links
 * ShareDo and ShareValueChange so that a closing panel ends hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Win_GameMain : Window_Base_UGUI
{
    /// <summary>
    /// Last value drawn by the tween. Refresh draws the real amount without updating this field, so
    /// after the first Refresh the first update counts the label up from $0.
    /// </summary>
    int curMoney = 0;

    /// <summary>
    /// True while the share panel is open or opening; ShareDo flips it and ShareValueChange reads
    /// it when a tween ends.
    /// </summary>
    bool curShareState = false;

    /// <summary>
    /// Normal and pressed tints passed to SetButtonTrans for the Normal and Gray states; the AD
    /// pair below replaces them when an upgrade is offered through an ad.
    /// </summary>
    readonly Color BtnNormal = new Color(0.25882353f, 0.70588236f, 0.654902f, 1f);
    readonly Color BtnPress = new Color(0.23137255f, 0.63529414f, 0.5882353f, 1f);

    readonly Color BtnADNormal = new Color(0.24705882f, 0.62352943f, 0.76862746f, 1f);
    readonly Color BtnADPress = new Color(0.22352941f, 0.56078434f, 0.6901961f, 1f);

    public Win_GameMain()
    {
    }

    public override void Refresh()
    {
        // The flag is cleared here, so later Refresh calls, including the ones after every
        // upgrade, skip the loads and the fishing tutorial.
        if( Mono_Singleton<GL_CoreData>._instance._isFirstGame )
        {
            Mono_Singleton<GL_Game>._instance.DoLoadLaunch();
            Mono_Singleton<GL_Game>._instance.DoLoadBanner();
            Mono_Singleton<GL_CoreData>._instance._isFirstGame = false;

            UGUIManager.Instance.ShowUI(UI_Path.Win_Tutorial_Fishing, null, false);
        }

        Button btn_vip = getUIComponent<Button>("obj_vip");
        if (btn_vip != null) {
            // Refresh runs repeatedly, so existing listeners are removed first; otherwise each
            // call would add one more and a single tap would open Win_BuyVIP several times.
            btn_vip.onClick.RemoveAllListeners();
            btn_vip.onClick.AddListener(delegate () {
                UGUIManager.Instance.ShowUI(UI_Path.Win_BuyVIP, null, false);
                Debug.Log("????");
            });
        }
        
        var isCHLanguage = Mono_Singleton<GL_CoreData>._instance.Language == ELanguage.CN;

        // The bottom share bar and VIP entry are hidden for the CN language.
        getGameObject("bottom_root").SetActive(!isCHLanguage);
        getGameObject("obj_vip").SetActive(!isCHLanguage);

        // States are fetched fresh on every Refresh, so a purchase followed by Refresh redraws any
        // row whose state changed, not only the one tapped.
        ShowOE(Mono_Singleton<GL_Game>._instance.GetBtnState_OfflineEarnings());
        ShowStr(Mono_Singleton<GL_Game>._instance.GetBtnState_Strength());
        ShowLength(Mono_Singleton<GL_Game>._instance.GetBtnState_Length());
        ShowTorpedo();

        View_Money(Mono_Singleton<GL_Game>._instance.MoneyValue);

        // The check is for equality, so only a Refresh that sees the count at exactly 1 opens the
        // upgrade tutorial.
        if( Mono_Singleton<GL_CoreData>._instance._data._fishingNumber == 1 )
        {
            Debug.LogError( "首次钓鱼" );
            UGUIManager.Instance.ShowUI(UI_Path.Win_Tutorial_Upgrade, null, false);
            Mono_Singleton<GL_CoreData>._instance.AddFishingNumber(); // 防止重复出现 +1
        }
    }

    public override void update()
    {
        ChangeMoney();
        ShowTorpedo();

        // Outside CN the VIP entry hides once subscribed; in CN it stays hidden as set in Refresh.
        if(!Mono_Singleton<GL_CoreData>._instance.Language.Equals(ELanguage.CN))
            getGameObject("obj_vip").SetActive(!Mono_Singleton<GL_CoreData>._instance._isSubscription);

        // The treasure shortcut stays visible while the box timer is positive; Win_Treasure closes
        // itself when the same timer reaches 0.
        getUIGameObject<Button>("btn_box").SetActive(Mono_Singleton<GL_CoreData>._instance._uiShowBoxTime > 0 );
    }

    protected override void InitUI()
    {
        rigistTexts(new string[] { "text_money", "text_length_cur", "text_length_next", "text_OE_cur", "text_OE_next", 
                                    "text_str_cur", "text_str_next", "text_tor_cur", "text_tor_max" });
        rigistImages(new string[]{ "share_root" });
        
        rigistButtons(new string[] { "btn_length", "btn_OE", "btn_strength", "bomb_1", "btn_option", "btn_share", "goldenMode_1",
            "btn_facebook", "btn_twitter", "btn_more", "obj_vip", "btn_box"});
        rigistGameObjects(new string[] { "goldenMode_1", "goldenMode_2", "bomb_1", "bomb_2", "obj_vip", "bottom_root" , 
            "obj_length_ad", "obj_length_frame", "obj_OE_ad", "obj_OE_frame", "obj_str_ad", "obj_str_frame"});
    }

    public override void Show()
    {
        base.Show();
    }

    public override void OnClickButton(GameObject go)
    {
        if (go == getUIGameObject<Button>("btn_option"))
        {
            UGUIManager.Instance.ShowUI(UI_Path.Win_Settings, null, false);
        }
        else if (go == getUIGameObject<Button>("btn_share"))
        {
            Debug.Log("open share btn!");
            ShareDo();
        }
        else if (go == getUIGameObject<Button>("btn_length"))
        {
            Debug.Log("grow length!");
            // Gray falls to default and does nothing; ShowLength also makes the button
            // non-interactable in that state.
            EButtonState state = Mono_Singleton<GL_Game>._instance.GetBtnState_Length();
            switch (state)
            {
                case EButtonState.AD:
                    {
                        long timestamp = Mono_Singleton<GL_CoreData>._instance.Timestamp;
                        Singleton<GL_AD_Logic>._instance.PlayAD(GL_ConstData.AD_Upgrade, timestamp);
                    }
                    break;
                case EButtonState.Normal:
                    {
                        Mono_Singleton<GL_Game>._instance.AddFishingRodLength(Mono_Singleton<GL_Game>._instance.GetLengthMoney(), false);
                        // After the purchase, Refresh redraws every row and the money text.
                        Refresh();
                    }
                    break;
                default:
                    break;
            }
            // The upgrade tutorial is closed after any tap on this button, whatever the state, and
            // only if it is currently open.
            if( UGUIManager.Instance.GetUI(UI_Path.Win_Tutorial_Upgrade ) != null ) UGUIManager.Instance.CloseUI(UI_Path.Win_Tutorial_Upgrade);
        }
        else if (go == getUIGameObject<Button>("btn_OE"))
        {
            Debug.Log("grow OE!");
            EButtonState state = Mono_Singleton<GL_Game>._instance.GetBtnState_OfflineEarnings();
            switch (state)
            {
                case EButtonState.AD:
                    {
                        long timestamp = Mono_Singleton<GL_CoreData>._instance.Timestamp;
                        Singleton<GL_AD_Logic>._instance.PlayAD(GL_ConstData.AD_Upgrade, timestamp);
                    }
                    break;
                case EButtonState.Normal:
                    {
                        Mono_Singleton<GL_Game>._instance.AddOfflineEarnings(Mono_Singleton<GL_Game>._instance.GetOfflineEarnings(), false);
                        Refresh();
                    }
                    break;
                default:
                    break;
            }
        }
        else if (go == getUIGameObject<Button>("btn_strength"))
        {
            Debug.Log("grow str!");
            EButtonState state = Mono_Singleton<GL_Game>._instance.GetBtnState_Strength();
            switch (state)
            {
                case EButtonState.AD:
                    {
                        long timestamp = Mono_Singleton<GL_CoreData>._instance.Timestamp;
                        Singleton<GL_AD_Logic>._instance.PlayAD(GL_ConstData.AD_Upgrade, timestamp);
                    }
                    break;
                case EButtonState.Normal:
                    {
                        Mono_Singleton<GL_Game>._instance.AddFishhookMaxValue(Mono_Singleton<GL_Game>._instance.GetStrengthMoney(), false);
                        Refresh();
                    }
                    break;
                default:
                    break;
            }
        }
        else if (go == getUIGameObject<Button>("bomb_1"))
        {
            // Without network the error window opens; with network but no available ad, the tap
            // does nothing.
            if (Mono_Singleton<GL_Game>._instance.IsNetwork)
            {
                long timestamp = Mono_Singleton<GL_CoreData>._instance.Timestamp;
                bool ret = Singleton<GL_AD_Logic>._instance.IsAvailableAD(GL_ConstData.AD_Boom, timestamp, 1);
                if (ret)
                {
                    Singleton<GL_AD_Logic>._instance.PlayAD(GL_ConstData.AD_Boom, timestamp);
                }
            }
            else {
                UGUIManager.Instance.ShowUI(UI_Path.Win_ErrorNetwork, null, false);
            }
            
        }
        else if (go == getGameObject("goldenMode_1"))
        {
            // Once golden mode is open the tap is ignored, and ShowTorpedo swaps goldenMode_1 for
            // goldenMode_2.
            if (!Mono_Singleton<GL_CoreData>._instance._isOpenGoldFish)
            {
                long timestamp = Mono_Singleton<GL_CoreData>._instance.Timestamp;
                bool ret = Singleton<GL_AD_Logic>._instance.IsAvailableAD(GL_ConstData.AD_GoldenFish, timestamp, 1);
                if (ret)
                {
                    Singleton<GL_AD_Logic>._instance.PlayAD(GL_ConstData.AD_GoldenFish, timestamp);
                }
                Debug.Log("GOLDEN MODE !!!!");
            }
        }
        else if (go == getUIGameObject<Button>("btn_facebook"))
        {
            Mono_Singleton<GL_SDK>._instance.Share_Facebook();
        }
        else if (go == getUIGameObject<Button>("btn_twitter"))
        {
            Mono_Singleton<GL_SDK>._instance.Share_Twitter();
        }
        else if (go == getUIGameObject<Button>("btn_more"))
        {
            Mono_Singleton<GL_SDK>._instance.Share_System();
        }
        else if (go == getUIGameObject<Button>("obj_vip"))
        {
        }
        else if (go == getUIGameObject<Button>("btn_box"))
        {
            UGUIManager.Instance.ShowUI(UI_Path.Win_Treasure, null, false);
        }
    }

    private void ShowLength(EButtonState state)
    {
        switch (state)
        {
            case EButtonState.AD:
                {
                    SetButtonTrans("btn_length", BtnADNormal, BtnADNormal, BtnADPress, Color.black);
                }
                break;
            case EButtonState.Normal:
            case EButtonState.Gray:
                {
                    SetButtonTrans("btn_length", BtnNormal, BtnNormal, BtnPress, Color.black);
                }
                break;
            default:
                break;
        }

        setText("text_length_cur", Mono_Singleton<GL_Game>._instance.LengthValue + "M");
        // When GetLengthMoney returns int.MaxValue, the label reads Max instead of a price.
        string nextLength = Mono_Singleton<GL_Game>._instance.GetLengthMoney() == int.MaxValue ? "Max" : "$" + Mono_Singleton<GL_Game>._instance.GetLengthMoney();
        setText("text_length_next", nextLength);

        // Gray keeps the Normal tint set above and only blocks clicks here.
        setButtonInteractable("btn_length", state != EButtonState.Gray);

        // In the AD state the frame and ad badge replace the price text; in every other state the
        // price shows and both are hidden.
        getGameObject("obj_length_frame").SetActive(state == EButtonState.AD);
        getGameObject("obj_length_ad").SetActive(state == EButtonState.AD);
        getUIGameObject<Text>("text_length_next").SetActive( state != EButtonState.AD);
    }

    private void ShowOE(EButtonState state)
    {
        switch (state)
        {
            case EButtonState.AD:
                {
                    SetButtonTrans("btn_OE", BtnADNormal, BtnADNormal, BtnADPress, Color.black);
                }
                break;
            case EButtonState.Normal:
            case EButtonState.Gray:
                {
                    SetButtonTrans("btn_OE", BtnNormal, BtnNormal, BtnPress, Color.black);
                }
                break;
            default:
                break;
        }
        // The per-minute suffix is localized only for CN.
        string minstr = "/min";
        if (Mono_Singleton<GL_CoreData>._instance.Language == ELanguage.CN) {
            minstr = "/分钟";
        }
        
        setText("text_OE_cur", "+$" + Mono_Singleton<GL_Game>._instance.EarningsValue + minstr);

        // Unlike the length row, this row has no Max case and always shows a price.
        int offlineEarningsMoney = Mono_Singleton<GL_Game>._instance.GetOfflineEarnings();
        setText("text_OE_next", "$" + offlineEarningsMoney);

        setButtonInteractable("btn_OE", state != EButtonState.Gray);

        getGameObject("obj_OE_frame").SetActive(state == EButtonState.AD);
        getGameObject("obj_OE_ad").SetActive(state == EButtonState.AD);
        getUIGameObject<Text>("text_OE_next").SetActive(state != EButtonState.AD);
    }

    private void ShowStr(EButtonState state)
    {
        switch (state)
        {
            case EButtonState.AD:
                {
                    SetButtonTrans("btn_strength", BtnADNormal, BtnADNormal, BtnADPress, Color.black);
                }
                break;
            case EButtonState.Normal:
            case EButtonState.Gray:
                {
                    SetButtonTrans("btn_strength", BtnNormal, BtnNormal, BtnPress, Color.black);
                }
                break;
            default:
                break;
        }
        string fishStr = "FISH";
        if(Mono_Singleton<GL_CoreData>._instance.Language == ELanguage.CN)
        {
            // CN replaces the suffix; every other language keeps FISH.
            fishStr = "条鱼";
        }
        setText("text_str_cur", Mono_Singleton<GL_Game>._instance.StrengthValue + fishStr);

        int strengthMoney = Mono_Singleton<GL_Game>._instance.GetStrengthMoney();
        setText("text_str_next", "$" + strengthMoney);

        setButtonInteractable("btn_strength", state != EButtonState.Gray);

        getGameObject("obj_str_frame").SetActive(state == EButtonState.AD);
        getGameObject("obj_str_ad").SetActive(state == EButtonState.AD);
        getUIGameObject<Text>("text_str_next").SetActive(state != EButtonState.AD);
    }

    void ChangeMoney()
    {
        if (curMoney == Mono_Singleton<GL_Game>._instance.MoneyValue)
        {
            return;
        }

        StartCoroutine(NumChange(curMoney, Mono_Singleton<GL_Game>._instance.MoneyValue, 0.3f));
        curMoney = Mono_Singleton<GL_Game>._instance.MoneyValue;
    }

    void ShowTorpedo()
    {
        // Called from update every frame, so the torpedo count and both swaps follow data changes
        // without a Refresh.
        setText("text_tor_cur", Mono_Singleton<GL_Game>._instance.CurBombNumber);

        bool isVIP = Mono_Singleton<GL_CoreData>._instance._isSubscription;
        // bomb_1 is the registered button for non-subscribers; subscribers see bomb_2, which has
        // no click branch in OnClickButton.
        getGameObject("bomb_1").SetActive(!isVIP);
        getGameObject("bomb_2").SetActive(isVIP);

        bool isOpen = Mono_Singleton<GL_CoreData>._instance._isOpenGoldFish;
        getGameObject("goldenMode_1").SetActive(!isOpen);
        getGameObject("goldenMode_2").SetActive(isOpen);
    }

    IEnumerator NumChange(int startNum, int endNum, float time)
    {
        float dur = 0;

        // The clamp makes the last frame draw endNum exactly; (int) truncates, so 100 to 250 reads
        // 175 at the midpoint.
        while (dur < time)
        {
            dur += Time.deltaTime;
            if (dur > time)
            {
                dur = time;
            }

            float res = Mathf.Lerp(startNum, endNum, dur / time);
            View_Money((int)res);

            yield return null;
        }

        yield return null;
    }

    /// <summary>
    /// Shared formatter for the money label, used by Refresh's instant draw and by every NumChange
    /// frame.
    /// </summary>
    void View_Money(int res)
    {
        setText("text_money", "$"+res);
    }


    //share
    public void ShareDo()
    {
        // An open panel gets a closing fill from 1 to 0; a closed one is activated first, so the
        // opening fill from 0 to 1 is visible. Both take 0.25 s.
        if (curShareState)
        {
            StartCoroutine(ShareValueChange(1, 0, 0.25f));
        }
        else
        {
            getUIGameObject<Image>("share_root").SetActive(true);
            StartCoroutine(ShareValueChange(0, 1, 0.25f));
        }
        // The flag flips before the tween ends, so a second tap during the animation reverses the
        // panel immediately.
        curShareState = !curShareState;
    }

    IEnumerator ShareValueChange(float start, float end, float time)
    {
        float dur = 0;
        // Using <= runs one more frame after dur reaches time; Lerp clamps t to 1, so the final
        // fill is exactly end.
        while (dur <= time)
        {
            dur += Time.deltaTime;
            float value = Mathf.Lerp(start, end, dur / time);
            setImageFillPercent("share_root", value);
            yield return null;
        }

        // The panel is deactivated only after a closing fill, and not once it has been reopened, so
        // it stays visible while opening.
        if (start > end && !curShareState)
        {
            getUIGameObject<Image>("share_root").SetActive(false);
        }

        yield return null;
    }
}
