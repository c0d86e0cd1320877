/*
 * Stores the persisted player progress: money, upgrade levels, bombs, records and the box timer. A
 * _boxTime of -1 means no box is pending. The field defaults differ from Init, which sets the
 * new-game values, including 150 money and 1 bomb.
 */
using UnityEngine;

[System.Serializable]

//入库的数据
public class SerializableData
{
    public int _totalMoney = 0;                             //总钱数
    public int _fishingRodLength = 3;                       //钓杆长度
    public int _fishhookMaxValue = 3;                       //鱼钩最大值
    public int _offlineEarnings = 3;                        //离线收益
    public int _bombNumber = 9;                             //炸弹数量
    public int _bestLap = 0;                                //最好记录
    public int _fishingNumber = 0;                          //钓鱼次数
    public double _recordMinute = 0.0;                     //记录分钟
    public int _badFishBiteHookNum = 0;                     //鱼钩被怪鱼咬走数量
    public double _boxTime = -1; 
    public int _boxPrice = 0; 

    /// <summary>
    /// GL_CoreData.LoadData calls this before reading a save; _bestLap and _badFishBiteHookNum are
    /// left unchanged.
    /// </summary>
    public void Init()
    {
        _totalMoney = 150;
        _fishingRodLength = 3;
        _fishhookMaxValue = 3;
        _offlineEarnings = 3;
        _bombNumber = 1;
        _recordMinute = 0;
        _fishingNumber = 0;
        _boxTime = -1;
        _boxPrice = 0;
    }
}
