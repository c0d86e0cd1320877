/*
 * Bridges the game to an Android Java ad library through Unity's AndroidJavaClass and
 * AndroidJavaObject. Awake gets the library's singleton via getInstance and hands it the current
 * Unity activity through setContext. It also keeps that activity for the package-name, share,
 * vibration and settings calls. Each outgoing call is skipped when its Java reference is null, so
 * if setup fails, ads report as available and the other calls do nothing. The on-prefixed methods
 * forward their string argument to the GL_AD_Logic singleton and log it.
 */
using System;
using UnityEngine;


public class GL_SDK : Mono_Singleton<GL_SDK>
{
    private AndroidJavaClass _javaClass;

    private AndroidJavaObject _javaObject;

    private AndroidJavaObject _javaObject_Unity;

    public GL_SDK()
    {
    }

    public void Awake()
    {
        // Any exception is logged, and fields assigned after the failing step stay null, which the
        // later null checks guard against.
        try
        {
            Debug.Log("Init");

            _javaClass = new AndroidJavaClass("com.cocoa.ad.game.GGame");
            if(_javaClass == null)
            {
                Debug.Log("jc == null");
            }
            else
            {
                Debug.Log(_javaClass);
            }

            _javaObject = _javaClass.CallStatic<AndroidJavaObject>("getInstance");
            if (_javaObject == null)
            {
                Debug.Log("jo == null");
            }
            else
            {
                Debug.Log(_javaObject);
            }

            AndroidJavaClass jc1 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

            AndroidJavaObject jo = jc1.GetStatic<AndroidJavaObject>("currentActivity");
            // setContext needs _javaObject from the step above; if getInstance returned null, this
            // call throws into the catch.
            _javaObject.Call("setContext", jo);

            AndroidJavaClass jc2 = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            // Reads the same currentActivity again; this copy serves the activity-level calls
            // below.
            _javaObject_Unity = jc2.GetStatic<AndroidJavaObject>("currentActivity");
        }
        catch (Exception e)
        {
            Debug.LogError("SdkError --" + e);
        }
    }

    public bool IsAvailableAD(string adSite, long adReqTime)
    {
        // Defaults to true, so without the Java object every ad site counts as available.
        bool result = true;
        if(_javaObject != null)
        {
            result = _javaObject.Call<bool>("adAvailable", adSite, adReqTime);
        }
        return result;
    }

    public void DisplayAd(string adSite, long time)
    {
        if(_javaObject != null)
        {
            _javaObject.Call("displayAd", adSite, time);
        }
    }

    /// <summary>
    /// The set value is passed to the Java side unchanged.
    /// </summary>
    public void ChangeSiteVisibility(string adSite, int set)
    {
        if(_javaObject != null)
        {
            _javaObject.Call("changeSiteVisibility", adSite, set);
        }
    }

    /// <summary>
    /// 游戏中获取应用包名
    /// </summary>
    /// <returns></returns>
    public string GetPackageName()
    {
        string result = string.Empty;

        // Without the Java ad object, a fixed test package name is returned instead.
        if(_javaObject != null)
        {
            result = _javaObject_Unity.Call<string>("getPackageName");
        }
        else
        {
            //测试包名
            result = "com.super.fishing.boom.free.game";
        }

        return result;
    }

    // 1次广告请求，加载到广告时调用
    public void onAdAvailable(string param)
    {
        Singleton<GL_AD_Logic>._instance.CB_AdAvailable(param);
        Debug.LogError("~~~一次广告请求，加载到广告时调⽤: " + param);
    }

    // 广告点击时调用
    public void onAdClicked(string param)
    {
        Singleton<GL_AD_Logic>._instance.CB_AdClicked(param);
        Debug.LogError("~~~广告点击时调⽤: " + param);
    }

    // 广告关闭时调用
    public void onAdClosed(string param)
    {
        Singleton<GL_AD_Logic>._instance.CB_AdClosed(param);
        Debug.LogError("~~~广告关闭时调用: " + param);
    }

    // 广告展示时调用
    public void onAdImpressed(string param)
    {
        Singleton<GL_AD_Logic>._instance.CB_AdImpressed(param);
        Debug.LogError("~~~广告展示时调用: " + param);
    }

    public void onAdPlayCompleted(string param)
    {
        // In the Chinese build, the play-completed callback returns here and never reaches
        // GL_AD_Logic.
        if (Mono_Singleton<GL_Game>._instance._gameVersions == EGameVersions.Chinese)
            return;

        Singleton<GL_AD_Logic>._instance.CB_AdPlayCompleted(param);
        Debug.LogError("~~~视频播放完成后调用: " + param);
    }

    public void Share_Twitter()
    {
        // The share award is granted first, whether or not the Java share call runs.
        Mono_Singleton<GL_CoreData>._instance.ShareAward();
        if (_javaObject_Unity != null)
        {
            _javaObject_Unity.Call("shareToTwitter");
        }
    }

    public void Share_Facebook()
    {
        Mono_Singleton<GL_CoreData>._instance.ShareAward();
        if (_javaObject_Unity != null)
        {
            _javaObject_Unity.Call("shareToFacebook");
        }
    }

    public void Share_System()
    {
        Mono_Singleton<GL_CoreData>._instance.ShareAward();
        if (_javaObject_Unity != null)
        {
            _javaObject_Unity.Call("shareTextBySystem");
        }
    }

    // 手机震动
    public void Vibrator()
    {
        if (_javaObject_Unity != null)
        {
            _javaObject_Unity.Call("setVibrator");
        }
    }

    // 手机震动
    public void Vibrator_Long()
    {
        if (_javaObject_Unity != null)
        {
            _javaObject_Unity.Call("setLongVibrator");
        }
    }

    public void OpenSettings()
    {
        if (_javaObject_Unity != null)
        {
            _javaObject_Unity.Call("openSettings");
        }
    }
}

/// <summary>
/// 数据格式
/// </summary>
public class SJson
{
    /// <summary>
    /// Ad site name paired with adReqTime, the same pair of arguments that IsAvailableAD and
    /// DisplayAd take.
    /// </summary>
    public string adSite;

    public long adReqTime;
}
