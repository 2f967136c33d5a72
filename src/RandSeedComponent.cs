    /*
     * Supplies random numbers two ways: a seeded linear congruential generator kept in m_Seed, and
     * UnityEngine.Random. The seeded path feeds _RandUesSeed and, through it, the shuffles and the
     * weighted pick, so setting Seed to a saved value repeats the same sequence. The uesSeed flags
     * switch shuffles to Unity's random. Random picks shuffle an index list and take its head.
     * GetAward_item rolls drop tables from the config, and award type 3 leads into another table.
     */
    using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

namespace RenroRex
{
    public class RandSeedComponent
    {
        #region
        private ulong m_Seed;
        public ulong Seed { get => m_Seed; set => m_Seed = value; }


        public void _IniSeed()
        {
            // The seed is the current time in file-time ticks, parsed from its decimal string.
            m_Seed = ulong.Parse(DateTime.Now.ToFileTime().ToString()); //通过应用唯一的时间初始化种子
            UesSeed();  //消耗一次随机 避免种子时间一致出现相同随机结果
        }
        private ulong UesSeed()
        {
        ulong a = 6630233034644010157;
        ulong b = 536843;
        ulong m = 986783913702534239;
        // The modulus keeps the seed below m, so dividing by m in _RandUesSeed gives a fraction
        // between 0 and 1.
        m_Seed = (a * m_Seed + b) % m;
            return this.m_Seed;
         }

    public float _RandUesSeed()
    {
        return (float)UesSeed() / 986783913702534239;
    }
    public int _RandUesSeed(int min,int max)
    {
        float rand = _RandUesSeed();
        // Truncation makes max exclusive: min 0, max 5 and a draw of 0.73 give 0 + (int)3.65 = 3.
        return  min + (int)(rand * (max - min));
    }
    #endregion

    #region 内部使用
    public float Rand()
    {
        return UnityEngine.Random.value;
    }
    public T[] Array_RandSelet<T>(T[] array, bool uesSeed = true,int num =1)  //随机选择的结果
    {
        // Asking for more items than exist returns all of them in random order; an empty source or
        // num 0 returns null, not an empty array.
        int count = Math.Min(num, array.Length);
        if (count == 0)
        {
            return null;
        }
        T[] value = new T[count];
        // The shuffled indices are distinct, so no position is picked twice.
        List<int> iniList = RandomIniList(array.Length,0, uesSeed);
        for (int i = 0; i < count; i++)
        {
            
            value[i] = array[iniList[i]];
        }
        return value;
    }
    public List<T> Array_RandSelet<T>(List<T> list, bool uesSeed = true, int num = 1)  //随机选择的结果
    {
        int count = Math.Min(num, list.Count);
        if (count == 0)
        {
            return null;
        }
        List<T> value = new List<T>();
        List<int> iniList = RandomIniList(list.Count, 0, uesSeed);
        for (int i = 0; i < count; i++)
        {

            value.Add(list[iniList[i]]);
        }
        return value;
    }


