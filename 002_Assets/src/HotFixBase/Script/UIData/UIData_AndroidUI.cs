/*
 * UI data asset for a device-specific UI that decides whether it may be shown for the current
 * device and a scene type, spawns it through the base class and returns the shared instance to the
 * pool.
 */
using GARMERO.GameProgress;
using GARMERO.UI;
using GARMERO.Item;
using UnityEngine;

[CreateAssetMenu(fileName = "UIData_AndroidUI", menuName = "GARMEROFrame/UI/UIData_AndroidUI", order = 1)]
public class UIData_AndroidUI:UIData
{
    public SceneType InClude;
    public GARMERO.GameProgress.DeviceType DeviceType;

    public bool IsCanShow(SceneType sceneType)
    {
        
        Debug_M.Log($"NowDevice:{GameEntryBase.Instance.NowDevice},DeviceType:{DeviceType},levelType:{sceneType}");
        // The device must match first; the scene check only matters after that.
        if (GameEntryBase.Instance.NowDevice == DeviceType) 
        {
            // HasFlag is true only when every bit of sceneType is set in InClude, so a sceneType
            // with two bits needs both included.
            if (InClude.HasFlag(sceneType))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        {     
            return false;
        }
    
     
    }

    public GameObject Show()
    {
        return SpawnUI();
    }

    public void Close()
    {
        
        // Nothing to return to the pool when no instance exists.
        if (UI_Android_Mono.instance==null)
        {
            return;
        }
        BackToPool(UI_Android_Mono.instance.gameObject);
    }
}
