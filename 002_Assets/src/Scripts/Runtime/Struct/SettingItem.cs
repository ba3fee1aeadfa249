/*
 * Serializable key-value pair of strings for one setting.
 */
using System;

[Serializable]
public struct SettingItem
{
    public string Key;
    public string Value;
}
