/*
 * A translation table stored in an asset and read through static methods: InitTool makes this
 * asset the active instance, QuitGame clears it, and lookups return the mapped word or the key
 * itself.
 */
using System.Collections.Generic;
using UnityEngine;
using GARMERO.Utility;
using Sirenix.OdinInspector;
using Sirenix.Serialization;

[CreateAssetMenu(fileName = "WordChangeData", menuName = "GARMEROFrame/Tool/WordChangeData", order = 1)]
public class WordChangeData : ToolBase
{
    private static WordChangeData instance;

    [SerializeField] private Dictionary<string, string> WordChange;

    /// <summary>
    /// Reads the active instance, so call it only between InitTool and QuitGame.
    /// </summary>
    static public string GetString(string key)
    {
        if (instance.WordChange.TryGetValue(key, out var value))
        {
            return value;
        }
        else
        {
            return key;
        }
    }
    /// <summary>
    /// Looks up the enum member's name, so a member called Start uses the key "Start".
    /// </summary>
    static public string GetString<TEnum>(TEnum key) where TEnum : System.Enum
    {
        return GetString(key.ToString());
    }

    public override void InitTool()
    {
        instance = this;
    }

    public override void QuitGame()
    {
        instance = null;
    }
}
