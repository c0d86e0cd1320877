/*
 * Keeps the fishing game's persistent progress and the values derived from it, and exposes the
 * changes the rest of the game makes to them. LoadData must run first: it creates the timer and
 * the file reader/writer that SaveData and the time-based methods use, loads the saved record, and
 * computes offline earnings. Each upgrade, money or bomb change edits the shared _data record and
 * writes it back at once. Upgrade prices, the offline earnings rate and the box reward are all
 * computed from the upgrade levels held in _data. Audio clip lookup, the audio switch and the
 * language setting are handled here as well.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GL_CoreData : Mono_Singleton<GL_CoreData>
{
    #region ==============================数据=================================
    /*================游戏数据================*/
    [Header("------------------游戏数据------------------")]
    [GL_Name("是否水面扩展")]
    public bool _isScreenExtend = false;

    /// <summary>
    /// The persisted record; DataCover and the Add/Set methods mutate this one instance rather than
    /// replacing it.
    /// </summary>
    [HideInInspector]
    public SerializableData _data = new SerializableData();

    /*================音效配置================*/
    [Header("------------------音效配置------------------")]
    [GL_Name("背景音效")]
    public GL_Audio _audio_BGM;
    [GL_Name("按钮点击")]
    public GL_Audio _audio_Click;
    [GL_Name("爆炸")]
    public GL_Audio _audio_Bomb;
    [GL_Name("恶鱼啃食")]
    public GL_Audio _audio_Bite;
    [GL_Name("胜利")]
    public GL_Audio _audio_Victory;
    [GL_Name("失败")]
    public GL_Audio _audio_Failure;
    [GL_Name("钓到鱼")]
    public GL_Audio _audio_CatchFish;


    /*================钓鱼数据================*/
    [Header("------------------钓鱼数据------------------")]
    [GL_Name("甩杆时间")]
    public float _castTime = 0.2f;                                       //甩杆时间
    [GL_Name("放线时间")]
    public AnimationCurve _fallingTime = new AnimationCurve();            //放线时间
    [GL_Name("钓鱼速度")]
    public float _fishingSpeed = 1.0f;                                 //钓鱼速度
    [GL_Name("收杆时间")]
    public AnimationCurve _risingTime = new AnimationCurve();             //收杆时间

    /*================水面数据================*/
    [GL_Name("水面宽度")]
    public float _ScreenWidth = 30.0f;

    #endregion
    /// <summary>
    /// Converts the rod level into a depth in world units, for example level 3 gives 30;
    /// GL_FishSystem scales the box spawn depth by this value.
    /// </summary>
    public int _fishingRodLengthReal
    {
        get { return _data._fishingRodLength * 10; }
    }

    public void BonusSettlement(int money)
    {
        AddMoney(money);
    }

    /// <summary>
    /// Sets the bomb allowance for a new fishing round: subscribers, or players with more than 2
    /// saved bombs, get 3, and everyone else gets their saved count (0 to 2).
    /// </summary>
    public void FishInit()
    {
        _isOpenGoldFish = false;
        if (_isSubscription || _data._bombNumber > 2)
            _curFishMaxBombNumber = _curFishBombNumber = 3;
        else
            _curFishMaxBombNumber = _curFishBombNumber = _data._bombNumber;
    }

    public void AddFishingNumber()
    {
        _data._fishingNumber++;

        Singleton<GL_AD_Logic>._instance.AddNumber();
    }

    public void AddMoney(int money)
    {
        _data._totalMoney += money;
        SaveData();
    }

    /// <summary>
    /// Raises the rod level and prices the next level. An upgrade paid by an ad passes true, so the
    /// ad upgrade offer is not re-rolled here.
    /// </summary>
    public void AddRodLength(int num, bool isADUpgrade = false)
    {
        _data._fishingRodLength += num;
        _fishingRodLength_NeedGold = CalculatePrice(_data._fishingRodLength + 1);
        SaveData();
        if (isADUpgrade == false)
        {
            RefreshUpgradeData();
        }
    }

    public void AddfishhookMaxValue(int num, bool isADUpgrade = false)
    {
        _data._fishhookMaxValue += num;
        _fishhookMaxValue_NeedGold = CalculatePrice(_data._fishhookMaxValue + 1);
        SaveData();
        if (isADUpgrade == false)
        {
            RefreshUpgradeData();
        }
    }

    /// <summary>
    /// The value shown for offline earnings uses the current level, while the price uses the next
    /// level.
    /// </summary>
    public void AddOfflineEarnings(int num, bool isADUpgrade = false)
    {
        _data._offlineEarnings += num;
        _offlineEarningsValue = CalculatePrice_Earnings(_data._offlineEarnings);
        _offlineEarnings_NeedGold = CalculatePrice(_data._offlineEarnings + 1);
        SaveData();
        if (isADUpgrade == false)
        {
            RefreshUpgradeData();
        }
    }

    /// <summary>
    /// A negative amount always lowers the current round's bombs, but subscribers return before the
    /// saved count changes. Other players' saved count is clamped to 0..999 and saved.
    /// </summary>
    public void AddBombNumber(int num)
    {
        if (num < 0)
        {
            _curFishBombNumber += num;
        }

        if (num < 0 && _isSubscription == true)
        {
            return;
        }
        _data._bombNumber += num;
        _data._bombNumber = Mathf.Clamp(_data._bombNumber, 0, 999);
        SaveData();
    }

    /// <summary>
    /// Grants one bomb for the bomb tip, and raises the round maximum to 1 when it was 0 so the
    /// count never exceeds it.
    /// </summary>
    public void TempAddBomb_BombTip()
    {
        _curFishBombNumber = 1;
        if (_curFishMaxBombNumber == 0)
            _curFishMaxBombNumber = 1;
    }

    //展示评论
    public void ShowReview()
    {

        // Runs only on the Apple build and only once something has been caught. Every 5th catch
        // (5, 10, 15...) offers VIP to non-subscribers and stops there, so the share tip at 6 and
        // the review prompt at 11 are the only other prompts.
        if (Mono_Singleton<GL_Game>._instance._gameVersions == EGameVersions.Apple && _data._fishingNumber != 0)
        {
            if (_data._fishingNumber % 5 == 0 )
            {
                if (_isSubscription == false)
                {
                    UGUIManager.Instance.ShowUI(UI_Path.Win_BuyVIP, null, false);
                }
                return;
            }


            //弹出分享提示
            if (_data._fishingNumber == 6)
            {
                UGUIManager.Instance.ShowUI(UI_Path.Win_ShareTip, null, false);
            }
            else if (_data._fishingNumber == 11)
            {
                UGUIManager.Instance.ShowUI(UI_Path.Win_Review, null, false);
            }
        }
    }

    public void SetBombNumber(int num)
    {
        _data._bombNumber = num;
        SaveData();
    }

    /// <summary>
    /// Skipped before LoadData has created _time, so calling it early writes nothing.
    /// </summary>
    public void RecordMinute()
    {
        if (_time != null)
        {
            _data._recordMinute = _time.RecordMinute();
            SaveData();
        }
    }

    /// <summary>
    /// Keeps the highest value only and does not save, so the new best is written with the next
    /// call that saves.
    /// </summary>
    public void SetBestLap(int value)
    {
        if (value > _data._bestLap)
        {
            _data._bestLap = value;
        }
    }

    /// <summary>
    /// Sets the count to 1 instead of adding to it, so it records only whether a hook has ever been
    /// bitten off.
    /// </summary>
    public void AddBadFishBiteHookNum()
    {
        _data._badFishBiteHookNum = 1;
        SaveData();
    }

    public void RefreshAllData(SerializableData data)
    {
        DataCover(data);
        SaveData();
    }


    #region ==============================成员方法=================================
    //计算所有相关数据
    private void CalculateAllValue()
    {
        _fishingRodLength_NeedGold = CalculatePrice(_data._fishingRodLength + 1);
        _fishhookMaxValue_NeedGold = CalculatePrice(_data._fishhookMaxValue + 1);
        _offlineEarningsValue = CalculatePrice_Earnings(_data._offlineEarnings);
        _offlineEarnings_NeedGold = CalculatePrice(_data._offlineEarnings + 1);
    }

    public long Timestamp
    {
        get
        {
            return _time.GetTimestamp();
        }
    }

    /// <summary>
    /// Pays out once per session, because _isShareAward is not persisted; the reward is the
    /// cheapest of the three next-level upgrade prices.
    /// </summary>
    public bool ShareAward()
    {
        if (_isShareAward == true)
            return false;

        _isShareAward = true;
        AddMoney(CalculateMinPrice());
        return true;
    }

    //宝箱算价
    public void SettlementBox()
    {
        // Stores the timestamp and the reward, and DoUpdate counts down from this timestamp.
        _data._boxTime = _time.CalculateSeconds();
        _data._boxPrice = CalculateBoxPrice();
        SaveData();
    }

    //计算价格
    public int CalculatePrice(int grade)
    {
        // Level 41 and above returns int.MaxValue, which the rod upgrade check treats as
        // unpurchasable. Example: level 4 gives 47.569 * e^0.9244 + 0.5, about 120.39, which
        // truncates to 120.
        if (grade > 40)
            return int.MaxValue;

        float money = 47.569f * Mathf.Exp(0.2311f * grade) + 0.5f;
        return (int)money;
    }
    //计算离线收益价格
    private int CalculatePrice_Earnings(int grade)
    {
        // Derives the earnings from that level's upgrade price. Example: level 3 has a price of
        // 95, and 0.0932 * 95^0.7776 + 0.5 comes to about 3.7, which gives 3.
        int price = CalculatePrice(grade);
        float money = 0.0932f * Mathf.Pow(price, 0.7776f) + 0.5f;

        return (int)money;
    }

    private int CalculateMinPrice()
    {
        return Mathf.Min(_fishhookMaxValue_NeedGold, _fishingRodLength_NeedGold, _offlineEarnings_NeedGold);
    }

    private int CalculateBoxPrice()
    {
        // Example: rod level 3 and hook level 3 give (20 + 30)^1.0008, about 50.16, times 3, which
        // is 150.
        float money = Mathf.Pow((_data._fishingRodLength - 1) * 10 + 30, 1.0008f) * _data._fishhookMaxValue;
        return (int)money;
    }

    public void LoadData()
    {
        // The timer and file accessor must exist before anything reads or saves, and Init resets
        // _data to new-game defaults that a found save then overwrites.
        _time = new GL_Time();
        _fileReadWirte = new GL_FileReadWirte();
        _fileReadWirte.Init("FishData");
        _data.Init();

        SerializableData data = (SerializableData)_fileReadWirte.Read();
        if (data != null)
        {
            DataCover(data);
        }
        else
        {
            _isFirstGame = true;
        }
        CalculateAllValue();
        // Returning players start directly in the WaterUp state.
        if (Mono_Singleton<GL_CoreData>._instance._isFirstGame == false)
            Mono_Singleton<GL_Game>._instance.GameState = EGameState.WaterUp;

        if(data != null)
        {
            // Minutes since the last recorded minute earn (int)minutes times the offline earnings
            // level. The total is capped at four times the dearest next upgrade. Example: 200
            // minutes at level 3 gives 600, and 600 / 4 = 150 is over a price of 120, so the
            // payout becomes 480.
            double minute = _time.RecordMinute();
            minute -= data._recordMinute;
            if (minute > 1)
            {
                _theOfflineEarnings = ((int)minute) * _data._offlineEarnings;
                int maxMoney = Mathf.Max(_fishhookMaxValue_NeedGold, _fishingRodLength_NeedGold, _offlineEarnings_NeedGold);

                if (_theOfflineEarnings / 4f > maxMoney)
                {
                    _theOfflineEarnings = maxMoney * 4;
                }

                Singleton<GL_AD_Logic>._instance.IsAvailableAD(GL_ConstData.AD_OfflineMulti, Timestamp, 1);
                Mono_Singleton<GL_Game>._instance._isShowOfflineEarningsAD = true;
            }
        }

        PlayAudio(EAudioType.BGM);
    }

    /// <summary>
    /// Copies eight fields. _recordMinute, _boxTime and _boxPrice keep the values Init set.
    /// </summary>
    private void DataCover(SerializableData data)
    {
        _data._totalMoney = data._totalMoney;
        _data._fishingRodLength = data._fishingRodLength;
        _data._fishhookMaxValue = data._fishhookMaxValue;
        _data._offlineEarnings = data._offlineEarnings;
        _data._bombNumber = data._bombNumber;
        _data._bestLap = data._bestLap;
        _data._fishingNumber = data._fishingNumber;
        _data._badFishBiteHookNum = data._badFishBiteHookNum;
    }

    /// <summary>
    /// Throws before LoadData because _fileReadWirte is still null.
    /// </summary>
    private void SaveData()
    {
        _fileReadWirte.Write(_data);
    }

    //播放声音
    public AudioSource PlayAudio(EAudioType type)
    {
        // Returns null when the type has no assigned clip, and StopAudio accepts that null.
        GL_Audio audio = GetAudioClip(type);
        if (audio == null)
            return null;
        return Mono_Singleton<GL_AudioPlayback>._instance.Play2D(audio);
    }

    //停止播放
    public void StopAudio(AudioSource source)
    {
        // Stops a sound by destroying the whole GameObject that Play2D returned the source on.
        if (source != null)
            GameObject.Destroy(source.gameObject);
    }

    public bool IsAudioSwitch
    {
        get
        {
            return _isAudioSwitch;
        }

        set
        {
            // Forwards to the playback system only when the value changes.
            if (value != _isAudioSwitch)
            {
                _isAudioSwitch = value;
                Mono_Singleton<GL_AudioPlayback>._instance.AudioOnOff(value);
            }
        }
    }

    private GL_Audio GetAudioClip(EAudioType type)
    {
        switch (type)
        {
            case EAudioType.BGM:
                return _audio_BGM;
            case EAudioType.Click:
                return _audio_Click;
            case EAudioType.Bomb:
                return _audio_Bomb;
            case EAudioType.Bite:
                return _audio_Bite;
            case EAudioType.Victory:
                return _audio_Victory;
            case EAudioType.Failure:
                return _audio_Failure;
            case EAudioType.CatchFish:
                return _audio_CatchFish;
        }
        return null;
    }

    public void SetLanguage(ELanguage lan)
    {
        Language = lan;
    }

    public ELanguage Language
    {
        get { return _language; }
        // Raises the language change event on every assignment, even when the value is the same.
        set
        {
            _language = value;
            Mono_Singleton<GL_GameEvent>._instance.SendEvent(EEventID.EID_ChangeLanguage, new EventParam<ELanguage>(value), false);
        }
    }
    #endregion

    public void RefreshUpgradeData()
    {
        // Resets the offer first, so no ad upgrade is pending when the ad is not available or the
        // roll fails.
        _adUpgradeIndex = 0;
        bool isFree = Singleton<GL_AD_Logic>._instance.IsAvailableAD(GL_ConstData.AD_Upgrade, 0, 1);
        if (isFree == false)
            return;
        float roll = UnityEngine.Random.Range(0.0f, 1.0f);
        if (roll <= GL_ConstData.UpgradeProb)
        {
            // Candidates are the upgrades the player cannot afford yet: 1 rod, 2 hook, 3 offline
            // earnings. The rod is also excluded once GL_Game reports a length price of
            // int.MaxValue.
            _upgradeList.Clear();
            if (_data._totalMoney < _fishingRodLength_NeedGold && Mono_Singleton<GL_Game>._instance.GetLengthMoney() < int.MaxValue)
            {
                _upgradeList.Add(1);
            }

            if (_data._totalMoney < _fishhookMaxValue_NeedGold)
            {
                _upgradeList.Add(2);
            }

            if (_data._totalMoney < _offlineEarnings_NeedGold)
            {
                _upgradeList.Add(3);
            }

            if (_upgradeList.Count > 0)
            {
                // Picks a random index into the list, then replaces it with the candidate code
                // stored there.
                _adUpgradeIndex = UnityEngine.Random.Range(0, _upgradeList.Count);
                _adUpgradeIndex = _upgradeList[_adUpgradeIndex];
            }
            
        }
    }

    /// <summary>
    /// Applies the offered upgrade through GL_Game with 0 and the ad flag; an index of 0 does
    /// nothing.
    /// </summary>
    public void ADUpgradeSucceed()
    {
        if (_adUpgradeIndex == 1)
        {
            Mono_Singleton<GL_Game>._instance.AddFishingRodLength(0, true);
        }
        else if (_adUpgradeIndex == 2)
        {
            Mono_Singleton<GL_Game>._instance.AddFishhookMaxValue(0, true);
        }
        else if (_adUpgradeIndex == 3)
        {
            Mono_Singleton<GL_Game>._instance.AddOfflineEarnings(0, true);
        }
    }

    public void ADOpenBoxSucceed()
    {
        // Pays the box reward, then clears both the reward and the timer so the box cannot be
        // claimed twice and AllRefresh may spawn another.
        AddMoney(_data._boxPrice);
        _data._boxPrice = 0;
        _data._boxTime = -1;
        _uiShowBoxTime = 0;
        SaveData();
    }

    public void DoUpdate(float dt)
    {
        if(_data._boxTime > 0)
        {
            double time = _time.CalculateSeconds();
            // Remaining seconds equal the box start time plus BoxLife minus the current seconds;
            // at zero or below the box expires and the timer resets to -1.
            _uiShowBoxTime = (int)(_data._boxTime + GL_ConstData.BoxLife - time);
            if( _uiShowBoxTime <= 0)
            {
                _uiShowBoxTime = 0;
                _data._boxTime = -1;
                SaveData();
            }
        }
    }

    #region ==============================参数及引用=================================

    /*================游戏数据================*/
    [HideInInspector]
    public int _fishingRodLength_NeedGold=0;                        //钓杆长度需求金币
    [HideInInspector]
    public int _fishhookMaxValue_NeedGold = 0;                          //鱼钩最大值需求金币
    [HideInInspector]
    public int _offlineEarnings_NeedGold = 0;                             //离线收益需求金币
    [HideInInspector]
    public int _offlineEarningsValue=0;                            //离线收益金币数
    [HideInInspector]
    public bool _isSubscription = false;                            //是否是订阅
    [HideInInspector]
    public bool _isFirstGame = false;                                 //是否初始游戏
    [HideInInspector]
    public int _theOfflineEarnings = 0;                              //本次离线收益
    [HideInInspector]
    public bool _isOpenGoldFish = false;                             //是否开启金鱼
    [HideInInspector]
    public int _curFishBombNumber = 0;                              //当前钓鱼存在炸弹数
    [HideInInspector]
    public int _curFishMaxBombNumber = 0;                             //当前钓鱼允许最大炸弹数
    [HideInInspector]
    public int _uiShowBoxTime = 0;                                  //ui展示宝箱时间
    private bool _isShareAward = false;                            //是否分享奖励
    private ELanguage _language;                                 //语言
    [HideInInspector]
    public int _adUpgradeIndex = 0;

    /*================音效控制================*/
    private bool _isAudioSwitch = true;                             //音效开关

    /*================数据存储================*/
    private GL_FileReadWirte _fileReadWirte;                        //文件读取写入类
    private GL_Time _time;                                             //计时器
    private List<int> _upgradeList = new List<int>();
    #endregion
}
