using UnityEngine;

/// <summary>
/// 音效播放器
/// </summary>
public class GL_AudioPlayback : Mono_Singleton<GL_AudioPlayback>
{
    
    /// <summary>
    /// Play2D and positional sounds are children of this object, so deactivating it also
    /// deactivates them. Sounds attached to an emitter are not affected.
    /// </summary>
    public void AudioOnOff(bool set) 
    {
        this.gameObject.SetActive(set);
    }

    public AudioSource Play2D(GL_Audio clip)
    {
        // Play2D always uses a pitch of 1 and plays at the world origin.
        return Play(clip._clip, Vector3.zero, clip._volume, 1, clip._isLoop);
    }

    /// <summary>
    /// 播放声音，自动销毁，创建一个临时的空对象，播放声音，让对象成为
    /// 声音的父级，最后删除这个对象
    /// </summary>
    /// <param name="clip"></param>
    /// <param name="emitter"></param>
    public AudioSource Play(AudioClip clip, Transform emitter)
    {
        return Play(clip, emitter, 1.0f, 1.0f,false);
    }

    public AudioSource Play(AudioClip clip, Transform emitter, float volume)
    {
        return Play(clip, emitter, volume, 1.0f, false);
    }

    /// <summary>
    /// 播放声音，参数设置：循环，音量类传参，强制选有父类时是Vecter3类
    /// </summary>
    /// <param name="clip"></param>
    /// <param name="emitter"></param>
    /// <param name="isLoop"></param>
    /// <param name="volume"></param>
    public AudioSource Play(AudioClip clip, Transform emitter, float volume, float pitch, bool isLoop = false)
    {
        // A null clip returns null, so callers must accept a null source.
        if (null == clip)
        {
            return null;
        }

        GameObject soundGameObject = new GameObject("Audio: " + clip.name);
        // emitter must not be null, because its position is read here.
        soundGameObject.transform.position = emitter.position;
        soundGameObject.transform.parent = emitter;
        AudioSource audioSource = soundGameObject.AddComponent<AudioSource>();
        audioSource.clip = clip;

        audioSource.volume = volume;
        audioSource.pitch = pitch;
        audioSource.loop = isLoop;//自动循环

        audioSource.Play();
        if (!isLoop)
        {
            // Non-looping sounds remove themselves after the clip's length at that pitch. Looping
            // ones stay until destroyed by the caller or together with their parent.
            Destroy(soundGameObject, clip.length / Mathf.Abs(pitch));
        }
        return audioSource;
    }

    /// <summary>
    /// 播放声音，指定坐标，自动销毁，创建一个临时的空对象，播放声音，让对象成为
    /// 声音的父级，最后删除这个对象
    /// </summary>
    /// <param name="clip"></param>
    /// <param name="emitter"></param>
    public AudioSource Play(AudioClip clip, Vector3 point)
    {
        return Play(clip, point, 1.0f, 1.0f, false);
    }
    
    public AudioSource Play(AudioClip clip, Vector3 point, float volume)
    {
        return Play(clip, point, volume, 1.0f, false);
    }

    /// <summary>
    /// 播放声音，指定坐标，参数设置：循环，音量类传参，强制选无父类时是Vecter3类
    /// </summary>
    /// <param name="clip"></param>
    /// <param name="point"></param>
    /// <param name="isLoop"></param>
    /// <param name="volume"></param>
    public AudioSource Play(AudioClip clip, Vector3 point, float volume, float pitch, bool isLoop = false)
    {
        //有可能是空的
        if (null == clip) 
        {
            return null;
        }

        GameObject soundGameObject = new GameObject("Audio: " + clip.name);
        soundGameObject.transform.position = point;
        // Parented to the player, so muting through AudioOnOff also affects these sounds.
        soundGameObject.transform.parent = transform;
        AudioSource audioSource = soundGameObject.AddComponent<AudioSource>();
        audioSource.clip = clip;

        audioSource.volume = volume;
        audioSource.pitch = pitch;
        audioSource.loop = isLoop;//自动循环 

        audioSource.Play();
        if (!isLoop)
        {
            Destroy(soundGameObject, clip.length / Mathf.Abs(pitch));
        }
        return audioSource;
    }
}
