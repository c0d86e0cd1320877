/*
 * Draws a full-screen flipbook from animations through OnGUI while a coroutine started in Start
 * loads sceneName additively. When loading finishes, _canvas is hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


public class GL_SceneLoading : MonoBehaviour
{
    /// <summary>
    /// 计时
    /// </summary>
    private float time = 0;

    /// <summary>
    /// 帧率
    /// </summary>
    private float fps = 10;

    public Texture2D[] animations;

    private int nowFrame = 0;
    
    private AsyncOperation async;

    public GameObject _canvas;

    private int progress;

    public string sceneName;

    void Start()
    {
        time = 0;

        StartCoroutine(LoadScene(sceneName));
    }

    public IEnumerator LoadScene(string name)
    {
        async = SceneManager.LoadSceneAsync(name, LoadSceneMode.Additive);
        yield return async;

        //隐藏过场动画预制体
        if(_canvas != null)
        {
            _canvas.SetActive(false);
        }
    }

    void OnGUI()
    {
        DrawAnimation(animations);
    }

    void Update()
    {
        // StartCoroutine assigns async before its first yield, and Start precedes Update, so async
        // is set by here; progress runs from 0 to 100.
        progress = (int)(async.progress * 100);
    }

    /// <summary>
    /// 显示动画
    /// </summary>
    void DrawAnimation(Texture2D[] tex)
    {
        time += Time.deltaTime;
        // At fps 10 with 4 textures, 0.75 s gives (int)7.5 % 4 = 3. An empty array makes the
        // modulo throw.
        nowFrame = (int)(time * fps) % tex.Length;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), tex[nowFrame]);
    }
}
