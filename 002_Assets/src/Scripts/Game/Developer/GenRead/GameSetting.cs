/*
 * Holds the game settings as public Variable fields on one shared instance and reaches them by
 * name. Each static accessor uses reflection to find the public field whose name equals the key,
 * checks that its value is a Variable of the requested type, and then reads, writes or subscribes
 * to it. The instance is created with default values on first access unless a loaded one is
 * assigned before that.
 */
using System;
using System.Reflection;
using GARMERO.Data;
using UnityEngine;

/// <summary>
/// 游戏设置:每个设置项是一个以键命名的Variable字段,通过静态接口读写和监听
/// </summary>
[Serializable]
public class GameSetting : ISaveReadAble
{
    private static GameSetting _instance;

    /// <summary>
    /// 当前使用的设置(由游戏存档读取后设置)
    /// </summary>
    public static GameSetting Instance
    {
        get => _instance ??= new GameSetting();
        // Replacing the instance leaves any handlers added earlier attached to the old instance's
        // Variable objects.
        set => _instance = value;
    }

    [SerializeReference] public FloatVariable BGMVolume = new FloatVariable(1f);
    [SerializeReference] public FloatVariable FxSoundVolume = new FloatVariable(1f);
    [SerializeReference] public IntegerVariable GameFrame = new IntegerVariable(60);
    [SerializeReference] public FloatVariable SwimpSpeed = new FloatVariable(1000f);
    [SerializeReference] public BoolVariable LeftStickFollow = new BoolVariable(false);
    [SerializeReference] public BoolVariable RightStickFollow = new BoolVariable(false);
    [SerializeReference] public BoolVariable IsShowControllInfo = new BoolVariable(true);

    public static T GetSetting<T>(string key)
    {
        return GetVariable<T>(key).Value;
    }

    public static T SetSetting<T>(string key, T value)
    {
        var variable = GetVariable<T>(key);
        variable.Value = value;
        return variable.Value;
    }

    /// <summary>
    /// 监听设置变化,返回当前值
    /// </summary>
    public static T SubSettingChange<T>(string key, Action<T> onChange)
    {
        var variable = GetVariable<T>(key);
        variable.OnValueChanged += onChange;
        // Returning the current value lets the caller initialise itself without waiting for the
        // first change.
        return variable.Value;
    }

    public static void UnSubSettingChange<T>(string key, Action<T> onChange)
    {
        GetVariable<T>(key).OnValueChanged -= onChange;
    }

    private static Variable<T> GetVariable<T>(string key)
    {
        var field = Instance.GetType().GetField(key, BindingFlags.Instance | BindingFlags.Public);
        // Key matching is case-sensitive. A missing field, a null field value, or a Variable of a
        // different type all throw ArgumentException.
        if (field == null || !(field.GetValue(Instance) is Variable<T> variable))
        {
            throw new ArgumentException($"没有{typeof(T).Name}类型的设置:{key}");
        }
        return variable;
    }
}

public static class GameSettingKey
{
    /// <summary>
    /// This equals the field name, so it can be passed directly as a key.
    /// </summary>
    public const string IsShowControllInfo = "IsShowControllInfo";
}
