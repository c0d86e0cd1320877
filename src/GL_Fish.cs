/*
 * Moves one fish through three states. In Live it swims sideways, turns back at ±_ScreenWidth and
 * bobs along a vertical curve. In Hooked, reached through IsCaught, it is pulled onto the hook
 * over 0.4 s and then swings, or, for a bad fish, eats part of the catch every _badFreq seconds.
 * In Settlement it is thrown with gravity while spinning and shrinking. Init has to run before
 * RebirthFish, since it sets the scale base used for facing and hooking. DoUpdate is driven by its
 * caller rather than by Unity's Update. One _timer, reset on each state change, drives the curves
 * and the eating rate.
 */
using UnityEngine;

/// <summary>鱼</summary>
public class GL_Fish : MonoBehaviour
{
    /// <summary>名称</summary>
    [GL_Name("名称")]
    public string _name;
    /// <summary>类型</summary>
    [GL_Name("类型")]
    public EFishType _fishType;
    /// <summary>价格</summary>
    [GL_Name("价格")]
    public int _price;
    /// <summary>最小 移动速度</summary>
    [GL_Name("最小移动速度")]
    public float _minSpeed;
    /// <summary>最大 移动速度</summary>
    [GL_Name("最大移动速度")]
    public float _maxSpeed;
    /// <summary>是否横行</summary>
    [GL_Name("是否横行")]
    public bool _isRunWild;
    /// <summary>这种鱼的金鱼预制体</summary>
    [GL_Name("普通鱼对应的金鱼")]
    public GL_Fish _goldenFishPrefab;
    

    /// <summary>鱼钩的散列码</summary>
    [HideInInspector]
    public int _fishHashCode;
    /// <summary>完整度</summary>
    [HideInInspector]
    public float _integrity;


    /// <summary>鱼状态</summary>
    EFishState _fishState;
    /// <summary>朝向</summary>
    EFishForward _fishForward;
    /// <summary>初始大小</summary>
    Vector3 _initialScale;
    /// <summary>移动方向</summary>
    Vector3 _moveDir;
    /// <summary>初始Y值</summary>
    float _initialY;
    /// <summary>计时器  每次重生都会复原 为 0</summary>
    float _timer;
    /// <summary>鱼动画控制器</summary>
    public Animator _fishAnimator;
    /// <summary>鱼动画速度</summary>
    float _animatorSpeed;

    /// <summary>被钓后， 摆动数据</summary>
    [GL_Name("被钓后, 摆动数据")]
    public AnimationCurve _swingInfo = new AnimationCurve();
    /// <summary>垂直移动数据</summary>
    [GL_Name("垂直移动数据")]
    public AnimationCurve _verticalMove = new AnimationCurve();
    /// <summary>吃鱼频率</summary>
    [Header("坏鱼 数据")]
    [GL_Name("吃鱼频率")]
    public float _badFreq = 0.5f;
    /// <summary>吃鱼比例</summary>
    [GL_Name("吃鱼比例")]
    public float _badRatio = 0.2f;


    /// <summary>y轴 移动速度  y = v0 - (9.8 * t) (自定义重力)</summary>
    float _ySpeed = 12;
    //x轴 移动速度
    float _xSpeed = 5;
    //自身旋转速度
    float _rotateSpeed = 50;
    /// <summary>缩放速度</summary>
    float _zoomSpeed = 1.1f;


    public void Init(int value)
    {
        _fishHashCode = value;

        // The scale base is 0.75 of the prefab scale. FishForward and IsCaught both restore this
        // value.
        _initialScale = transform.localScale * 0.75f;
        _fishForward = EFishForward.None;

        //备份动画速度
        if (_fishAnimator != null)
        {
            // This speed is kept so that hooking can restore it after a bad fish is frozen on
            // rebirth.
            _animatorSpeed = _fishAnimator.speed;
        }
    }

