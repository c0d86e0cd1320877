/*
 * Stretches two background objects horizontally so each spans the width the main orthographic
 * camera can see, once at Start and again whenever RefreshResolution is called.
 */
using UnityEngine;

/// <summary>
/// untiy海报替代脚本
/// </summary>
public class GL_BackgroundAdaptation : MonoBehaviour
{
    /// <summary>
    /// 海洋
    /// </summary>
    [GL_Name("背景1")]
    public GameObject _obj1;
    [GL_Name("X尺寸1")]
    public float _size1;
    /// <summary>
    /// 水平线 渔夫
    /// </summary>
    [GL_Name("背景2")]
    public GameObject _obj2;
    [GL_Name("X尺寸2")]
    public float _size2;


    public void Start()
    {
        RefreshResolution();
    }

    /// <summary>
    /// 根据当前的屏幕分辨率调整画面
    /// </summary>
    public void RefreshResolution() 
    {
        float res = (float)(Screen.width) / (float)(Screen.height);
        // Visible world width is the aspect ratio times twice the orthographic size; for example
        // 16:9 with size 5 gives about 17.78 units.
        float screenSize = res * Camera.main.orthographicSize * 2;
        // With that width and _size1 of 1778 the X scale is 17.78 × 100 / 1778 = 1; Y and Z keep
        // their current scale.
        _obj1.transform.localScale = new Vector3(screenSize * 100 / _size1, _obj1.transform.localScale.y, _obj1.transform.localScale.z);
        _obj2.transform.localScale = new Vector3(screenSize * 100 / _size2, _obj2.transform.localScale.y, _obj2.transform.localScale.z);
    }
}
