/*
 * Wraps the SDK ad calls for the game. Init preloads ad sites. IsAvailableAD asks the SDK whether
 * a site has an ad and raises that site's pending-request counter, and PlayAD clears the counter
 * and asks the SDK to show the ad. The SDK answers later through the CB_ methods. CB_AdAvailable
 * plays an ad only when its site still has a pending request, and the completion callbacks hand
 * out each site's reward through GL_Game and GL_CoreData. The subscription flag gates the bomb,
 * launch, banner and interstitial sites.
 */
using UnityEngine;
using Newtonsoft.Json;

/// <summary>SDK 广告逻辑层</summary>
public class GL_AD_Logic : Singleton<GL_AD_Logic>
{
    /// <summary>插屏计数（每4次播放一次插屏）</summary>
    int _num;
    /// <summary>炸弹 的 广告请求次数 (大于0 为已请求)</summary>
    int _bombNum;
    /// <summary>插屏 的 广告请求状态</summary>
    int _playingNum;
    /// <summary>开屏 的 广告请求状态</summary>
    int _launchNum;
    /// <summary>横幅广告 的 广告请求状态</summary>
    int _bannerNum;
    /// <summary>金鱼奖励 的 广告请求状态</summary>
    int _goldenFishNum;
    /// <summary>是否有 强化界面对应按钮视频</summary>
    int _upgradeNum;

    public GL_AD_Logic()
    {

    }

    /// <summary>初始化</summary>
    public void Init()
    {
        // Reward sites are preloaded whatever the subscription state. Preloading goes straight to
        // GL_SDK with time 0 and raises no counter, so an availability callback after a preload
        // does not auto-play.
        PreloadAvailableAD(GL_ConstData.AD_GameOverMulti);
        PreloadAvailableAD(GL_ConstData.AD_GoldenFish);
        PreloadAvailableAD(GL_ConstData.AD_Upgrade);
        PreloadAvailableAD(GL_ConstData.AD_OpenChest);
        // The bomb, launch, banner and interstitial sites are preloaded only for players without a
        // subscription.
        if (!Mono_Singleton<GL_CoreData>._instance._isSubscription)
        {
            PreloadAvailableAD(GL_ConstData.AD_Boom);
            PreloadAvailableAD(GL_ConstData.AD_Launch);
            PreloadAvailableAD(GL_ConstData.AD_Banner);
            PreloadAvailableAD(GL_ConstData.AD_Playing);
        }
    }

    /// <summary>增加次数 , 满足 则 播 插屏 </summary>
    public void AddNumber()
    {
        // Subscribers never count toward the interstitial. For others, calls 1 to 3 only count,
        // and call 4 tries to play. The counter then goes back to 0 whether or not an ad was
        // shown, so the next attempt is again four calls away.
        if (!Mono_Singleton<GL_CoreData>._instance._isSubscription)
        {
            _num++;
            if (_num == 4)
            {
                Debug.LogError("~~~播放插屏");
                // The same timestamp goes to both the availability check and the play request.
                long time = Mono_Singleton<GL_CoreData>._instance.Timestamp;
                if (IsAvailableAD(GL_ConstData.AD_Playing, time))
                {
                    // If no ad is available, _playingNum stays at 1 from the check above. A later
                    // CB_AdAvailable for this site can then still show it, but only in WaterUp.
                    PlayAD(GL_ConstData.AD_Playing, time);
                }
                _num = 0;
            }
        }
    }

    /// <summary>预加载可用广告</summary>
    public bool PreloadAvailableAD(string ad)
    {
        bool isAvailable = Mono_Singleton<GL_SDK>._instance.IsAvailableAD(ad, 0);
        Debug.LogError("~~~预加载广告:" + ad + ",应该没有回调, 结果: " + isAvailable);
        return isAvailable;
    }
    /// <summary>广告是否可用</summary>
    public bool IsAvailableAD(string ad, long time, int index = 1)
    {
        // The counter is raised by index whatever the SDK answers, so a negative answer leaves a
        // pending request for CB_AdAvailable to honour. Sites not listed here, such as game-over,
        // upgrade, chest and offline sites, are never counted.
        bool isAvailable = Mono_Singleton<GL_SDK>._instance.IsAvailableAD(ad, time);
        Debug.LogError("~~~主动请求广告位是否有广告:" + ad + "  时间戳: " + time + " 结果: " + isAvailable);
        switch (ad)
        {
            case GL_ConstData.AD_Boom:
                _bombNum += index;
                break;
            case GL_ConstData.AD_Playing:
                _playingNum += index;
                break;
            case GL_ConstData.AD_Launch:
                _launchNum += index;
                break;
            case GL_ConstData.AD_Banner:
                _bannerNum += index;
                break;
            case GL_ConstData.AD_GoldenFish:
                _goldenFishNum += index;
                break;
        }
        return isAvailable;
    }
    /// <summary>播放广告</summary>
    public void PlayAD(string ad, long time)
    {
        // Clearing the site's counter before display consumes the pending request, so a later
        // availability callback for the same site does not show it again.
        switch (ad)
        {
            case GL_ConstData.AD_Boom:
                _bombNum = 0;
                break;
            case GL_ConstData.AD_Playing:
                _playingNum = 0;
                break;
            case GL_ConstData.AD_Banner:
                _bannerNum = 0;
                break;
            case GL_ConstData.AD_Launch:
                _launchNum = 0;
                break;
            case GL_ConstData.AD_GoldenFish:
                _goldenFishNum = 0;
                break;
        }
        Debug.LogError("~~~请求播放广告:" + ad);
        Mono_Singleton<GL_SDK>._instance.DisplayAd(ad, time);
    }

