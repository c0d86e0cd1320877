/*
 * Drives a thrown bomb through the states Hide, Fly and Bomb, then back to Hide. ReceiveBomb
 * starts a flight from a screen point. Each frame Update moves the sprite in screen space toward
 * the fish on the hook over _flyTime. On arrival, the BombState setter calls GL_Game.Bomb, and one
 * frame later the bomb hides and plays the blast animation at the hook. isUsingBomb is true in
 * every state except Hide, and OnHide forces Hide from outside.
 */
using UnityEngine;

/// <summary>炸弹</summary>
public class GL_Bomb : MonoBehaviour
{
    /// <summary>鱼钩</summary>
    [GL_Name("鱼钩")]
    public GL_Fishhook _fishhook;

    /// <summary>飞行时间</summary>
    [GL_Name("飞行时间")]
    public float _flyTime;

    /// <summary>爆炸特效</summary>
    [GL_Name("爆炸特效")]
    public Animator _bombBang;

    SpriteRenderer _renderer;

    /// <summary>炸弹状态</summary>
    EBombState _bombState = EBombState.Hide;
    /// <summary>计时器</summary>
    float _timer;
    /// <summary>点击屏幕坐标</summary>
    Vector3 _initialScreenPoint;

    /// <summary>是否正在使用炸弹</summary>
    [HideInInspector]
    public bool isUsingBomb;

    void Start()
    {
        _bombState = EBombState.Hide;
        // The BombState setter enables and disables this renderer, so it must be fetched before
        // the state changes.
        _renderer = gameObject.GetComponent<SpriteRenderer>();
        _renderer.enabled = false;
    }

    /// <summary>主动请求隐藏 （控制栏退出 调用）</summary>
    public void OnHide()
    {
        BombState = EBombState.Hide;
    }

    /// <summary>炸弹被接收</summary>
    public void ReceiveBomb(Vector3 screenPoint)
    {
        _initialScreenPoint = screenPoint;
        // The setter resets _timer, so each flight starts from the stored point at time 0.
        BombState = EBombState.Fly;
    }

    public void Update()
    {
        if (BombState == EBombState.Hide)
            return;
        
        if (BombState == EBombState.Fly)
        {
            _timer += Time.deltaTime;
            // For example, with _flyTime 0.5, after 0.25 s the ratio is 0.5 and the bomb is
            // halfway. Clamping makes the ratio reach exactly 1 once the time is used up.
            float ratio = Mathf.Clamp01(_timer / _flyTime);
            //获取鱼钩的屏幕坐标
            Vector3 target = Camera.main.WorldToScreenPoint(_fishhook._hangFish.transform.position);//获取物体的屏幕坐标
            //依据时间 计算 插值的 屏幕坐标(2D)
            Vector3 p = Vector3.Lerp(_initialScreenPoint, target, ratio);
            //将 插值的 屏幕坐标(2D) 转  世界坐标(3D)
            p = Camera.main.ScreenToWorldPoint(p);
            // The target is read again every frame, so the bomb follows a hook that is still
            // moving.
            transform.position = p;

            if (ratio == 1)
            {
                // Entering Bomb calls Bomb() inside the setter, and it fires only once because
                // setting the same state again is ignored.
                BombState = EBombState.Bomb;
            }
        }
        else if (BombState == EBombState.Bomb)
        {
            // The Bomb state lasts a single frame. The bomb is then hidden and snapped to the hook
            // for the blast.
            BombState = EBombState.Hide;
            transform.position = _fishhook._hangFish.transform.position;
            //显示 爆炸效果
            if (_bombBang != null)
            {
                _bombBang.Play("BombBang");
                _bombBang.transform.position = _fishhook._hangFish.transform.position;
                _bombBang.enabled = true;
            }
        }
    }

    /// <summary>使用炸弹 回调</summary>
    void Bomb()
    {
        Mono_Singleton<GL_Game>._instance.Bomb();
    }




    /// <summary>炸弹状态</summary>
    public EBombState BombState
    {
        get
        {
            return _bombState;
        }
        set
        {
            // Setting the current state again does nothing, so neither the side effects nor the
            // timer reset repeat.
            if (value != _bombState)
            {
                if (value == EBombState.Hide)
                {
                    _renderer.enabled = false;
                    isUsingBomb = false;
                }
                else if (value == EBombState.Fly)
                {
                    _renderer.enabled = true;
                    isUsingBomb = true;
                }
                else
                {
                    // Every state other than Hide and Fly takes this branch.
                    Bomb();
                    isUsingBomb = true;
                }

                _timer = 0;
                _bombState = value;
            }
        }
    }




}
