/*
 * Returns configured data assets by ID, cast to T. On the first call it builds an ID-keyed
 * dictionary from the serialized array and reuses it afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using GARMERO.GameProgress;
using UnityEngine;

public abstract class ProductSo<T>:ScriptDataBase where T:ScriptDataBase
{
    [SerializeField] private ScriptDataBase[] ItemDatas;
    private Dictionary<int, ScriptDataBase> alldatas;
    public T Create(int id)
    {
        // The lookup is built once; a duplicate ID in the array throws while it is being built.
        if (alldatas == null && ItemDatas != null)
        {
            alldatas = new Dictionary<int, ScriptDataBase>();
            foreach (var data in ItemDatas)
            {
                Debug_M.Log(string.Format("data.ID:{0},data:{1}", data.ID,data));
                alldatas.Add(data.ID, data);
            }
            alldatas = ItemDatas.ToDictionary(p => p.ID, p => p);
        }


        // With no array configured, an error is logged and null is returned.
        if (ItemDatas == null)
        {
            Debug_M.LogErr(string.Format("{0}没有配置要生产物品数据", this.GetType()));
            return null;
        }


        if (alldatas.TryGetValue(id, out var itemdata))
        {
            // The result is null when the stored entry is not a T.
            return itemdata as T;
        }

        return default;
    }

}