    public T _Array_RandSelet<T>(List<int> weight, List<T> list)  //权重
    {
        float R = this._RandUesSeed();
        int total = 0;
        for (int i = 0; i < weight.Count; i++)
        {
            total += weight[i];
        }
        // Weights [2,3,5] total 10; a draw of 0.45 gives R1 4, which passes index 0 (2 < 4,
        // leaving 2) and stops at index 1 (3 >= 2). If the loop finds nothing, list[0] is
        // returned.
        int R1 = (int)((float)total * R);
        for (int i = 0; i < weight.Count; i++)
        {
            if (weight[i] >= R1)
            {
                return list[i];
            }
            R1 -= weight[i];
        }
        return list[0];
    }
    public List<T> RandomList<T>(List<T> list, bool uesSeed = true)
    {
        // Works on a copy, so the caller's list is untouched.
        List<T> seqList = new List<T>(list);
        List<T> randomList = new List<T>();
        while (seqList.Count > 0)
        {
            int randomIndex = 0;
            if (seqList.Count>1)
            {
                if (uesSeed)
                {
                    randomIndex = _RandUesSeed(0, seqList.Count);
                }
                else
                {
                    randomIndex = UnityEngine.Random.Range(0, seqList.Count);
                }
            }
            T item = seqList[randomIndex];
            // Remove drops the first equal item; with duplicates that is an equal value, so the
            // output holds each item as often as the input.
            seqList.Remove(item);
            randomList.Add(item);
        }
        return randomList;
    }
    public List<int> RandomIniList(int length, int start = 0, bool uesSeed = true)  //初始化随机列表
    {
        List<int> indices = new List<int>();
        for (int i = start; i < length + start; i++)
        {
            indices.Add(i);
        }
        if (uesSeed)
        {
            indices = RandomList(indices);
        }
        else
        {
            indices = RandomList(indices, false);
        }
        return indices;
    }
    public int RandomDic<T>(Dictionary<int, T> dic)
    {
        List<int> keys = new List<int>();
        foreach (KeyValuePair<int, T> map in dic)
        {
            keys.Add(map.Key);
        }
        // The dictionary needs at least one key, since an empty one yields null here before the
        // [0] index.
        return Array_RandSelet(keys, false)[0];
    }
    /// <summary>
    /// 查询数值在那个长度内
    /// </summary>
    /// <param name="val">值</param>
    /// <param name="Array">完整长度</param>
    public int Array_Index(int val, List<int> Array)    
    {
        // Returns the first index whose bound is at or above val: bounds [10,30,60] give 1 for 25,
        // and 3, the count, for 70.
        for (int i = 0; i < Array.Count; i++)
        {
            if (val <= Array[i])
            {
                return i;
            }
        }
        return Array.Count;
    }
    #endregion


    public List<Award_item> GetAward_item(int DropId)
    {
        Cfg_Drop drop = Game.C_CfgData.DataCfg_Drop[DropId];
        List<Award_item> list = new List<Award_item>();
        // Type 0 rolls each entry on its own, with Rand as a chance out of 10000, so 2500 drops
        // about one time in four; the list may end empty or hold several items. Other types yield
        // one weighted pick.
        if (drop.Type==0)
        {
            for (int i = 0; i < drop.Rand.Length; i++)
            {
                if (drop.Rand[i] > UnityEngine.Random.Range(0, 10000))
                {
                    if (drop.Award_Type[i] == 3)
                    {
                        // Award type 3 points at another drop table stored under the negated
                        // Award_id.
                        list.Add(WightDrop(-drop.Award_id[i]));
                    }
                    else
                    {
                        list.Add(new Award_item(drop.Award_Type[i], drop.Award_id[i], drop.Num[i]));
                    }
                }
            }
        }
        else
        {
            list.Add(WightDrop(DropId));
        }

        return list;
    }
    //计算权重掉落
    private Award_item WightDrop(int DropId)
    {
        Cfg_Drop drop = Game.C_CfgData.DataCfg_Drop[DropId];
        int total = 0;
        for (int i = 0; i < drop.Rand.Length; i++)
        {
            total += drop.Rand[i];
        }
        // Rand [20,30,50] sums to 100; R 35 skips index 0 (leaving 15) and picks index 1, since 30
        // > 15.
        int R = UnityEngine.Random.Range(0, total );
        for (int i = 0; i < drop.Rand.Length; i++)
        {
            if (drop.Rand[i] > R)
            {
                if (drop.Award_Type[i] == 3)
                {
                    // Nested tables are rolled the same way, recursively.
                    return WightDrop(-drop.Award_id[i]);
                }
                else
                {
                    return new Award_item(drop.Award_Type[i], drop.Award_id[i], drop.Num[i]);
                }
                
            }
            R -= drop.Rand[i];
        }
        // Reached, for example, when every Rand entry is 0.
        return new Award_item(0,0,0);
    }
}
/// <summary>
/// Type, id and count of one award, as read from a drop table entry.
/// </summary>
public struct Award_item
{
    public int M_Type;
    public int M_Id;
    public int M_Num;

    public Award_item(int type, int id, int num)
    {
        M_Type = type;
        this.M_Id = id;
        this.M_Num = num;
    }
}
}
