/*
 * Creates one T through its parameterless constructor on first access, then returns that same
 * instance on every later access.
 */
using UnityEngine;

/// <summary>
/// 单件实现
/// </summary>
/// <typeparam name="T"></typeparam>
public class Singleton<T> where T : new()
{
    static T _inst;
    public static T _instance
    {
        get
        {
            if (null == _inst)
            {
                _inst = new T();
            }

            return _inst;
        }
        private set { _inst = value; }
    }
}
