/*
 * Stores typed values keyed by GameObject and string, removable by key, by object, or all at once.
 */
using GARMERO.Data;
using UnityEngine;

public interface IBlackboard
{
    IVariable<T> GetBbData<T>(GameObject user,string key);
    void SetBbData<T>(GameObject user, string key, T variable); 
    void RemoveBbData(GameObject user, string key);
    void RemoveBbData(GameObject user);
    void ClearBb();
}
