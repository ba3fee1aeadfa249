/*
 * Keeps the list of unlocked level names, seeded with Level_1, and answers unlock checks. Every
 * check reports unlocked whenever Debug_M has debug on.
 */
using System.Collections.Generic;
using System.Linq;
using GARMERO.Data;
using UnityEngine;

public class GameLevelData : ISaveReadAble
{
    public static GameLevelData Instance;
    [SerializeReference]
    private List<string> _unlockSceneName;

    public GameLevelData()
    {
        _unlockSceneName = new List<string>();
        // The list was just created, so this test always passes and Level_1 is always unlocked
        // first.
        if (_unlockSceneName.Count <= 0)
        {
            UnlockLevel("Level_1");
        }
    }

    /// <summary>
    /// 解锁关卡
    /// </summary>
    /// <param name="levelName"></param>
    public void UnlockLevel(string levelName)
    {
        // Checking first keeps names unique, but in debug mode JudgeIsUnlock returns true, so
        // nothing is added then.
        if (!JudgeIsUnlock(levelName))
        {
            _unlockSceneName.Add(levelName);
        }
    }
    /// <summary>
    /// 上锁关卡
    /// </summary>
    /// <param name="levelName"></param>
    public void LockLevel(string levelName)
    {
        _unlockSceneName.Remove(levelName);
    }

    /// <summary>
    /// 判断关卡是否为解锁状态
    /// </summary>
    /// <param name="levelName"></param>
    /// <returns></returns>
    public bool JudgeIsUnlock(string levelName)
    {
        if (Debug_M.IsDebug)
        {
            return true;
        }
        return _unlockSceneName.Contains(levelName);
    }
}
