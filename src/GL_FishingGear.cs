/*
 * Positions the hook and draws a two-point line for each phase driven by GL_Fisherman.
 * UpdateFalling drops the hook straight down. UpdateFishing moves it sideways with the mouse and
 * changes its height by the fishing speed until TakebackPosition. UpdateRising pulls it back to
 * the rest point along the rising curve. RefreshState records positions and switches the hook
 * collider at each phase change. Init must run first to store the speed and find the LineRenderer.
 */
using UnityEngine;

/// <summary>
/// 渔具:鱼线等
/// </summary>
public class GL_FishingGear : MonoBehaviour
{
    /// <summary>
    /// 鱼线
    /// </summary>
    [GL_Name("鱼线")]
    public GameObject _fishrope;
    /// <summary>
    /// 鱼钩
    /// </summary>
    [GL_Name("鱼钩")]
    public GL_Fishhook _fishhook;
    /// <summary>
    /// 炸弹
    /// </summary>
    [GL_Name("炸弹")]
    public GL_Bomb _bomb;

    /// <summary>
    /// 线组件
    /// </summary>
    LineRenderer _lineRope;

    /// <summary>
    /// 起点的开始位置
    /// </summary>
    private Vector3 _recordStartPoint;

    /// <summary>
    /// 鱼线开始位置的点
    /// </summary>
    Vector3 _startPoint;
    /// <summary>
    /// 鱼线终止位置的点
    /// </summary>
    Vector3 _endPoint;

    /// <summary>
    /// 收线速度
    /// </summary>
    private float _fishingSpeed;

    /// <summary>
    /// 记录起点从上到下的值
    /// </summary>
    Vector3 _beforeRisingPositionUp;
    /// <summary>
    /// 记录终点从上到下的值
    /// </summary>
    Vector3 _beforeRisingPositionDown;
    /// <summary>
    /// 是否第一次起点上升 起点上升处理需 第一次显示 用差值 ， 第二次开始不用差值 
    /// </summary>
    private bool isFirstRising = true;

 /// <summary>
 /// 初始化
 /// </summary>
    public void Init(float speed)
    {
        // The rest point is the origin; the line's top end starts there and rising returns both
        // ends to it.
        _recordStartPoint = _startPoint = Vector3.zero;
        _fishingSpeed = speed;
        _lineRope = _fishrope.GetComponent<LineRenderer>();
    }


    /// <summary>
    /// 重新开始一次新的钓鱼
    /// </summary>
    public void RefreshState(EFishingState value)
    {
        if (value == EFishingState.FishhookFalling)
        {
            _fishhook.SetCollider(false);
        }
        else if (value == EFishingState.Fishing)
        {
            _fishhook.SetCollider(true);
        }
        else if (value == EFishingState.FishhookRising)
        {
            // Records where both ends are when rising starts; UpdateRising interpolates from these
            // points.
            isFirstRising = true;
            _fishhook.SetCollider(false);
            _beforeRisingPositionUp = _startPoint;
            _beforeRisingPositionDown = _fishhook.transform.position;
        }
    }


    /// <summary>
    /// 鱼钩长度的下落
    /// </summary>
    public void UpdateFalling(float length)
    {
        //更改鱼钩的位置:深度，始终保持在钓位中心位置
        _endPoint = Vector3.down * length;
        // While falling the hook stays at x = 0, straight below the rest point.
        _fishhook.transform.position = _endPoint;
        UpdateFishropeDraw();
    }

    /// <summary>
    /// 鱼线线的表达效果
    /// </summary>
    /// <param name="mouseX">移动的长度的距离</param>
    /// <returns>标识是否到达最大长度</returns>
    public bool UpdateFishing(float mouseX)
    {
        bool isMax = false;
        float dTime = Time.deltaTime;

        //左右移动效果 右加左减
        _endPoint.x += mouseX;
        // Mouse movement is added directly and clamped to plus or minus the screen width from
        // GL_CoreData.
        _endPoint.x = Mathf.Clamp(_endPoint.x, -GL_CoreData._instance._ScreenWidth,GL_CoreData._instance._ScreenWidth);


        //向深度移动
        _endPoint.y += dTime * _fishingSpeed;
        // Reaching the take-back height caps y and tells the caller to start rising.
        if (_endPoint.y >= GL_ConstData.TakebackPosition)
        {
            _endPoint.y = GL_ConstData.TakebackPosition;
            isMax = true;
        }
        _fishhook.transform.position = _endPoint;
        //---鱼线---

        _startPoint = Vector3.Lerp(_startPoint, new Vector3(_endPoint.x, _recordStartPoint.y, _recordStartPoint.z), Time.deltaTime*5);
        UpdateFishropeDraw();

        return isMax;
    }

    /// <summary>
    /// 上升过程
    /// </summary>
    public void UpdateRising(float scale)
    {
        //Lerp传参：从上到下移动的过程返回来
         _endPoint.x = Mathf.Lerp(_beforeRisingPositionDown.x, _recordStartPoint.x, Mathf.Clamp01(scale * 1.4f));
        // x uses scale × 1.4 clamped to 1, so it reaches the rest x once the curve is about 0.71,
        // while y needs 1. At 0.5, x has gone 70% of the way and y 50%.
        _endPoint.y = Mathf.Lerp(_beforeRisingPositionDown.y, _recordStartPoint.y, scale);

        if (isFirstRising)
        {
            // On the first rising frames the top end eases toward the hook until it is within 0.2
            // units, then it locks to the hook's x.
            if (Mathf.Abs(_startPoint.x - _endPoint.x) > 0.2f)
            {
                _startPoint.x = Mathf.Lerp(_startPoint.x, _endPoint.x, Time.deltaTime * 10);
            }
            else 
            {
                isFirstRising = false;
            }
        }
        else 
        {
            _startPoint.x = _endPoint.x;
        }
        _startPoint.y = Mathf.Lerp(_beforeRisingPositionUp.y, _recordStartPoint.y, scale);

        _fishhook.transform.position = _endPoint;
        //如果最后超过一定值，就隐藏
        if (_endPoint.y > GL_ConstData.SurfacePosition && this.gameObject.activeInHierarchy)
        {
            this.gameObject.SetActive(false);
            _bomb.OnHide();
        }
        UpdateFishropeDraw();
    }


    /// <summary>
    /// 更改2根线的位置
    /// </summary>
    void UpdateFishropeDraw()
    {
        // The top end is shifted by SurfacePosition. Both points are written only when that end is
        // above the hook; otherwise the line keeps its last positions.
        Vector3 st = new Vector3(_startPoint.x, _startPoint.y + GL_ConstData.SurfacePosition, _startPoint.z);//处理鱼线连接渔夫的线的下限,根据目前的鱼线的最大值
        if (st.y > _endPoint.y)
        {
            _lineRope.SetPosition(0, st);
            _lineRope.SetPosition(1, _endPoint);
        }
    }
}
