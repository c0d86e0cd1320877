using UnityEngine;

/// <summary>音频</summary>
public class GL_Audio : MonoBehaviour {

    /// <summary>片段</summary>
	[GL_Name("音效片段")]
    public AudioClip _clip;

    /// <summary>是否循环</summary>
    [GL_Name("循环")]
    public bool _isLoop;

    /// <summary>音量</summary>
    [Range(0, 1)]
    [GL_Name("音量")]
    public float _volume = 1;
}
