/*
 * Wraps one ActiveItemData. Its extensions find the GameObject holding that data in a role's equip
 * slots, or spawn ground or logic objects from its item data, refreshing their sorting when
 * supported.
 */
using GARMERO.Item;
using UnityEngine;

public struct ToolActive
{
    public ActiveItemData _activeItemData;

    public ToolActive(ActiveItemData activeItemData)
    {
        _activeItemData = activeItemData;
    }
}

public static class ToolActiveExtension
{
    public static GameObject FindEquipment(this ToolActive active,GameObject role)
    {
        var components = role.GetInterfaces<IEquipAbleSlots>();
        foreach (var c in components)
        {
            // A slot matches when its item's data equals the wrapped data with ==. The first
            // component with a match wins.
            var index = c.GetIndexByRule(p => p != null && p.GetActiveItemData() == active._activeItemData);
            if (index >= 0)
            {
                Debug_M.Log($"FindEquipment {active._activeItemData.ItemData.ItemName} findIndex:{index}");
                return c.GetItemByIndex(index);
            }
        }
    
        // If no slot matches, the method returns null, so callers must check the result.
        Debug_M.Log("FindEquipment,在装备栏没有找到此物品:"+active._activeItemData.ItemData.ItemName);
        return null;
    }
    
    public static GameObject CreateGroundItem(this ToolActive active,Vector3? spawnpos = null)
    {
        GameObject go = active._activeItemData.ItemData.CreateGroundItem(spawnpos,active._activeItemData);
        
        // Sorting is refreshed only when the spawned object implements ISortingOrder.
        if (go.TryGetInterface(out ISortingOrder sortingOrder))
        {
            sortingOrder.FreshLayer();
        }

        return go;
    }
    
    public static GameObject CreateLogicItem(this ToolActive active,Vector3? spawnpos = null)
    {
        GameObject go = active._activeItemData.ItemData.CreateLogicGo(spawnpos,active._activeItemData);
        // 2d碰撞转为3d渲染
        if (go.TryGetInterface(out I2DColliderIn3DSpace col))
        {
            col.Show2DGround();
        }
        if (go.TryGetInterface(out ISortingOrder sortingOrder))
        {
            sortingOrder.FreshLayer();
        }
        return go;
    }
}
