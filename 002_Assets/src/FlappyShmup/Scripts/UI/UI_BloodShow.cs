/*
 * Shows one pooled icon for each unit of a bound integer value and keeps the icon count matched as
 * the value changes. BindData has to run before OnShow, because OnShow subscribes to the
 * variable's change event and draws the starting count straight away. OnInit reads the icon prefab
 * from the default data. Icons are spawned from the object pool into the container and returned to
 * it on hide, and each show starts a new list.
 */
using System.Collections.Generic;
using GARMERO.Data;
using GARMERO.UI;
using UnityEngine;

public class UI_BloodShow : UI_Logic,IUIBindData<IntegerVariable>
{
    private UIData_BloodShow _uiDataBloodShow;

    [SerializeField] private Transform bloodContainer;

    //同时显示的血量小图标
    private List<GameObject> curentRenderObjects;
    private IntegerVariable _integerVariable;

    protected override void OnShow()
    {
        _integerVariable.OnValueChanged += RefreshRenderCount;
        // The list is created fresh on every show, so icons returned in OnHide are not counted
        // again.
        curentRenderObjects = new List<GameObject>();
        RefreshRenderCount(_integerVariable.Value);
    }

    protected override void OnHide()
    {
        if (curentRenderObjects.Count > 0)
        {
            //回收当前使用中的
            foreach (var renderObject in curentRenderObjects)
            {
                GameEntry.ObjectPoolManager.BackToPool(renderObject);
            }
        }
        _integerVariable.OnValueChanged -= RefreshRenderCount;
    }

    protected override void OnInit()
    {
        _uiDataBloodShow = defaultData as UIData_BloodShow;
    }

    /// <summary>
    /// 刷新显示的血液数量
    /// </summary>
    /// <param name="count"></param>
    private void RefreshRenderCount(int count)
    {
        // The count is matched by adding or removing only the difference. Going from 3 to 5 spawns
        // two icons; going from 5 to 2 returns the icons at indices 4, 3 and 2.
        int current = curentRenderObjects.Count;

        Debug_M.Log(string.Format("_uiDataBloodShow:{0}",_uiDataBloodShow==null));
        Debug_M.Log(string.Format("_uiDataBloodShow.BloodSprite:{0}",_uiDataBloodShow.BloodSprite==null));
        Debug_M.Log(string.Format("GameEntry.ObjectPoolManager:{0}",GameEntry.ObjectPoolManager==null));
        if (current < count)
        {
            //添加
            for (int i = current; i < count; i++)
            {
                var spawnItemUI = GameEntry.ObjectPoolManager.SpawnObjectUI(_uiDataBloodShow.BloodSprite, Vector3.zero, bloodContainer);
                curentRenderObjects.Add(spawnItemUI);
           }
        }
        else if (current > count)
        {
            // Removal runs from the end so that RemoveAt never shifts an index that has not been
            // visited yet.
            for (int i = current - 1; i >= count; i--)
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
