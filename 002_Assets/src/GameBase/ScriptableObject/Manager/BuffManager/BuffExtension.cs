/*
 * Extension methods on GameObject that forward each buff query, add and remove to
 * GameEntry.BuffManager, building a pooled HolderData for every add.
 */
using System;
using GARMERO.GameProgress;
using UnityEngine;

public static class BuffExtension
{
    /// <summary>
    /// The enum member's name is the lookup key, so it must match the buff's registered name
    /// exactly.
    /// </summary>
    public static bool HasBuff(this GameObject buffHolder, BuffType buffName)
    {
        return GameEntry.BuffManager.HasBuff(buffHolder,buffName.ToString());
    }
    public static int AddBuff(this GameObject buffolder, BuffData buffData,Action<PlayState> onplaying=default,GameObject target=default)
    {
        return GameEntry.BuffManager.AddBuff(buffData, HolderData.Create(buffolder, onPlaying: onplaying,target:target));
    }

    public static void AddBuffs(this GameObject buffolder, BuffData[] buffData, Action<PlayState> onplaying =default,GameObject target=null)
    {
        // A null array adds nothing. Each definition gets its own HolderData, and the returned ids
        // are discarded.
        if (buffData != null)
            foreach (BuffData data in buffData)
            {
                 GameEntry.BuffManager.AddBuff(data, HolderData.Create(buffolder, onPlaying: onplaying,target:target));
            }
    }

    public static void RemoveAllBuff(this GameObject user)
    {
        GameEntry.BuffManager.RemoveAllBuffByInstance(user);
    }
    public static void RemoveBuff(this GameObject user, string buffName)
    {
        GameEntry.BuffManager.RemoveBuff(user, buffName);
    }

    public static void RemoveBuff(this GameObject user, BuffData buffData)
    {
        // Uses the asset name, the same key AddBuff(BuffData, ...) files the buff under.
        GameEntry.BuffManager.RemoveBuff(user, buffData.name);
    }
    public static void RemoveBuff(this GameObject user, BuffType buffName)
    {
        GameEntry.BuffManager.RemoveBuff(user, buffName.ToString());
    }
}
