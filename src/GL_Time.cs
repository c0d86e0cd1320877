/*
 * Measures elapsed time since the Unix epoch stored in _initialTime. GetTimestamp uses UTC, but
 * RecordMinute and CalculateSeconds use local DateTime.Now, so their results shift by the device's
 * UTC offset.
 */
using System;

/// <summary>
/// 时间戳
/// </summary>
public class GL_Time
{
    private DateTime _initialTime;

    public GL_Time()
    {
        _initialTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
    }

    /// <summary>
    /// 当前时间距离初始时间的分钟数
    /// </summary>
    /// <returns></returns>
    public double RecordMinute()
    {
        DateTime serverTime = DateTime.Now;
        double nTime = (serverTime - _initialTime).TotalMinutes;
        return nTime;
    }

    /// <summary>
    /// 获取时间戳
    /// </summary>
    /// <returns></returns>
    public long GetTimestamp()
    {
        DateTime serverTime = DateTime.UtcNow;
        // The cast to long drops fractional milliseconds.
        long nTime = (long)((serverTime - _initialTime).TotalMilliseconds);
        return nTime;
    }

    /// <summary>
    /// 当前时间距离初始时间的秒数
    /// </summary>
    /// <returns></returns>
    public double CalculateSeconds()
    {
        DateTime serverTime = DateTime.Now;
        double nTime = (serverTime - _initialTime).TotalSeconds;
        return nTime;
    }
}
