/*
 * Runs one fishing round as a state machine. DoUpdate, called each frame with mouse input, moves
 * from Water through casting, two falling phases, fishing and rising to Settlement, then back to
 * Water. The FishingState setter does the setup for each state, such as resetting the timer,
 * showing the gear and starting animations. Catches arrive through CatchOneFish and are sorted
 * into lists by type. EatFish uses up gold fish before normal fish, Bomb removes bad fish, and
 * Settlement collects prices and empties all the lists. Init must run first, since it creates the
 * lists and reads GL_CoreData.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 渔夫脚本
/// </summary>
public class GL_Fisherman : MonoBehaviour
{
    /// <summary>
    /// 渔具
    /// </summary>
    [GL_Name("渔具")]
    public GL_FishingGear _fishingGear;
    /// <summary>
    /// 渔夫的动作脚本
    /// </summary>
    public GL_FishermanAction _fishingAction;

    /// <summary>
    /// 倒计时，时间记录
    /// </summary>
    private float _timer;
    /// <summary>
    /// 倒计时
    /// </summary>
    private float _curTime;

    /// <summary>
    /// 渔夫当前钓鱼状态
    /// </summary>
    EFishingState _fishingState;
    /// <summary>
    /// 数据脚本
    /// </summary>
    GL_CoreData _coreData;
    /// <summary>
    /// 当前鱼线的长度
    /// </summary>
    private float _curFishRopeLength;
    /// <summary>
    /// Hook depth. While falling it comes from the falling curve; while fishing and rising it is
    /// the hook's world Y, negated.
    /// </summary>
    public float CurFishRopeLength 
    {
        get
        {
            return _curFishRopeLength;
        }
    }
    /// <summary>
    /// 当前钩中获得的鱼的价值
    /// </summary>
    private int _curfishhookValue;
    /// <summary>
    /// Number of fish on the hook, any type included. It is compared with _fishhookMaxValue and
    /// reset to 0 on return to Water.
    /// </summary>
    public int CurfishhookValue
    {
        get
        {
            return _curfishhookValue;
        }
    }

    /// <summary>
    /// 好鱼
    /// </summary>
    List<GL_Fish> _goodFishs;
    /// <summary>
    /// 金鱼
    /// </summary>
    List<GL_Fish> _goldFishs;
    /// <summary>
    /// 坏鱼
    /// </summary>
    List<GL_Fish> _badFishs;
    /// <summary>
    /// 宝箱
    /// </summary>
    List<GL_Fish> _boxFishs;

    
    /// <summary>
    /// 记录吃坏鱼的钱的记录
    /// </summary>
    [HideInInspector]
    public List<int> _bonusMoneys;

    /// <summary>
    /// Set during settlement: true when the round caught at least one box fish.
    /// </summary>
    public bool _isSettleBox;

    /// <summary>
    /// 用于记录咬钩声音的列表 
    /// </summary>
    private List<AudioSource> _biteSource;

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        _coreData = GL_CoreData._instance;
        // Set through the property, so the Water setup runs here only if the stored state differs.
        FishingState = EFishingState.Water;
        _goodFishs = new List<GL_Fish>();
        _goldFishs = new List<GL_Fish>();
        _badFishs = new List<GL_Fish>();
        _boxFishs = new List<GL_Fish>();
        _bonusMoneys = new List<int>();
        _biteSource = new List<AudioSource>();

        // The gear gets the speed at which fishing moves the hook.
        _fishingGear.Init(_coreData._fishingSpeed);
    }

    /// <summary>
    /// 状态机
    /// </summary>
    /// <param name="info"></param>
    public void DoUpdate(SMouseInfo info)
    {
        float dTime = Time.deltaTime;

        // Water waits for a mouse press. CastFishRope then waits the cast time stored on entry
        // before the hook starts to drop.
        if (FishingState == EFishingState.Water)
        {
            if (info._isMouseDown == true)
            {
                FishingState = EFishingState.CastFishRope;
            }
            return;
        }
        else if(FishingState == EFishingState.CastFishRope)
        {
            // The timer advances after the check, so the switch comes one update after _timer
            // reaches _curTime.
            if (_timer >=_curTime)
            {
                FishingState = EFishingState.FishhookFalling_Water;
            }
            _timer += dTime;
            return;
        }
        else if (FishingState == EFishingState.FishhookFalling || FishingState == EFishingState.FishhookFalling_Water)
        {
            //鱼线下落的曲线
            float scale = _coreData._fallingTime.Evaluate(_timer);
            // The curve is clamped to 0–1 so the rope never exceeds the real rod length.
            scale = Mathf.Clamp01(scale);

            // For example, a curve value of 0.5 with a real rod length of 8 gives a rope length of
            // 4.
            _curFishRopeLength = scale * _coreData._fishingRodLengthReal;
            _timer += dTime;

            //当鱼线超过最大值，就改变状态，鱼可以触发这个时候开始
            if (scale >= 1)
            {
                // Fishing starts only when the curve reaches 1. If that happens in the same update
                // as the surface check below, the check no longer matches.
                FishingState = EFishingState.Fishing;
            }
            //如果鱼线没到鱼的体积的长度，显示动画
            if (FishingState == EFishingState.FishhookFalling_Water && _curFishRopeLength >= Mathf.Abs(GL_ConstData.SurfacePosition))
            {
                // Once the hook passes the surface depth, the FishhookFalling setup shows the gear
                // and turns off the hook collider; before that the gear stays hidden.
                FishingState = EFishingState.FishhookFalling;
            }

            //鱼线经过动态演出表现处理
            _fishingGear.UpdateFalling(_curFishRopeLength);
            return;
        }
        else if (FishingState == EFishingState.Fishing)
        {
            // In this phase the gear moves the hook, so depth is read back from it; a world Y of
            // -3 gives a length of 3.
            _curFishRopeLength = _fishingGear._fishhook.transform.position.y * -1;
            //收线造成的位移的计算
            if (_fishingGear.UpdateFishing(info._mouseXMoveLength))
            {
                // UpdateFishing returns true once the hook reaches the take-back height.
                this.FishingState = EFishingState.FishhookRising;
            }
            return;
        }
        else if (FishingState == EFishingState.FishhookRising)
        {
            _curFishRopeLength = _fishingGear._fishhook.transform.position.y * -1;
            //曲线
            float scale = _coreData._risingTime.Evaluate(_timer);
            scale = Mathf.Clamp01(scale);
            _timer += dTime;

            _fishingGear.UpdateRising(scale);
            
            if (scale >= 1)
            {
                // Rising ends when the rising curve reaches 1.
                FishingState = EFishingState.Settlement;
            }
            return;    
        }
        else if (FishingState == EFishingState.Settlement)
        {
            // Settlement lasts one update. Entering it already ran BonusSettlement and the reel-in
            // animation, and the next update returns to Water.
            FishingState = EFishingState.Water;
            return;
        }
    }

    /// <summary>
    /// 爆炸后的表现
    /// </summary>
    public void Bomb()
    {
        // Hides every bad fish, empties that list and destroys all bite sounds; gold and normal
        // fish stay on the hook.
        foreach (var bad in _badFishs)
        {
            bad.OnHide();
        }
        _badFishs.Clear();
        ClearBiteSource();
    }

    /// <summary>
    /// 抓到一条鱼：通知渔夫脚本，数据发生改变
    /// </summary>
    /// <param name="fish"></param>
    public void CatchOneFish(GL_Fish fish)
    {
        // Every catch raises the hook count by one, whatever its type.
        _curfishhookValue += 1;

        if (fish._fishType == EFishType.Normal)
        {
            _goodFishs.Add(fish);
        }
        else if (fish._fishType == EFishType.Golden)
        {
            _goldFishs.Add(fish);
        }
        else if(fish._fishType == EFishType.Bad)
        {
            _badFishs.Add(fish);
            GL_SDK._instance.Vibrator_Long();
            // Runs only while the stored bite count is 0. It grants a bomb if the player has none,
            // shows the bomb tip, raises the count, and sets Time.timeScale to 0 to freeze play
            // while the tip is open.
            if (GL_CoreData._instance._data._badFishBiteHookNum == 0)
            {
                // 如果第一次被炸 弹出炸弹提示页面 ， 屏蔽玩家操作时间  
                if(GL_Game._instance.GameBombNumber == 0)
                {
                    GL_CoreData._instance.TempAddBomb_BombTip(); // 弹出页面前先发放1个炸弹个道具
                }
                UGUIManager.Instance.ShowUI(UI_Path.Win_BombTip);          
                GL_CoreData._instance.AddBadFishBiteHookNum();
                Time.timeScale = 0;
            }
        }
        else if (fish._fishType == EFishType.Box)
        {
            _boxFishs.Add(fish);
        }
        if (IsFishhookMax())
        {
            // A full hook ends fishing at once by switching to rising.
            FishingState = EFishingState.FishhookRising;
        }        
        UGUIManager.Instance.Foreign.View_FishingNumChange(fish);

    }

    /// <summary>
    /// 检查钩上的鱼是否达到最大值
    /// </summary>
    /// <returns></returns>
    public bool IsFishhookMax() 
    {
        // For example, with a maximum of 3 this becomes true on the third catch. GL_Fishhook also
        // checks it and ignores further triggers.
        return _curfishhookValue >= _coreData._data._fishhookMaxValue;
    }

    /// <summary>
    /// 吃鱼：好鱼先死
    /// </summary>
    public void EatFish(float badRatio)
    {
        //若有金鱼先吃金鱼，然后吃好鱼
        if(0 < _goldFishs.Count)
        {
            // Gold fish are eaten before any normal fish; with both lists empty nothing happens
            // and no bite sound plays.
            EatLogic(_goldFishs, badRatio);
        }
        else if (0 < _goodFishs.Count)
        {
            EatLogic(_goodFishs, badRatio);
        }
    }

    /// <summary>
    /// 临时的
    /// </summary>
    /// <param name="fishs"></param>
    void EatLogic(List<GL_Fish> fishs,float badRatio)
    {
        // The bite sound is kept so ClearBiteSource can destroy it on a bomb or at settlement.
        var biteSource = GL_CoreData._instance.PlayAudio(EAudioType.Bite);
        _biteSource.Add(biteSource);


        //吃鱼逻辑：判断好鱼吃完后，开始啃坏鱼的逻辑，直到啃完或者抓到金鱼停止啃鱼。并修改表现
        bool isEatenUp = fishs[0].IsBeEaten(ref  badRatio);
        // IsBeEaten may change badRatio through ref. The changed value, truncated toward zero, is
        // reported as eaten money; for example 2.7 becomes 2.
        var eatenMoney = (int)badRatio;
        //发送事件
        UGUIManager.Instance.Foreign.View_BadFishEaten(eatenMoney);
        
        // Only the first fish in the list is bitten. Once it is eaten up it is hidden and removed,
        // so the next call bites the following one.
        if (isEatenUp) //吃完了
        {
            fishs[0].OnHide();
            fishs.RemoveAt(0);
        }


    }

    /// <summary>
    /// 接收炸弹
    /// </summary>
    /// <param name="point"></param>
    public void ReceiveBomb(Vector3 point)
    {
        // Bombs act only while fishing or rising; in any other state the bomb count is left
        // unchanged.
        if (FishingState == EFishingState.Fishing || FishingState == EFishingState.FishhookRising)
        {
            _coreData.AddBombNumber(-1); //扣除炸弹个数
            _fishingGear._bomb.ReceiveBomb(point);
        }
    }


    /// <summary>
    /// 结算奖金
    /// </summary>
    private void BonusSettlement()
    {
        _bonusMoneys.Clear();
        // Old amounts and bite sounds from the round are cleared before the new totals are built.
        ClearBiteSource();

        //结算的时候：鱼到最上面显示价值再消失

        int fishNum = _goodFishs.Count + _goldFishs.Count + _badFishs.Count + _boxFishs.Count;
        // fishNum and the running num give each fish its place in the settlement order: normal
        // fish, then gold, then bad, then box.
        int num = 0;
        foreach (var good in _goodFishs)
        {
            num += 1;
            _bonusMoneys.Add(good.Price);
            good.Settlement(fishNum, num);
        }
        foreach (var gold in _goldFishs)
        {
            num += 1;
            _bonusMoneys.Add(gold.Price);
            gold.Settlement(fishNum, num);
        }
        foreach (var bad in _badFishs)
        {
            num += 1;
            _bonusMoneys.Add(bad.Price);
            bad.Settlement(fishNum, num);

        }
        // Box fish take a place in the order but add no price to _bonusMoneys.
        if (_boxFishs != null && _boxFishs.Count > 0)
        {
            _isSettleBox = true;
            foreach (var box in _boxFishs)
            {
                num += 1;
                box.Settlement(fishNum, num);
            }
        }
        else
        {
            _isSettleBox = false;
        }


        //这里清掉，拿去结算
        _goodFishs.Clear();
        _goldFishs.Clear();
        _badFishs.Clear();
        _boxFishs.Clear();

        GL_Game._instance.BonusSettlement();
    }

    /// <summary>
    /// 清除声音
    /// </summary>
    private void ClearBiteSource()
    {
        if (_biteSource == null || _biteSource.Count == 0)
        {
            return;
        }

        // Null entries are skipped; in Unity an AudioSource that has already been destroyed also
        // compares equal to null.
        for (int i = _biteSource.Count - 1; i >= 0; i--)
        {
            if (null == _biteSource[i])
            {
                continue;
            }

            Destroy(_biteSource[i].gameObject);
        }
        _biteSource.Clear();
    }

    /// <summary>
    /// 钓鱼的状态
    /// </summary>
    public EFishingState FishingState 
    {
        get 
        {
            return _fishingState;
        }
        set 
        {
            // Assigning the current state again does nothing, so none of the setup below repeats.
            if (_fishingState != value)
            {
                //恢复水面的原始状态
                if (value == EFishingState.Water)
                {
                    // Returning to Water hides the gear and resets the hook count and the timer
                    // for the next cast.
                    this._fishingGear.gameObject.SetActive(false);
                    _curfishhookValue = 0;    //钩上鱼的数量清零
                    _timer = 0;
                }
                else if (value == EFishingState.CastFishRope)
                {
                    // Casting puts the game into WaterDown, loads the cast time and starts the
                    // throw animation.
                    GL_Game._instance.GameState = EGameState.WaterDown;
                    this._curTime = _coreData._castTime;
                    _fishingAction.Play_Fishing();
                    _timer = 0;
                }
                else if (value == EFishingState.FishhookFalling_Water)
                {
                    _timer = 0f;
                }
                else if (value == EFishingState.FishhookFalling)
                {
                    //显示鱼竿
                    this._fishingGear.gameObject.SetActive(true);
                    this._fishingGear.RefreshState(value);
                }
                else if (value == EFishingState.Fishing)
                {
                    this._timer = 0;
                    this._fishingGear.RefreshState(value);
                }
                else if (value == EFishingState.FishhookRising)
                {
                    this._timer = 0;
                    this._fishingGear.RefreshState(value);
                }
                else if (value == EFishingState.Settlement)
                {
                    this._timer = 0;
                    // _fishingState is assigned only after this branch, so BonusSettlement and the
                    // code it calls still see FishhookRising.
                    BonusSettlement();
                    this._fishingAction.Play_FulcrumBar();
                }
                _fishingState = value;
            }        
        }
    }
}
