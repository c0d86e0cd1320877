/*
 * Spawns fish and the treasure box into the water for a fishing round and recycles them through a
 * pool. Each refresh entry gives a count, a depth band and weighted fish prefabs.
 * CalculateFishProp picks a prefab, TakeFish reuses a pooled copy or creates a new one, and
 * RebirthFish places it. Spawned fish go into the live list that DoUpdate ticks, and SaveFish
 * returns them to the pool keyed by hash code. Init must run before the first new instance is
 * created, because new fish are parented to the pool object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
//鱼类刷新数据
public class SFishRefreshData
{
    [GL_Name("深度范围")]
    public string _name;             //名字
    [GL_Name("深度起点")]
    public int _start = 0;                      //起点
    [GL_Name("深度终点")]
    public int _end = 0;                        //终点
    [GL_Name("刷新数量")]
    public int _number = 1;                     //数量
    [Header("鱼 信息")]
    public List<SFishData> _fishList = new List<SFishData>();               //数据
}

[Serializable]
public class SFishData
{
    [GL_Name("鱼 预制")]
    public GL_Fish _fish;                   //鱼预制
    [GL_Name("刷新概率")]
    public float _prob = 0;                     //刷新概率
}

/// <summary>
/// Holds the pool keyed by the prefab's hash code, along with the list of fish currently in play.
/// </summary>
public class GL_FishSystem : MonoBehaviour
{
    [GL_Name("宝箱")] 
    public GL_Fish _boxPrefab;
    #region ==============================数值部分=================================

    //数据部分  
    [Header("------------------鱼类刷新数据------------------")]
    public List<SFishRefreshData> _fishRefreshList = new List<SFishRefreshData>();      //水面刷新数据

    //鱼类池
    private Dictionary<Int32, List<GL_Fish>> _fishPool = new Dictionary<Int32, List<GL_Fish>>();        //鱼的生命池
    //存活鱼类
    private List<GL_Fish> _liveFishList = new List<GL_Fish>();                                    //存活鱼类

    #endregion
    //池物体
    private GameObject _poolObject;


    //派发初始化
    public void Init()
    {
        _poolObject = new GameObject();
        _poolObject.name = "FishPool";
    }

    //派发鱼类刷新
    public void AllRefresh(int length)
    {
        foreach(SFishRefreshData item in _fishRefreshList)
        {
            if(IsRefreshRange(item, length))
            {
                RefreshWaveFish(item);
            }
        }

        //刷新宝箱
        if(Mono_Singleton<GL_CoreData>._instance._data._boxTime <= 0)
        {
            float roll = UnityEngine.Random.Range(0.0f, 1.0f);
            if (roll <= GL_ConstData.BoxRefreshProb)
            {
                float y = -UnityEngine.Random.Range(0.75f, 0.95f);
                y *= Mono_Singleton<GL_CoreData>._instance._fishingRodLengthReal;
                if (y % 2 == -1)
                    y -= 1;
                GL_Fish fish = TakeFish(_boxPrefab);

                Vector3 pos = Vector3.zero;
                pos.x = UnityEngine.Random.Range(-Mono_Singleton<GL_CoreData>._instance._ScreenWidth + 1, Mono_Singleton<GL_CoreData>._instance._ScreenWidth - 1);
                pos.y = y;
                fish.RebirthFish(pos, 1);

            }


        }
        
    }

    public void AllClear()
    {
        // Walks backwards because SaveFish removes each fish from _liveFishList.
        for(int i = _liveFishList.Count - 1; i >= 0; i--)
        {
            SaveFish(_liveFishList[i]);
        }
    }

    public void SingleRefresh()
    {

    }

    /*清除当前鱼后刷新金鱼*/
    public void RefreshGoldenFish(int length)
    {
        // Returns every live fish to the pool first, then spawns the same waves again with the
        // golden variants.
        AllClear();
        foreach (SFishRefreshData item in _fishRefreshList)
        {
            if (IsRefreshRange(item, length))
            {
                for (int i = 0; i < item._number; i++)
                {
                    GL_Fish fish = CalculateFishProp(item._fishList);
                    // Normal fish are swapped for their golden prefab when one is set.
                    if (fish._fishType == EFishType.Normal && fish._goldenFishPrefab != null)
                        fish = fish._goldenFishPrefab;

                    int y = -UnityEngine.Random.Range(item._start, item._end);
                    if (y % 2 == -1)
                        y -= 1;
                    GL_Fish temp = TakeFish(fish);

                    Vector3 pos = Vector3.zero;
                    pos.x = UnityEngine.Random.Range(-Mono_Singleton<GL_CoreData>._instance._ScreenWidth, Mono_Singleton<GL_CoreData>._instance._ScreenWidth);
                    pos.y = y;
                    temp.RebirthFish(pos, UnityEngine.Random.Range(0, 2));
                }
            }
        }
    }

    #region ==============================部分说明=================================
    //1.由外部出发刷新鱼类 判断是否在刷新范围层
    //2.一波刷新 根据容量进行刷新
    //3.计算该刷新鱼类属性
    //4.从生命池中取出鱼并刷新
    #endregion
    private bool IsRefreshRange(SFishRefreshData data, int length)
    {
        // Returns true for every entry, so each wave spawns whatever the length.
        return true;
    }

    private void RefreshWaveFish(SFishRefreshData data)
    {
        for(int i = 0; i < data._number; i++)
        {
            GL_Fish fish = CalculateFishProp(data._fishList);                               //计算鱼类
            // Integer Random.Range excludes _end, and odd depths go one deeper: start 10 and end 20
            // yield even depths -10 to -20.
            int y = -UnityEngine.Random.Range(data._start, data._end);               //计算y值
            if (y % 2 == -1)
                y -= 1;
            GL_Fish temp = TakeFish(fish);                                                  //取鱼

            Vector3 pos = Vector3.zero;
            pos.x = UnityEngine.Random.Range(-Mono_Singleton<GL_CoreData>._instance._ScreenWidth, Mono_Singleton<GL_CoreData>._instance._ScreenWidth);
            pos.y = y;
            temp.RebirthFish(pos, UnityEngine.Random.Range(0,2));
        }
    }

    //根据概率计算鱼类属性
    private GL_Fish CalculateFishProp(List<SFishData> fishs)
    {
        // Draws from the summed weights. Example: weights 0.2 and 0.8 with a roll of 0.5 skip the
        // first (0.5 is not below 0.2), leave 0.3, and pick the second. If every weight is zero,
        // the pick is uniform. Null is returned only when the roll is not below any remaining
        // weight.
        float prob = 0;
        foreach(SFishData item in fishs)
        {
            prob += item._prob;
        }
        if(prob == 0)
        {
            prob = UnityEngine.Random.Range(0, fishs.Count);
            return fishs[(int)prob]._fish;
        }
        //计算概率
        prob = UnityEngine.Random.Range(0, prob);

        foreach(SFishData item in fishs)
        {
            if(prob < item._prob)
            {
                return item._fish;
            }
            prob -= item._prob;
        }

        return null;
    }

    public void DoUpdate()
    {
        foreach (GL_Fish item in _liveFishList)
        {
            item.DoUpdate();
        }
    }

    //存储鱼类
    private void SaveFish(GL_Fish fish)
    {
        //获取key
        Int32 key = fish._fishHashCode;
        // Creates the bucket when the key is missing or holds null, then parks the fish.
        if (_fishPool.ContainsKey(key))
        {
            //检查当前是否同key
            if (_fishPool[key] == null)
            {
                _fishPool[key] = new List<GL_Fish>();
            }
            _fishPool[key].Add(fish);
        }
        else
        {
            List<GL_Fish> value = new List<GL_Fish>();
            value.Add(fish);
            _fishPool.Add(key, value);
        }

        //先通知 再移除
        fish.OnHide();
        _liveFishList.Remove(fish);
    }

    //取值鱼类
    private GL_Fish TakeFish(GL_Fish fish)
    {
        GL_Fish data = null;

        //获取key
        Int32 key = fish.GetHashCode();

        
        // Reuses the oldest pooled copy of this prefab when one exists.
        if (_fishPool.ContainsKey(key) && _fishPool[key] != null && _fishPool[key].Count > 0)
        {
            //存在 则直接从池内捞一个
            data = _fishPool[key][0];
            _fishPool[key].RemoveAt(0);
        }
        
       
        //当物品为null则实例化一个新的
        if (data == null)
        {
            
            // A new copy is given the prefab's key, so SaveFish later files it under the same
            // bucket TakeFish reads.
            data = Instantiate(fish.gameObject).GetComponent<GL_Fish>();
            data.Init(key);
            data.transform.parent = _poolObject.transform;
        }

        _liveFishList.Add(data);
        return data;
    }
}
