/*
 * A switch asset for debug mode. LoadSetting stores this asset as the static instance, and its
 * isOpenDebug flag then controls the static log helpers. Every check reads false until then.
 */
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu(fileName = "Debug_M", menuName = "GARMEROFrame/Debug_M", order = 1)]
public class Debug_M : ScriptDataBase
{
    private static Debug_M _instance;
    public bool isOpenDebug;

    public static Debug_M Instance
    {
        get
        {
            return _instance;
        }
    }

    public void LoadSetting()
    {
        _instance = this;
    }

    public static bool IsDebug
    {
        get
        {
            // With no instance loaded, debug stays off, so logging is silent and GameLevelData
            // uses its real unlock list.
            if (_instance == null)
            {
                return false;
            }
            return _instance.isOpenDebug;
        }
    }

    public static void Log(string log)
    {
        if (IsDebug)
        {
            Debug.Log(log);
        }
    }
    public static void LogWorning(string log)
    {
        if (IsDebug)
        {
            Debug.LogWarning(log);
        }
    }

    public static void LogErr(string log)
    {
        if (IsDebug)
        {
            Debug.LogError(log);
        }
    }
}
