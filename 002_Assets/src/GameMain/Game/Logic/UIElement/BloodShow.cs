/*
 * Displays an integer value as a row of pooled icons inside a container, one icon per unit.
 * BindData must supply the variable before OnShow, which subscribes to its change event and builds
 * the first set of icons. OnHide returns every spawned icon to the pool and unsubscribes.
 */
using GARMERO.Data;
using GARMERO.Pool;
using GARMERO.UI;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 血量的UI显示 
/// </summary>
public class BloodShow : UI_Logic, IUIBindData<IntegerVariable>
{
    UIData_BloodShow _uiDataBloodShow;
    [SerializeField] Transform bloodContainer;
    /// <summary>
    /// Icons currently on screen, in spawn order; its count is the number shown.
    /// </summary>
    List<GameObject> curentRenderObjects;
    IntegerVariable _integerVariable;
    protected override void OnInit()
    {
        _uiDataBloodShow = defaultData as UIData_BloodShow;
    }
    protected override void OnShow()
    {
        _integerVariable.OnValueChanged += RefreshRenderCount;
        // A fresh list on each show, because OnHide returns the icons to the pool but does not
        // empty the old list.
        curentRenderObjects = new List<GameObject>();
        RefreshRenderCount(_integerVariable.Value);
    }
    protected override void OnHide()
    {
        if (curentRenderObjects.Count > 0)
        {
            foreach (var item in curentRenderObjects)
            {
                GameEntry.ObjectPoolManager.BackToPool(item);
            }
        }
        _integerVariable.OnValueChanged -= RefreshRenderCount;
    }
    private void RefreshRenderCount(int count)
    {
        // Only the difference is applied: going from 3 to 5 spawns indices 3 and 4, and going from
        // 5 to 2 returns indices 4, 3 and 2.
        int last = curentRenderObjects.Count;

        Debug_M.Log($"_uiDataBloodShow:{_uiDataBloodShow == null}");
        Debug_M.Log($"_uiDataBloodShow.BloodSprite:{_uiDataBloodShow.BloodSprite == null}");
        Debug_M.Log($"GameEntry.ObjectPoolManager:{GameEntry.ObjectPoolManager == null}");
        if (last < count)
        {
            for (int i = last; i < count; i++)
            {
                curentRenderObjects.Add(GameEntry.ObjectPoolManager.SpawnObjectUI(_uiDataBloodShow.BloodSprite, Vector3.zero, bloodContainer));
            }
        }
        else if (last > count)
        {
            // Walking down from the end keeps the lower indices valid while RemoveAt shrinks the
            // list.
            for (int i = last - 1; i >= count; i--)
            {
                GameEntry.ObjectPoolManager.BackToPool(curentRenderObjects[i]);
                curentRenderObjects.RemoveAt(i);
            }
        }
    }

    public void BindData(IntegerVariable data)
    {
        _integerVariable = data;
    }
}
