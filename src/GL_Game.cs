/*
 * Runs the main game loop as a singleton. Start sets up the ads, camera, fish system, core data,
 * input, fisherman and console, and on a first game opens the policy or tutorial window. Each
 * frame, Update releases a pending offline-earnings popup, polls input, feeds the fisherman real
 * input only while fishing, updates fish only under water or in settlement, and advances core
 * data. The GameState setter carries the side effects of entering WaterUp and WaterDown. Ad
 * completion callbacks come back here to pay multiplied rewards and return to WaterUp, and the
 * subscription flag stops and hides banner ads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>游戏主进程</summary>
public class GL_Game : Mono_Singleton<GL_Game>
{
    /// <summary>游戏版本</summary>
    [HideInInspector]
    public EGameVersions _gameVersions;

    /// <summary>游戏状态</summary>
    EGameState _gameState;
    /// <summary>核心数据</summary>
    GL_CoreData _coreData;
    /// <summary>输入</summary>
    GL_Input _input;
    /// <summary>鱼系统</summary>
    GL_FishSystem _fishSys;
    /// <summary>计时器</summary>
    float _timer;

    /// <summary>渔民</summary>
    [GL_Name("渔民")]
    public GL_Fisherman _fisherman;

    /// <summary>请求加载游戏结束多就送广告</summary>
    bool _isLoadGameOverMultiAD;

    /// <summary>请求离线金币奖励双倍广告</summary>
    [HideInInspector]
    public long _isLoadOfflineEarningsAD;

    /// <summary>请求离线金币奖励双倍广告 会弹 倍数增加2倍的弹窗， 当为真时 弹出弹窗， 根据当前的游戏状态判断是否弹出</summary>
    [HideInInspector]
    public bool _isShowOfflineEarningsAD;

#region 主进程


    /// <summary>初始化</summary>
    void Start()
    {
        Debug.LogError("~~~游戏主进程初始化");
        
        #region 初始化 广告, Log, 输入, 相机, 鱼, 数据
        // Ad sites are preloaded first.
        Singleton<GL_AD_Logic>._instance.Init();
        Mono_Singleton<GL_Camera>._instance.Init();

        // The version is set to Chinese here. With this value, CB_AdClosed pays rewards on close,
        // and the Foreign-only Esc handling in GL_Input does not run.
        _gameVersions = EGameVersions.Chinese;

        //将 鱼 初始化
        _fishSys = gameObject.GetComponent<GL_FishSystem>();
        _fishSys.Init();
        //将 核心数据 初始化(先创建初始数据清单， 再初始化， 最后赋原始值)
        _coreData = gameObject.GetComponent<GL_CoreData>();
        _coreData.LoadData();
        // The language follows the version: CN for Chinese, EN for anything else.
        _coreData.SetLanguage(_gameVersions == EGameVersions.Chinese ? ELanguage.CN : ELanguage.EN);
        //将 输入 初始化
        _input = gameObject.GetComponent<GL_Input>();
        //将 渔民 初始化
        _fisherman.Init();
        //将 控制台 初始化
        new GL_ConsoleOrderManage(gameObject);
        #endregion

        #region 直接进入钓鱼界面
        // On a first game only, the English versions (Foreign and Apple) show the user policy and the
        // Chinese version shows the tutorial.
        if (Mono_Singleton<GL_CoreData>._instance._isFirstGame)
        {
            if (_gameVersions != EGameVersions.Chinese)
            {
                UGUIManager.Instance.ShowUI(UI_Path.Win_UserPolicy);
            }
            else
            {
                UGUIManager.Instance.ShowUI(UI_Path.Win_Tutorial);
            }
        }
        #endregion
    }

    /// <summary>加载开屏</summary>
    public void DoLoadLaunch()
    {
        StartCoroutine(LoadLaunch());
    }
    /// <summary>加载开屏广告</summary>
    IEnumerator LoadLaunch()
    {
        // A short delay comes before the launch ad is checked. Subscribers skip it entirely.
        yield return new WaitForSeconds(0.1f);
        if (!_coreData._isSubscription)
        {
            long time = Mono_Singleton<GL_CoreData>._instance.Timestamp;
            if (Singleton<GL_AD_Logic>._instance.IsAvailableAD(GL_ConstData.AD_Launch, time))
            {
                Singleton<GL_AD_Logic>._instance.PlayAD(GL_ConstData.AD_Launch, time);
            }
        }
    }

    /// <summary>加载横幅</summary>
    public void DoLoadBanner()
    {
        StartCoroutine(LoadBanner());
    }
    /// <summary>加载横幅广告</summary>
    IEnumerator LoadBanner()
    {
        yield return new WaitForSeconds(0.2f);
        // The loop tries a banner every 20 s and ends at the first pass that finds a subscription.
        // If no banner is ready, the pending request lets CB_AdAvailable show one when it arrives.
        while (true)
        {
            if (!_coreData._isSubscription)
            {
                long time = Mono_Singleton<GL_CoreData>._instance.Timestamp;
                if (Singleton<GL_AD_Logic>._instance.IsAvailableAD(GL_ConstData.AD_Banner, time))
                {
                    Singleton<GL_AD_Logic>._instance.PlayAD(GL_ConstData.AD_Banner, time);
                }
                yield return new WaitForSeconds(20f);
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>设置订阅</summary>
    public void SetSubscription(bool set)
    {
        Debug.LogError("~~~获取订阅状态为: " + set);
        // Turning the subscription on hides the banner, and the banner loop stops at its next
        // check. Turning it off starts the launch and banner ads, but only after the first game.
        _coreData._isSubscription = set;
        if (set)
        {
            Singleton<GL_AD_Logic>._instance.ChangeSiteVisibility(GL_ConstData.AD_Banner, false);
        }
        else if (!Mono_Singleton<GL_CoreData>._instance._isFirstGame)
        {
            DoLoadLaunch();
            DoLoadBanner();
        }
    }

    /// <summary>更新</summary>
    void Update()
    {
        // The offline-earnings popup waits until the game is in WaterUp and the ad has reported
        // availability, which is a nonzero request time.
        if (GameState == EGameState.WaterUp && _isShowOfflineEarningsAD)
        {
            if (_isLoadOfflineEarningsAD != 0)
            {
                GameState = EGameState.OfflineEarnings;
                _isShowOfflineEarningsAD = false;
            }
        }

        if (_input != null)
        {
            _input.DoUpdate();
        }
        if (_fisherman != null)
        {
            // Outside WaterUp and WaterDown, the fisherman gets an empty SMouseInfo, so taps and
            // drags have no effect.
            if (GameState == EGameState.WaterUp || GameState == EGameState.WaterDown)
                _fisherman.DoUpdate(_input._mouseInfo);
            else
                _fisherman.DoUpdate(new SMouseInfo());
        }
        if (GameState == EGameState.WaterDown || GameState == EGameState.Settlement)
        {
            if (_fishSys != null)
            {
                _fishSys.DoUpdate();
            }
        }

        // Subtracting 1 keeps the leftover time. A timer at 1.02 goes to 0.02, so RecordMinute
        // runs about once per second of play.
        _timer += Time.deltaTime;
        if (_timer > 1)
        {
            _coreData.RecordMinute();

            _timer--;
        }

        _coreData.DoUpdate(Time.deltaTime);
    }


    /// <summary>游戏状态</summary>
    public EGameState GameState
    {
        get
        {
            return _gameState;
        }
        set
        {
            // Setting the same state again is ignored, so the fish refresh and FishInit run only
            // on a real change.
            if (value != _gameState)
            {
                if (value == EGameState.WaterUp)
                {
                    if (_fisherman != null)
                    {
                        //播放摆动动画
                        _fisherman._fishingAction.Play_Idle();
                    }
                    if (_fishSys != null)
                    {
                        //清空场内所有鱼
                        _fishSys.AllClear();

                        //刷新场内所有鱼
                        _fishSys.AllRefresh(_coreData._fishingRodLengthReal);
                    }
                    // The upgrade tutorial is shown when the fishing count is exactly 1.
                    if (_coreData._data._fishingNumber == 1)
                    {
                        //第一次打开游戏 弹出 指引 UI
                        UGUIManager.Instance.ShowUI(UI_Path.Win_Tutorial_Upgrade);
                    }
                }
                else if (value == EGameState.WaterDown)
                {
                    // Entering WaterDown prepares core data for a new dive.
                    _coreData.FishInit();
                }
                _gameState = value;
                // The UI is told about the change only after the new state is stored.
                UGUIManager.Instance.Foreign.View_GameModeChange();

            }
        }
    }
#endregion
#region 与渔民交互


    /// <summary>钓上一只鱼 时 (回调)</summary>
    public void CatchOnefish(GL_Fish fish)
    {
        _fisherman.CatchOneFish(fish);
        Mono_Singleton<GL_CoreData>._instance.PlayAudio(EAudioType.CatchFish);
        Mono_Singleton<GL_SDK>._instance.Vibrator();
    }

    /// <summary>吃鱼 (回调)</summary>
    public void EatFish(float badRatio)
    {
        _fisherman.EatFish(badRatio);
    }

    /// <summary>使用炸弹 时 (回调)</summary>
    public void Bomb()
    {
        _fisherman.Bomb();
        Mono_Singleton<GL_CoreData>._instance.PlayAudio(EAudioType.Bomb);
    }

    /// <summary>获取鱼钩的位置</summary>
    public Vector3 FishhookPosition
    {
        get
        {
            return _fisherman._fishingGear._fishhook._hangFish.transform.position;
        }
    }

    /// <summary>获得的奖励 (点击收集后进入这里, 此时可能会弹广告)</summary>
    public void BonusSettlement_CallBack(int num)
    {
        // The box is granted before the money is counted.
        if (_fisherman._isSettleBox)
        {
            //获得一个宝箱
            _coreData.SettlementBox();
        }

        // The catch is summed, multiplied by num and doubled for subscribers. For example, bonuses
        // of 10, 20 and 30 make 60; the game-over ad passes 8, giving 480, and a subscriber gets
        // 960.
        int money = 0;
        foreach (var v in _fisherman._bonusMoneys)
        {
            money += v;
        }

        //继续攒钱
        money *= num;
        if (_coreData._isSubscription)
        {
            money *= 2;
        }
        _coreData.BonusSettlement(money);

        //钓鱼次数 增加
        _coreData.AddFishingNumber();

        // Upgrade data is refreshed before entering WaterUp, which also refills the pond.
        Mono_Singleton<GL_CoreData>._instance.RefreshUpgradeData();

        //进入状态
        GameState = EGameState.WaterUp;

        //询问是否打分
        _coreData.ShowReview();
    }

    public void BonusSettlement()
    {
        // A full hook plays the victory sound; anything less plays the failure sound.
        bool isFishhookMax = _fisherman.IsFishhookMax();
        if (isFishhookMax)
        {
            Mono_Singleton<GL_CoreData>._instance.PlayAudio(EAudioType.Victory);
        }
        else
        {
            Mono_Singleton<GL_CoreData>._instance.PlayAudio(EAudioType.Failure);
        }

        int money = 0;
        foreach (var v in _fisherman._bonusMoneys)
        {
            money += v;
        }
        // The best lap is checked against the raw, unmultiplied catch.
        Mono_Singleton<GL_CoreData>._instance.SetBestLap(money);

        //进入状态
        GameState = EGameState.Settlement;
    }

    /// <summary>金币总额</summary>
    public int MoneyValue
    {
        get
        {
            return _coreData._data._totalMoney;
        }
    }
    /// <summary>钓竿长度 实际值</summary>
    public int LengthValue
    {
        get
        {
            return _coreData._fishingRodLengthReal;
        }
    }
    /// <summary>钓竿承重量</summary>
    public int StrengthValue
    {
        get
        {
            return _coreData._data._fishhookMaxValue;
        }
    }
    /// <summary>离线金币数量</summary>
    public int EarningsValue
    {
        get
        {
            return _coreData._offlineEarningsValue;
        }
    }

    /// <summary>炸弹数量</summary>
    public int CurBombNumber
    {
        get
        {
            return _coreData._data._bombNumber;
        }
    }
    /// <summary>场内剩余炸弹数（为0时，打开炸弹按钮中GAME文本， 为正时 按钮 中 炸弹数量文本）</summary>
    public int GameBombNumber
    {
        get
        {
            return _coreData._curFishBombNumber;
        }
    }
    /// <summary>当前鱼塘中 炸弹数量的总和 （用于分母）</summary>
    public int GameMaxBombNumber
    {
        get
        {
            return _coreData._curFishMaxBombNumber;
        }
    }
    /// <summary>是否可以使用</summary>
    public bool IsBombNumer
    {
        get
        {
            return _fisherman._fishingGear._bomb.BombState == EBombState.Hide;
        }
    }

    /// <summary>场内鱼数量</summary>
    public int CurFishNumber
    {
        get
        {
            return _fisherman.CurfishhookValue;
        }
    }
    /// <summary>场内鱼长度</summary>
    public int CurFishRopeLength
    {
        get
        {
            //距离不大于 -12f 时 不显示
            if (_fisherman.CurFishRopeLength > GL_ConstData.TakebackPosition)
            {
                return (int)_fisherman.CurFishRopeLength;
            }
            return 0;
        }
    }

    /// <summary>离线金币奖励</summary>
    public int TheOfflineEarnings
    {
        get
        {
            return _coreData._theOfflineEarnings;
        }
    }

    /// <summary>历史最高记录</summary>
    public int BestLap
    {
        get
        {
            return _coreData._data._bestLap;
        }
    }

    /// <summary>用来判断是否有网络</summary>
    public bool IsNetwork
    {
        get
        {
            return Mono_Singleton<GL_NetworkReachability>._instance.IsNetwork();
        }
    }

    /// <summary>判断游戏结束界面 广告是否请求成功 (游戏内本地模式时 为false)</summary>
    public bool IsGameOverMulti()
    {
        bool value = true;
        // Without a network this is always false. Online, it reports whether CB_AdAvailable has
        // flagged the game-over ad.
        if (!Mono_Singleton<GL_NetworkReachability>._instance.IsNetwork())
        {
            value = false;
        }
        else
        {
            value = _isLoadGameOverMultiAD;
        }
        return value;
    }
    #endregion
#region UI 按钮状态
    /// <summary>对应升级项目的成本</summary>
    public int GetLengthMoney()
    {
        return _coreData._fishingRodLength_NeedGold;
    }
    /// <summary>对应升级项目的成本</summary>
    public int GetStrengthMoney()
    {
        return _coreData._fishhookMaxValue_NeedGold;
    }
    /// <summary>对应升级项目的成本</summary>
    public int GetOfflineEarnings()
    {
        return _coreData._offlineEarnings_NeedGold;
    }

    /// <summary>钓竿按钮 的状态 (灰色， 可用状态, 广告)</summary>
    public EButtonState GetBtnState_Length()
    {
        EButtonState value = EButtonState.Gray;
        // An affordable upgrade is always Normal. Otherwise the AD state appears only when
        // _adUpgradeIndex matches this item: 1 for length, 2 for strength, 3 for offline earnings.
        // For example, with 100 coins, a cost of 150 and index 2, length is Gray and strength is
        // AD.
        if (MoneyValue >= GetLengthMoney())
        {
            value = EButtonState.Normal;
        }
        else if (_coreData._adUpgradeIndex == 1)
        {
            value = EButtonState.AD;
        }
        return value;
    }
    /// <summary>承重线按钮 的状态 (灰色， 可用状态, 广告)</summary>
    public EButtonState GetBtnState_Strength()
    {
        EButtonState value = EButtonState.Gray;
        if (MoneyValue >= GetStrengthMoney())
        {
            value = EButtonState.Normal;
        }
        else if (_coreData._adUpgradeIndex == 2)
        {
            value = EButtonState.AD;
        }
        return value;
    }
    /// <summary>离线金币按钮 的状态 (灰色， 可用状态, 广告)</summary>
    public EButtonState GetBtnState_OfflineEarnings()
    {
        EButtonState value = EButtonState.Gray;
        if (MoneyValue >= GetOfflineEarnings())
        {
            value = EButtonState.Normal;
        }
        else if (_coreData._adUpgradeIndex == 3)
        {
            value = EButtonState.AD;
        }
        return value;
    }

    /// <summary>钓竿长度 升级</summary>
    public void AddFishingRodLength(int value, bool isADUpgrade = false)
    {
        // The cost passed in is deducted and the level rises by one. Without enough money nothing
        // changes.
        if (MoneyValue >= value)
        {
            _coreData.AddMoney(-value);
            _coreData.AddRodLength(1, false);
        }
    }
    /// <summary>承重线长度 升级</summary>
    public void AddFishhookMaxValue(int value, bool isADUpgrade = false)
    {
        if (MoneyValue >= value)
        {
            _coreData.AddMoney(-value);
            _coreData.AddfishhookMaxValue(1, false);
        }
    }
    /// <summary>离线金币 升级</summary>
    public void AddOfflineEarnings(int value, bool isADUpgrade = false)
    {
        if (MoneyValue >= value)
        {
            _coreData.AddMoney(-value);
            _coreData.AddOfflineEarnings(1, false);
        }
    }

#endregion
#region Event WorkerImportData(工人导入数据)
    /// <summary>刷新数据 (云数据刷新数据)</summary>
    public void RefreshAllData(SerializableData data)
    {
        _coreData.RefreshAllData(data);
    }
    #endregion
#region 离线金币双倍成功
    /// <summary>离线金币双倍成功 (这是回调)</summary>
    public void OfflineEarningsSucceed(int num)
    {
        // The offline reward is multiplied by num, which the ad callback passes as 4, and play
        // returns to WaterUp.
        _coreData.AddMoney(TheOfflineEarnings * num);

        GameState = EGameState.WaterUp;
    }

    /// <summary>获得钓鱼奖励金币的列表</summary>
    public List<int> GetFishingBonusMoneys()
    {
        return _fisherman._bonusMoneys;
    }
    #endregion
#region 金鱼成功
    /// <summary>即将钓上金鱼 广告观看成功 (这是回调)</summary>
    public void GoldenFishSucceed()
    {
        // The golden-fish flag is set before the pond's golden fish is refreshed at the current
        // rod length.
        _coreData._isOpenGoldFish = true;
        _fishSys.RefreshGoldenFish(_coreData._fishingRodLengthReal);
    }
    #endregion


    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
    #region Esc
    /// <summary>Esc点击 （游戏中（点击Esc退出游戏））</summary>
    public void ClickEsc()
    {
        // Esc switches between WaterUp and Exit and is ignored in every other state. GL_Input
        // checks Esc before its Exit early return, so a second Esc closes the window.
        if (GameState == EGameState.WaterUp)
        {
            UGUIManager.Instance.ShowUI(UI_Path.Win_ExitGame);
            GameState = EGameState.Exit;
        }
        else if (GameState == EGameState.Exit)
        {
            UGUIManager.Instance.HideUI(UI_Path.Win_ExitGame);
            GameState = EGameState.WaterUp;
        }
    }

    /// <summary>订阅 (点击Exit界面 的 Subscribe按钮)</summary>
    public void BuySubscribe()
    {
        Debug.LogError("~~~请求订阅");
        // The purchase component is found through the scene object named "GSdk".
        GameObject go = GameObject.Find("GSdk");
        IAPManager iapManager = go.GetComponent<IAPManager>();
        iapManager.MyBuy();
    }
    /// <summary>订阅成功 (回调)</summary>
    public void SubscribeSuccess()
    {
        Debug.LogError("~~~订阅成功");
        SetSubscription(true);
    }

    /// <summary>退出Esc点击 点击 Cancel按钮</summary>
    public void ClickCancel()
    {
        UGUIManager.Instance.HideUI(UI_Path.Win_ExitGame);
        GameState = EGameState.WaterUp;
    }

    /// <summary>退出 点击 Exit按钮</summary>
    public void ClickExit()
    {
        // Application.Quit has no effect in the Unity editor. The log line runs after the call.
        Application.Quit();
        Debug.LogError("~~~点击Exit 真实退出");
    }
    #endregion

    /// <summary>设置 游戏结束界面 广告是否请求成功</summary>
    public void SetLoadGameOverMulti(bool set)
    {
        _isLoadGameOverMultiAD = set;
    }
}
