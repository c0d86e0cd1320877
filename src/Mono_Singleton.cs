/*
 * Lazily resolves one component of type T. The first access reuses a scene instance found by
 * FindObjectOfType, or else creates a GameObject named after T and adds T to it. OnDestroy clears
 * the cached instance, so the next access finds or creates one again.
 */
using UnityEngine;

/// <summary>
/// 单件实现
/// </summary>
/// <typeparam name="T"></typeparam>
public class Mono_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T _inst;
    public static T _instance
    {
        get
        {
            if (null == _inst)
            {
                _inst = FindObjectOfType<T>();
            }
            if (null == _inst)
            {
                GameObject gameObj = new GameObject();
                gameObj.name = typeof(T).ToString();
                _inst = gameObj.AddComponent<T>();
            }

            return _inst;
        }
        private set { _inst = value; }
    }

    protected virtual void OnDestroy()
    {
        _instance = null;
    }
}
