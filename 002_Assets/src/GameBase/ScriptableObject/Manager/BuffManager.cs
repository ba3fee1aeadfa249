/*
 * Tracks active buffs on game objects through two indexes kept side by side: one by holder, then
 * buff name, then a list of instances, and one by buff id. AddBuff looks at the add type of the
 * first buff already under that name to decide whether to stack a new instance, replace the old
 * one, or return the old id. A new buff enters both indexes only one frame after its id is
 * returned. Every removal path takes buffs out of the id index and releases them to ReferencePool,
 * and scene exit clears all buffs before the Buff cancellation group is cancelled.
 */
using System;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using GARMERO;
using GARMERO.GameProgress;
using GARMERO.Pool;
using UnityEngine;

[CreateAssetMenu(fileName = "BuffManager", menuName = "GARMEROFrame/Manager/BuffManager", order = 1)]
public class BuffManager : ManagerBase<BuffManager>, IBuffManager
{
    /// <summary>
    /// Buff definitions keyed by name, read only by the string overload of AddBuff, where an
    /// unknown name gives -1.
    /// </summary>
    public Dictionary<string, BuffData> _registeredBuffs;

    /// <summary>
    /// Holder object, then buff name, then every live instance of that buff on the holder. Empty
    /// lists and empty holder dictionaries can remain here after removals.
    /// </summary>
    private Dictionary<GameObject, Dictionary<string, List<Buff>>> _buffsByInstance = new();
    private Dictionary<int, Buff> _buffsById = new();

    /// <summary>
    /// Returns the live id index itself, not a copy, so any change a caller makes acts on the
    /// manager's state.
    /// </summary>
    public Dictionary<int, Buff> GetBuffData()
    {
        return _buffsById;
    }
    protected override void OnEnable()
    {
        base.OnEnable();
    }

    public int AddBuff(BuffData buffData, HolderData holderData)
    {
        // A null definition gives -1, the same value the name overload returns for an unknown
        // buff.
        if (buffData == null)
        {
            return -1;
        }

        Debug_M.Log($"buff:{holderData.Holder.gameObject.name}:AddBuff,buffname:{buffData.name}");

        if (!_buffsByInstance.TryGetValue(holderData.Holder, out var buffs))
        {
            buffs = new Dictionary<string, List<Buff>>();
            _buffsByInstance[holderData.Holder] = buffs;
        }

        // The first existing instance's add type decides what happens. Overflying stacks a further
        // instance, and Refresh removes only that one instance before adding a fresh one. Any
        // other type adds nothing and returns the existing id.
        if (buffs.TryGetValue(buffData.name, out var existingBuffs) && existingBuffs.Count > 0)
        {
            var existingBuff = existingBuffs[0];
            // 检查是否已存在该buff
            switch (existingBuff.BuffAddType)
            {
                case BuffAddType.Overflying:
                    return AddNewBuff(buffData, holderData, buffs);
                case BuffAddType.Refresh:
                    RemoveBuffById(existingBuff.Id);
                    return AddNewBuff(buffData, holderData, buffs);
            }

            return existingBuff.Id;
        }

        return AddNewBuff(buffData, holderData, buffs);
    }

    public int AddBuff(string buffName, HolderData holderData)
    {
        if (!_registeredBuffs.TryGetValue(buffName, out BuffData buffData))
        {
            Debug_M.Log("没有这个buff:" + buffName);
            return -1;
        }

        return AddBuff(buffData, holderData);
    }

