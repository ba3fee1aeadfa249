/*
 * A data asset base whose 添加 method moves each queued NeedAdd entry into DataList, keyed by the
 * current count plus one, then empties the queue; two existing entries give the next key 3.
 */
using System.Collections.Generic;
using GARMERO;
using GARMERO.GameProgress;
using UnityEngine;


public abstract class LogicDataContainer<T> : ScriptDataBase
{
    public readonly Dictionary<int, T> DataList;
    public readonly List<T> NeedAdd;

    public void 添加()
    {
        foreach (var data in NeedAdd)
        {
            DataList.Add(DataList.Count + 1, data);
        }

        NeedAdd.Clear();
    }
}
