/*
 * Keeps key-value variables per GameObject. GetUserData creates an object's dictionary on first
 * use. GetBbData creates a default-valued Variable<T> for a missing key and returns the stored
 * object. A later SetBbData on that key then reaches earlier readers, as long as the stored type
 * matches T.
 */
using System.Collections.Generic;
using GARMERO.Data;
using UnityEngine;

/// <summary>
/// 黑板:按物体保存的键值数据,取到的是同一个变量,之后的修改都能读到
/// </summary>
public class Blackboard : IBlackboard
{
    private readonly Dictionary<GameObject, Dictionary<string, object>> _bbDatas = new Dictionary<GameObject, Dictionary<string, object>>();

    private Dictionary<string, object> GetUserData(GameObject user)
    {
        if (!_bbDatas.TryGetValue(user, out var userData))
        {
            userData = new Dictionary<string, object>();
            _bbDatas[user] = userData;
        }
        return userData;
    }

    public IVariable<T> GetBbData<T>(GameObject user, string key)
    {
        var userData = GetUserData(user);
        if (!userData.TryGetValue(key, out var data))
        {
            data = new Variable<T>(default);
            userData[key] = data;
        }
        // If the key already holds a variable of another type, this cast throws
        // InvalidCastException.
        return (IVariable<T>)data;
    }

    public void SetBbData<T>(GameObject user, string key, T variable)
    {
        var userData = GetUserData(user);
        if (userData.TryGetValue(key, out var data) && data is IVariable<T> bbVariable)
        {
            bbVariable.Value = variable;
            return;
        }
        // A missing key, or one holding another type, gets a new Variable; references handed out
        // before keep the old one.
        userData[key] = new Variable<T>(variable);
    }

    public void RemoveBbData(GameObject user, string key)
    {
        if (_bbDatas.TryGetValue(user, out var userData))
        {
            userData.Remove(key);
        }
    }

    public void RemoveBbData(GameObject user)
    {
        _bbDatas.Remove(user);
    }

    public void ClearBb()
    {
        _bbDatas.Clear();
    }
}