    private int AddNewBuff(BuffData buffData, HolderData holderData,
        Dictionary<string, List<Buff>> buffs)
    {
        Debug_M.Log("buff:创建");
        var newBuff = Buff.GetActiveBuff(buffData, holderData);
        // Registration waits one frame. During that frame HasBuff is false, RemoveBuffById ignores
        // the returned id, and a second AddBuff for the same name finds no existing instance.
        AddSkillNextFrame(newBuff, buffs).Forget();
        return newBuff.Id;
    }
    async UniTaskVoid AddSkillNextFrame(Buff newBuff,Dictionary<string, List<Buff>> buffs)
    {
        await UniTask.Yield();
        Debug_M.Log($"buffs:{buffs==null}");
        // The name list may be missing because RemoveBuff deletes the key, while RemoveBuffById
        // only empties the list.
        if(!buffs.ContainsKey(newBuff.BuffName)) buffs[newBuff.BuffName] = new List<Buff>();
        buffs[newBuff.BuffName].Add(newBuff);
        _buffsById.Add(newBuff.Id, newBuff);
    }
    public bool HasBuff(GameObject buffholder,string buffName)
    {
        if (_buffsByInstance.TryGetValue(buffholder, out var buffs))
        {
            if (buffs.TryGetValue(buffName, out var instanceBuffs))
            {
                // An empty list can remain after RemoveBuffById, so presence is judged by count
                // and not by the key alone.
                if (instanceBuffs.Count > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }
    public void RemoveBuff(GameObject buffholder, string buffName)
    {
        if (_buffsByInstance.TryGetValue(buffholder, out var buffs))
        {
            if (buffs.TryGetValue(buffName, out var instanceBuffs))
            {
                foreach (var buff in instanceBuffs)
                {
                    _buffsById.Remove(buff.Id);
                    ReferencePool.Release(buff);
                }

                instanceBuffs.Clear();
                // The holder's dictionary stays in place even when this was its last buff name.
                buffs.Remove(buffName);
            }
        }
    }
    public void RemoveBuffById(int buffId)
    {
        if (_buffsById.TryGetValue(buffId, out var buff))
        {
            GameObject buffholder = buff.BuffHolder;
            if (_buffsByInstance.TryGetValue(buffholder, out var buffs))
            {
                if (buffs.ContainsKey(buff.BuffName))
                {
                    // Only the list entry goes; the name key stays even when the list becomes
                    // empty.
                    buffs[buff.BuffName].Remove(buff);
                }
            }
            Debug.Log("StopBuff_3");

            _buffsById.Remove(buffId);
            ReferencePool.Release(buff);
        }
    }
    public void RemoveAllBuffByInstance(GameObject buffHolder)
    {
        if (_buffsByInstance.TryGetValue(buffHolder, out var buffs))
        {
            foreach (var instanceBuffs in buffs.Values)
            {
                foreach (var buff in instanceBuffs)
                {
                    _buffsById.Remove(buff.Id);
                    ReferencePool.Release(buff);
                }
            }

            // The holder key itself stays in _buffsByInstance, now mapped to an empty dictionary.
            buffs.Clear();
        }
    }
    public void ClearAllBuff()
    {
        // Release runs through the id index, which holds the same buffs as the per-holder lists
        // once they are registered.
        foreach (var buff in _buffsById)
        {
            ReferencePool.Release(buff.Value);
        }
        _buffsById.Clear();
        _buffsByInstance.Clear();
    }
    public override void Tick()
    {

    }
    public override void Initialize()
    {
        base.Initialize();
        // Replaces both indexes with empty ones without releasing their buffs to the pool.
        _buffsByInstance = new Dictionary<GameObject, Dictionary<string, List<Buff>>>();
        _buffsById = new Dictionary<int, Buff>();
        GlobalCancel.ResetTocken(GlobalCancel.TockenType.Buff);
    }

    public override void OnEnterScene()
    {
        base.OnEnterScene();
        // Resets the Buff group in the same order OnQuitScene cancels it: Cancel state first, then
        // the token.
        GlobalCancel.ResetCancle(GlobalCancel.TockenType.Buff);
        GlobalCancel.ResetTocken(GlobalCancel.TockenType.Buff);
    }

    public override void OnQuitScene()
    {
        base.OnQuitScene();
        // Buffs go back to the pool before the Buff cancellation calls run.
        ClearAllBuff();
        GlobalCancel.Cancel(GlobalCancel.TockenType.Buff);
        GlobalCancel.CancelTocken(GlobalCancel.TockenType.Buff);
    }

    public override void OnQuitGame()
    {

    }
 
}
