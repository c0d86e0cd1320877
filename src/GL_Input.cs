/*
 * Polls player input once per frame from GL_Game.Update into a shared SMouseInfo that the
 * fisherman reads. The info is cleared every frame, so a press or drag lasts exactly one frame.
 * Input is ignored during the Advert and Exit states.
 */
using UnityEngine;
using UnityEngine.Diagnostics;
using UnityEngine.EventSystems;

/// <summary>输入</summary>
public class GL_Input : MonoBehaviour
{
    /// <summary>鼠标信息</summary>
    public SMouseInfo _mouseInfo = new SMouseInfo();

    /// <summary>更新</summary>
    public void DoUpdate()
    {
        if (Mono_Singleton<GL_Game>._instance._gameVersions == EGameVersions.Foreign)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Mono_Singleton<GL_Game>._instance.ClickEsc();
            }
        }

        // Clearing happens before the state checks, so Advert and Exit leave no stale press or
        // drag behind.
        _mouseInfo.Clear();
        if (Mono_Singleton<GL_Game>._instance.GameState == EGameState.Advert)
        {
            return;
        }
        if (Mono_Singleton<GL_Game>._instance.GameState == EGameState.Exit)
        {
            return;
        }

        //如果鼠标按下
        if (Input.GetMouseButtonDown(0))
        {
            // A press counts only when it is not over a UI element. The first touch's finger id is
            // checked on touch devices, and -1 (the mouse) otherwise.
            if (!EventSystem.current.IsPointerOverGameObject(Input.touchCount > 0 ? Input.GetTouch(0).fingerId : -1))
                _mouseInfo._isMouseDown = true;
        }

        //如果手指 移动
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            {
                const float modulus = 0.5f;
                // The drag is scaled by frame time. A 40-pixel move in a 0.016 s frame gives 0.5 ×
                // 40 × 0.016 = 0.32.
                _mouseInfo._mouseXMoveLength = modulus * Input.GetTouch(0).deltaPosition.x * Time.deltaTime;
            }
        }
    }
}
/// <summary>鼠标信息</summary>
public class SMouseInfo
{
    /// <summary>鼠标按下</summary>
    public bool _isMouseDown;

    /// <summary>鼠标移动, 上或者下的值</summary>
    public float _mouseXMoveLength;


    public SMouseInfo()
    {
        // A new instance starts with no press and no movement.
        Clear();
    }

    public void Clear()
    {
        _isMouseDown = false;
        _mouseXMoveLength = 0;
    }
}
