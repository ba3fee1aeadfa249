/*
 * ScriptableObject asset that holds a default and a center layout and a lazily loaded active
 * layout for one layout type. Lookups read the active layout, which LoadLayout fills from saved
 * data keyed by the layout type's name, falling back to the default layout when nothing usable was
 * saved. SaveLayout writes the active layout under the same key, so load and save share that key.
 */
using GARMERO.GameProgress;
using GARMERO.UI;
using GARMERO.Data;
using UnityEngine;

[CreateAssetMenu(fileName = "LayoutData", menuName = "GARMEROFrame/UI/LayoutData", order = 1)]
public class LayoutData : ScriptDataBase
{
    public LayoutType LayoutType;
    
    public ControlDataContainer _defaultLayout;
    public ControlDataContainer _centerLayer;


    /// <summary>
    /// 当前布局
    /// </summary>
    private ControlDataContainer _activeLayout;

    /// <summary>
    /// 获取控件信息
    /// </summary>
    public ControlData GetControllData(string name)
    {
        
        // A null container, a null list or an empty list all count as not loaded, so an empty
        // saved layout triggers a reload on every call.
        if ( _activeLayout == null|| _activeLayout.activeLayout == null || _activeLayout.activeLayout.Count <= 0)
        {
            _activeLayout = LoadLayout();
        }


        // Returns the first entry whose name matches, or null if none does.
        return _activeLayout.activeLayout.Find(p => { return p.ControlName == name; });
    }
    
    /// <summary>
    /// 获取控件信息
    /// </summary>
    public ControlData GetDefaultControllData(string name)
    {
        return _defaultLayout.activeLayout.Find(p => { return p.ControlName == name; });
    }
    
    /// <summary>
    /// 获取控件信息
    /// </summary>
    public ControlData GetCenterControllData(string name)
    {
        return _centerLayer.activeLayout.Find(p => { return p.ControlName == name; });
    }

    /// <summary>
    /// 保存当前布局
    /// </summary>
    /// <param name="layout"></param>
    public void SaveLayout(ControlDataContainer layout =null)
    {
        // With no argument the current active layout is saved again; a passed layout replaces it
        // before saving.
        if (layout!=null)
        {
            _activeLayout = layout;
        }
        
        SaveLoaderManager.Instance.SaveData(LayoutType.ToString(),_activeLayout);
    
    }

    /// <summary>
    /// 加载已保存的布局
    /// </summary>
    /// <returns></returns>
    public ControlDataContainer LoadLayout()
    {
        _activeLayout = SaveLoaderManager.Instance.LoadData<ControlDataContainer>(LayoutType.ToString(),_defaultLayout);
        // Whatever the loader returns, an unusable result is replaced by the default layout, so
        // later lookups have a list to search.
        if (_activeLayout==null||
            _activeLayout.activeLayout==null||_activeLayout.activeLayout.Count<=0)
        {
            
            _activeLayout = _defaultLayout;
        }
        // This dereferences the default layout's list, so a default without a list fails here.
        Debug_M.Log($"activeLayout:{_activeLayout.activeLayout.Count}");
        return _activeLayout;
    }
}
