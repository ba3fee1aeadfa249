/*
 * Gathers the scene's customisable controls and applies layouts to all of them by name. Show
 * collects every active UICanCustom, prepares it and leaves edit mode off. Every other method
 * iterates that collected array, so Show must run first. Layout entries are looked up in the
 * LayoutData asset by GameObject name, and saving writes a snapshot of every control back into it.
 */
using System;
using UnityEngine;

/// <summary>
/// 自定义UI的管理
/// </summary>
public class UICanCustomManager : MonoBehaviour
{
    private UICanCustom[] uiCanCustoms;

    /// <summary>
    /// 默认布局用来初始化能够自定义的UI
    /// </summary>
    public LayoutData DefultLayout;
    public void Show()
    {
        // Inactive controls are excluded, so a control that is already hidden when Show runs is
        // left out of later loads and saves.
        uiCanCustoms = FindObjectsByType<UICanCustom>(FindObjectsInactive.Exclude, FindObjectsSortMode.InstanceID);
        uiCanCustoms = FindObjectsByType<UICanCustom>(FindObjectsInactive.Exclude, FindObjectsSortMode.InstanceID);
        
        foreach (var item in uiCanCustoms)
        {
            item.Show();
        }
        CloseCustomMode();
    }
    public void RegistActionOnPressCanCustom(Action<UICanCustom> action)
    {
        foreach (var customUI in uiCanCustoms)
        {
            customUI.RegistOnPress(action);
        }
    }
    public void LoadSavedLayout()
    {
        foreach (var canCustom in uiCanCustoms)
        {
            // The lookup is by GameObject name, so controls that share a name receive the same
            // entry.
            var controlData = DefultLayout.GetControllData(canCustom.gameObject.name);
            //如果加载保存布局的时候，得不到，就取一次默认布局
            if (controlData == null)
            {
                // A name found in neither place gives null, which ApplyCustomData ignores.
                controlData = DefultLayout._defaultLayout.activeLayout.Find((p) => { return p.ControlName == canCustom.gameObject.name; });
            }
            canCustom.ApplyCustomData(controlData);
        }
    }
    public void LoadDefaultLayout()
    {
        foreach (var canCustom in uiCanCustoms)
        {
            canCustom.ApplyCustomData(DefultLayout.GetDefaultControllData(canCustom.gameObject.name));
        }
    }
    public void LoadCenterLayout()
    {
        foreach (var canCustom in uiCanCustoms)
        {
            canCustom.ApplyCustomData(DefultLayout.GetCenterControllData(canCustom.gameObject.name));
        }
    }
    public void SaveCustomLayout()
    {
        Debug_M.Log("SaveCustomLayout");
        // Collects one ControlData per control, logs the names, and saves them together as the new
        // active layout.
        var controlDatas = new System.Collections.Generic.List<ControlData>();
        foreach (var canCustom in uiCanCustoms)
        {
            controlDatas.Add(canCustom.CreateCustomData());
        }
        foreach (var controlData in controlDatas)
        {
            Debug_M.Log("SaveCustomLayout:" + controlData.ControlName);
        }
        DefultLayout.SaveLayout(new ControlDataContainer { activeLayout = controlDatas});
    }
    public void OpenCustomMode()
    {
        foreach (var canCustom in uiCanCustoms)
        {
            canCustom.OpenCustomMode();
        }
    }

    public void CloseCustomMode()
    {
        foreach (var canCustom in uiCanCustoms)
        {
            canCustom.CloseCustomMode();
        }
    }

}
