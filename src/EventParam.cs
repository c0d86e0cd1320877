/// <summary>
/// 事件的参数
/// </summary>
public class EventParam
{
}

/// <summary>
/// Generic subclasses carry one, two or three typed values while sharing the non-generic base, so
/// any of them can be held or passed as a plain EventParam.
/// </summary>
public class EventParam<T> : EventParam
{
    /// <summary>
    /// Only the constructor sets the value; the private setter makes it read-only to other classes
    /// after construction.
    /// </summary>
    public EventParam(T param)
    {
        _param = param;
    }

    /// <summary>
    /// 参数1
    /// </summary>
    public T _param
    {
        get;
        private set;
    }
}

public class EventParam<T,T2> : EventParam
{
    /// <summary>
    /// Both values are fixed at construction; only code inside the class can change them
    /// afterwards.
    /// </summary>
    public EventParam(T param,T2 param2)
    {
        _param = param;
        _param2 = param2;
    }

    /// <summary>
    /// 参数1
    /// </summary>
    public T _param
    {
        get;
        private set;
    }

    /// <summary>
    /// 参数2
    /// </summary>
    public T2 _param2
    {
        get;
        private set;
    }
}

public class EventParam<T, T2,T3> : EventParam
{
    /// <summary>
    /// Same pattern with three values, numbered _param, _param2 and _param3 in argument order.
    /// </summary>
    public EventParam(T param, T2 param2,T3 param3)
    {
        _param = param;
        _param2 = param2;
        _param3 = param3;
    }

    /// <summary>
    /// 参数1
    /// </summary>
    public T _param
    {
        get;
        private set;
    }

    /// <summary>
    /// 参数2
    /// </summary>
    public T2 _param2
    {
        get;
        private set;
    }

    /// <summary>
    /// 参数3
    /// </summary>
    public T3 _param3
    {
        get;
        private set;
    }
}