    /// <summary>改变广告显隐</summary>
    public void ChangeSiteVisibility(string adSite, bool set)
    {
        Debug.LogError("~~~请求广告显隐: " + adSite + "   " + set);
        // The SDK takes the visibility as an int: 1 for shown, 0 for hidden.
        Mono_Singleton<GL_SDK>._instance.ChangeSiteVisibility(adSite, set ? 1 : 0);
    }

    //------------- 提供给 SDK 调用 的 回调接口 --------------------

    /// <summary>是否可展示广告回调</summary>
    public void CB_AdAvailable(string param)
    {
        // The callback payload is JSON carrying the ad site and the request timestamp, read with
        // Unity's JsonUtility into SJson.
        SJson sJson = JsonUtility.FromJson<SJson>(param);
        if (sJson.adSite == GL_ConstData.AD_Boom)
        {
            // The pending bomb request is cleared even when the game is not in WaterUp, so an
            // availability callback that arrives in another state is dropped for good.
            if (_bombNum > 0)
            {
                _bombNum = 0;
                //仅当 炸水状态时， 能自动播放 炸弹广告
                if (Mono_Singleton<GL_Game>._instance.GameState == EGameState.WaterUp)
                {
                    PlayAD(sJson.adSite, sJson.adReqTime);
                }
            }
        }
        else if (sJson.adSite == GL_ConstData.AD_GameOverMulti)
        {
            // Read by GL_Game.IsGameOverMulti to decide whether the game-over multiplier offer can
            // be used.
            Mono_Singleton<GL_Game>._instance.SetLoadGameOverMulti(true);
        }
        else if (sJson.adSite == GL_ConstData.AD_OfflineMulti)
        {
            // The request timestamp is stored as a nonzero marker. GL_Game.Update turns it into
            // the OfflineEarnings state once the game is back in WaterUp.
            Mono_Singleton<GL_Game>._instance._isLoadOfflineEarningsAD = sJson.adReqTime;
        }
        else if (sJson.adSite == GL_ConstData.AD_Playing)
        {
            // Subscribers return before the counter is touched, so any pending interstitial
            // request stays as it is.
            if (Mono_Singleton<GL_CoreData>._instance._isSubscription)
            {
                return;
            }
            if (_playingNum > 0)
            {
                _playingNum = 0;
                //仅跳转界面时，可以弹 插屏
                if (Mono_Singleton<GL_Game>._instance.GameState == EGameState.WaterUp)
                {
                    PlayAD(sJson.adSite, sJson.adReqTime);
                }
            }
        }
        else if (sJson.adSite == GL_ConstData.AD_Launch)
        {
            if (Mono_Singleton<GL_CoreData>._instance._isSubscription)
            {
                return;
            }
            // Launch, banner and golden-fish ads play as soon as they become available, with no
            // check on the game state.
            if (_launchNum > 0)
            {
                _launchNum = 0;
                //广告到时就请求播放
                PlayAD(sJson.adSite, sJson.adReqTime);
            }
        }
        else if (sJson.adSite == GL_ConstData.AD_Banner)
        {
            if (Mono_Singleton<GL_CoreData>._instance._isSubscription)
            {
                return;
            }
            if (_bannerNum > 0)
            {
                _bannerNum = 0;
                //广告到时就请求播放
                PlayAD(sJson.adSite, sJson.adReqTime);
            }
        }
        else if (sJson.adSite == GL_ConstData.AD_GoldenFish)
        {
            if (_goldenFishNum > 0)
            {
                _goldenFishNum = 0;
                //广告到时就请求播放
                PlayAD(sJson.adSite, sJson.adReqTime);
            }
        }
    }
    /// <summary>广告被点击</summary>
    public void CB_AdClicked(string param)
    {

    }
    /// <summary>广告被关闭</summary>
    public void CB_AdClosed(string param)
    {
        // Only in the Chinese version does closing an ad count as finishing it and grant the
        // reward. Other versions wait for CB_AdPlayCompleted.
        if (Mono_Singleton<GL_Game>._instance._gameVersions == EGameVersions.Chinese)
        {
            CB_AdPlayCompleted(param);
        }
    }
    /// <summary>广告被展示</summary>
    public void CB_AdImpressed(string param)
    {
        
    }
    /// <summary>当前播放的广告播放完成</summary>
    public void CB_AdPlayCompleted(string param)
    {
        // Each site grants its own reward. The bomb site adds 3 bombs, game-over multiplies the
        // catch by 8, offline earnings by 4, and the golden fish, upgrade and chest sites report
        // success to the game or core data.
        SJson sJson = JsonUtility.FromJson<SJson>(param);
        if (sJson.adSite == GL_ConstData.AD_Boom)
        {
            Mono_Singleton<GL_CoreData>._instance.AddBombNumber(3);
        }
        else if (sJson.adSite == GL_ConstData.AD_GameOverMulti)
        {
            Mono_Singleton<GL_Game>._instance.BonusSettlement_CallBack(8);
        }
        else if (sJson.adSite == GL_ConstData.AD_OfflineMulti)
        {
            Mono_Singleton<GL_Game>._instance.OfflineEarningsSucceed(4);
        }
        else if (sJson.adSite == GL_ConstData.AD_GoldenFish)
        {
            Mono_Singleton<GL_Game>._instance.GoldenFishSucceed();
        }
        else if (sJson.adSite == GL_ConstData.AD_Upgrade)
        {
            Mono_Singleton<GL_CoreData>._instance.ADUpgradeSucceed();
            // After an ad-paid upgrade, the main window is shown again.
            UGUIManager.Instance.ShowUI(UI_Path.Win_GameMain);
        }
        else if (sJson.adSite == GL_ConstData.AD_OpenChest)
        {
            Mono_Singleton<GL_CoreData>._instance.ADOpenBoxSucceed();
        }
    }

}
