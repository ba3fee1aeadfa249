/*
 * An abstract save module that walks its NeedSettings list in order. It casts each entry to
 * ISetting, then loads it into the container builder or saves it.
 */
using System.Collections.Generic;
using GARMERO.GameProgress;
using UnityEngine;
using VContainer;
using Sirenix.OdinInspector;

/// <summary>
/// 游戏存储模块
/// </summary>
public abstract class GameData : ScriptDataBase
{
    [SerializeField]
    public List<SettingBase> NeedSettings;
    public virtual void LoadData(IContainerBuilder builder)
    {
        foreach (var setting in NeedSettings)
        {
            ((ISetting)setting).LoadSetting(builder);
        }
    }

    
    public virtual void SaveData()
    {
        foreach (var setting in NeedSettings)
        {
            ((ISetting)setting).SaveSetting();
        }
    }
}