    /// <summary>重生 鱼 回调</summary>
    public void RebirthFish(Vector3 pos, int forward)
    {
        FishState = EFishState.Live;
        gameObject.SetActive(true);
        _integrity = 1f;
        _ySpeed = 12;
        _timer = 0;

        // Each rebirth picks a new swim speed in [_minSpeed, _maxSpeed].
        _xSpeed = Random.Range(_minSpeed, _maxSpeed);
        transform.position = pos;
        transform.eulerAngles = Vector3.zero;
        transform.localScale = Vector3.one * 0.75f;
        _initialY = pos.y;
        // forward is cast straight to the enum. Values other than Left or Right change neither scale nor
        // direction. The facing is reset first, so a fish reborn with its old facing is scaled again.
        _fishForward = EFishForward.None;
        FishForward = (EFishForward)forward;

        //进入时瞬间调整到第一帧同时停止下一帧的动画， 防止屏幕内有吃食动画的鱼同时进行吃食
        if (_fishType == EFishType.Bad)
        {
            // The Bite clip is held on its first frame with speed 0. The FishState setter restores
            // the saved speed when the fish is hooked.
            _fishAnimator.Play("Bite", 0, 0);
            _fishAnimator.speed = 0;
        }
    }
    /// <summary>被主动隐藏 (区分场内鱼自动隐藏或者 渔民主动隐藏)</summary>
    public void OnHide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>判断是否在钓</summary>
    public bool IsCaught()
    {
        // Only a live fish can be caught. A hooked or settling fish returns false, so the same
        // fish is never caught twice.
        if (FishState == EFishState.Live)
        {
            FishState = EFishState.Hooked;

            transform.localScale = _initialScale;
            //钓上的横行鱼不变换方向
            if (!_isRunWild)
            {
                // Hooked fish hang at 90 degrees about z. Run-wild fish keep their angle.
                transform.eulerAngles = Vector3.forward * 90;
            }
            return true;
        }
        return false;
    }

    /// <summary>被吃</summary>
    public bool IsBeEaten(ref float value)
    {
        // value comes in as the fraction eaten and goes out as the money lost. With integrity 1,
        // value 0.2 and price 50, integrity becomes 0.8, value becomes 10, and the result is
        // false. With integrity 0.1, all that is left is eaten: value becomes 5, integrity becomes
        // 0, and the result is true.
        if (_integrity > value)
        {
            _integrity -= value;
            value = value * _price;
            return false;
        }
        else
        {
            value = _integrity * _price;
            _integrity = 0;
            return true;
        }
    }

    /// <summary>鱼钩上鱼 的价格</summary>
    public int Price
    {
        get
        {
            // The cast truncates, so integrity 0.8 at price 33 gives 26.4, which becomes 26.
            return (int)(_integrity * _price);
        }
    }

    /// <summary>鱼朝向</summary>
    public EFishForward FishForward
    {
        get
        {
            return _fishForward;
        }
        set
        {
            // Only Left and Right change scale and direction. Any other value is stored as it is.
            if (value != _fishForward)
            {
                if (value == EFishForward.Right)
                {
                    transform.localScale = _initialScale;
                    _moveDir = Vector3.right;
                }
                else if (value == EFishForward.Left)
                {
                    transform.localScale = new Vector3(_initialScale.x * -1, _initialScale.y, _initialScale.z);
                    _moveDir = Vector3.left;
                }
                _fishForward = value;
            }
        }
    }

    /// <summary>鱼状态 监听修改动画</summary>
    public EFishState FishState
    {
        get
        {
            return _fishState;
        }
        set
        {
            if (value != _fishState)
            {
                // Only hooking touches the animator: it restarts Bite and restores the saved
                // speed.
                if (value == EFishState.Hooked)
                {
                    if (_fishAnimator != null)
                    {
                        _fishAnimator.enabled = true;
                        _fishAnimator.Play("Bite", 0, 0);
                        _fishAnimator.speed = _animatorSpeed;
                    }
                }
                // Resetting the shared timer restarts the vertical curve, the 0.4 s pull onto the
                // hook and the eating interval.
                _timer = 0;
                _fishState = value;
            }
        }
    }

