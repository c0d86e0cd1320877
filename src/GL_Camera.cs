/*
 * Makes the camera follow a target object vertically, and horizontally only outside a dead zone
 * half a screen wide. Init measures the visible half-width and, unless the screen is extended,
 * shares it with GL_CoreData as the bound that fish swim within.
 */
using UnityEngine;


public class GL_Camera : Mono_Singleton<GL_Camera>
{
    /// <summary>跟随目标</summary>
    [GL_Name("跟随目标")]
    public GameObject _targetObject;

    /// <summary>目标</summary>
    Vector3 _target;
    /// <summary>相机宽度</summary>
    float _cameraWidth;

    /// <summary>初始化</summary>
    public void Init()
    {
        _target.z = transform.position.z;
        // This gives the half-width of the view in world units. For example, a 1080x1920 screen
        // with orthographic size 10 gives 5.625.
        _cameraWidth = Screen.width * 1f / Screen.height * Camera.main.orthographicSize;
        if (!Mono_Singleton<GL_CoreData>._instance._isScreenExtend)
        {
            Mono_Singleton<GL_CoreData>._instance._ScreenWidth = _cameraWidth;
        }
    }

    /// <summary>迟更</summary>
    public void LateUpdate()
    {
        _target = new Vector3(_targetObject.transform.position.x, _targetObject.transform.position.y, _target.z);
        // A target inside ±half-width keeps the camera at x 0. Beyond that, the camera moves only
        // by the excess: with a half-width of 5.625, a target at x 8 gives 2.375 and a target at x
        // -8 gives -2.375.
        if (Mathf.Abs(_target.x) > _cameraWidth)
        {
            _target.x = (Mathf.Abs(_target.x) - _cameraWidth) * Mathf.Sign(_target.x);
        }
        else
        {
            _target.x = 0;
        }
        gameObject.transform.position = _target;
    }



}
