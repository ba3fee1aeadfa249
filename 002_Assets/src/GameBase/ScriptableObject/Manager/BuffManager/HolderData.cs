/*
 * Pooled bundle of the values a buff starts with: holder, optional target and extra data, start
 * time, and a playing callback.
 */
using System;
using GARMERO.GameProgress;
using GARMERO.Pool;

using UnityEngine;
#region 用于初始化buff的数据
[Serializable]
public class HolderData : IReference
{
    // 构造参数
    public GameObject Holder;
    public GameObject Target;
    public object OtherData;
    public float BeginTime;
    public Action<PlayState> OnPlaying;
    // 缓存
    public bool ResumeCommand;
    
    public static HolderData Create(GameObject holder,
        Action<PlayState> onPlaying = null, GameObject target=null,object otherData=null)
    {
        // Taken from ReferencePool, and all six fields are set here, so values left over from
        // Clear never leak into a new use.
        var data = ReferencePool.Acquire<HolderData>();
        data.BeginTime = Time.time;
        data.Holder = holder;
        data.OnPlaying = onPlaying;
        data.Target = target;
        data.ResumeCommand = true;
        data.OtherData =otherData;
        return data;
    }

    public void Release()
    {
        ReferencePool.Release(this);
    }

    public void Clear()
    {
        // Holder, OtherData and BeginTime keep their values until the next Create overwrites them.
        ResumeCommand = false;
        Target = null;
        OnPlaying = null;
    }
}
#endregion