    /// <summary>鱼 横向移动 相反</summary>
    void MoveReverse()
    {
            // A fish facing None turns Left.
            FishForward = FishForward == EFishForward.Left ? EFishForward.Right : EFishForward.Left;
    }

    /// <summary>详情结算</summary>
    public void Settlement(int count, int index)
    {
        FishState = EFishState.Settlement;
        // The spread grows with the fish's place in the list. With count 10 and index 5, value is
        // 0.5 × 4 + 1 = 3, so the sideways speed is picked in [-3, 3]. Index 0 gives [-1, 1].
        float value = ((float)index / count) * 4 + 1;
        _xSpeed = Random.Range(-value, value);
    }

    public void DoUpdate()
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        float time = Time.deltaTime;

        if (FishState == EFishState.Live)
        {
            transform.position += _moveDir * _xSpeed * time;
            Vector3 pos = transform.position;
            // A fish past the bound is put back on the edge and turned around. The clamped x is
            // written back below together with the new y.
            if (Mathf.Abs(pos.x) > Mono_Singleton<GL_CoreData>._instance._ScreenWidth)
            {
                pos.x = Mathf.Sign(pos.x) * Mono_Singleton<GL_CoreData>._instance._ScreenWidth;
                MoveReverse();
            }
            // y is always the spawn height plus the curve sampled at the time since rebirth, so
            // the bobbing does not drift.
            pos.y = _initialY + _verticalMove.Evaluate(_timer);
            _timer += time;
            transform.position = pos;
        }
        else if (FishState == EFishState.Hooked)
        {
            //插值移动到钩上的动画
            if (_timer < 0.4f && _fishType != EFishType.Bad)
            {
                // Each step lerps from the current position with a growing t, so the fish closes
                // in faster than linearly and is placed exactly on the hook from 0.4 s. Bad fish
                // skip this pull and sit on the hook at once.
                transform.position = Vector3.Lerp(transform.position, Mono_Singleton<GL_Game>._instance.FishhookPosition, _timer / 0.4f);
                if (!_isRunWild)
                {
                    transform.eulerAngles = Vector3.Lerp(transform.eulerAngles, Vector3.forward * 90, _timer / 0.4f);
                }
            }
            else
            {
                transform.position = Mono_Singleton<GL_Game>._instance.FishhookPosition;
                //坏鱼 不做摆动
                if (_fishType != EFishType.Bad)
                {
                    // The swing curve is sampled from the moment the pull ends.
                    float angle = _swingInfo.Evaluate(_timer - 0.4f);
                    if (!_isRunWild)
                    {
                        transform.eulerAngles = Vector3.forward * (90 + angle);
                    }
                    else
                    {
                        transform.eulerAngles = Vector3.forward * angle;
                    }
                }
            }
            _timer += time;
        }
        else if (FishState == EFishState.Settlement)
        {
            // _ySpeed starts at 12 from rebirth, so the fish rises for about 12 / 9.8 ≈ 1.2 s
            // before shrinking begins. From an x scale of 0.75 at 1.1 per second, it then reaches
            // 0 in about 0.68 s.
            _ySpeed += -9.8f * time;
            Vector3 speed = new Vector3(_xSpeed, _ySpeed, 0);
            transform.position += speed * time;
            transform.Rotate(Vector3.forward * _rotateSpeed * time);
            //y轴速度小于0时 开始缩小
            if (_ySpeed < 0)
            {
                float size = transform.localScale.x - _zoomSpeed * time;
                if (size < 0)
                {
                    size = 0;
                }
                transform.localScale = Vector3.one * size;
            }
        }

        if (_fishType == EFishType.Bad && FishState == EFishState.Hooked)
        {
            // Subtracting _badFreq instead of resetting keeps the rate steady. With _badFreq 0.5
            // and _badRatio 0.2, 20% of the hook's fish is eaten every half second.
            if (_timer > _badFreq)
            {
                Mono_Singleton<GL_Game>._instance.EatFish(_badRatio);
                _timer -= _badFreq;
            }
        }
    }
}
