/*
 * Static helpers for UGUI windows. They set each window's canvas sorting, look up the UI root and
 * its camera through UGUIManager, move a RectTransform onto a world point, provide two per-frame
 * lerp coroutines and format mm:ss. The coroutines only yield; the caller has to run them with
 * StartCoroutine.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI工具函数
/// </summary>
public static class UIUtils
{
    /// <summary>
    /// 设置界面的Canvas层级
    /// </summary>
    public static void SetCanvasOrder(Window_Base_UGUI window, int order)
    {
        Canvas canvas = window.GetComponent<Canvas>();
        // When the window has no Canvas of its own this does nothing, so addCanvas has to come
        // first for the order to apply.
        if (canvas != null)
        {
            canvas.sortingOrder = order;
        }
    }

    /// <summary>
    /// 给界面加上自己的Canvas(overrideSorting)和GraphicRaycaster，已有的不再添加
    /// </summary>
    public static void addCanvas(Window_Base_UGUI window)
    {
        Canvas canvas = window.GetComponent<Canvas>();
        if (canvas == null)
        {
            canvas = window.gameObject.AddComponent<Canvas>();
        }
        // overrideSorting makes this nested canvas use its own sortingOrder instead of its
        // parent's.
        canvas.overrideSorting = true;
        // A nested canvas needs its own GraphicRaycaster for its graphics to get pointer events.
        if (window.GetComponent<GraphicRaycaster>() == null)
        {
            window.gameObject.AddComponent<GraphicRaycaster>();
        }
    }

    /// <summary>
    /// UI根节点
    /// </summary>
    public static GameObject GetUGUIRoot()
    {
        return UGUIManager.Instance.UIRoot;
    }

    /// <summary>
    /// UI根节点Canvas的相机，没有时返回null
    /// </summary>
    public static Camera GetUGUICam()
    {
        Canvas canvas = UGUIManager.canvas;
        if (canvas == null)
            return null;
        return canvas.worldCamera;
    }

    /// <summary>
    /// 把rect放到世界坐标worldPos在主相机上的屏幕点 (z不变)
    /// </summary>
    public static void WorldPosToUIAnchoredPosition(Vector3 worldPos, RectTransform rect)
    {
        Camera uiCam = GetUGUICam();
        // This needs a main camera tagged MainCamera and a UI canvas with a worldCamera, since
        // both results are dereferenced. The point goes from world to screen through the main
        // camera, then from screen back to world through the UI camera.
        Vector3 screen = Camera.main.WorldToScreenPoint(worldPos);
        Vector3 pos = uiCam.ScreenToWorldPoint(screen);
        rect.position = new Vector3(pos.x, pos.y, rect.position.z);
    }

    /// <summary>
    /// 在time秒内把obj的本地坐标从from移到to (游戏时间)
    /// </summary>
    public static IEnumerator MoveObject_Time(GameObject obj, Vector3 from, Vector3 to, float time)
    {
        float dur = 0;
        while (dur < time)
        {
            dur += Time.deltaTime;
            // On the last frame dur/time passes 1, but Vector3.Lerp clamps, so the object ends
            // exactly at to. A time of zero or less skips the loop and leaves the object where it
            // is.
            obj.transform.localPosition = Vector3.Lerp(from, to, dur / time);
            yield return null;
        }
    }

    /// <summary>
    /// 在time秒内把文字透明度从from变到to (游戏时间)
    /// </summary>
    public static IEnumerator TextAlpha_Change(Text text, float from, float to, float time)
    {
        float dur = 0;
        while (dur < time)
        {
            dur += Time.deltaTime;
            float value = Mathf.Lerp(from, to, dur / time);
            // Only alpha changes; the current r, g and b are kept each frame.
            text.color = new Color(text.color.r, text.color.g, text.color.b, value);
            yield return null;
        }
    }

    /// <summary>
    /// 秒数转成 "mm:ss"，例如 75 得到 "01:15"
    /// </summary>
    public static string GetSecondString(int seconds)
    {
        // Minutes are not wrapped into hours: 3725 gives "62:05".
        return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
    }
}
