/*
 * Looks up ray settings by name from a serialized map; the per-frame and quit hooks do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "RayManager", menuName = "GARMEROFrame/Manager/RayManager")]
public class RayManager : ManagerBase<RayManager>
{
    [SerializeField]
    Dictionary<string, RayData> allRayDatas;
    public RayData GetRay(string rayName)
    {
        // An unknown name yields null, so callers must check.
        if (allRayDatas.ContainsKey(rayName))
        {
            return allRayDatas[rayName];
        }
        else
        {
            return null;
        }
    }
    public RayData GetRayByAssetId(int id)
    {
        // Returns null whatever the id.
        return null;
    }

    public override void Tick()
    {
    }


    public override void OnQuitGame()
    {
    }
}
