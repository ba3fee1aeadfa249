/*
 * Shifts the sortingOrder of all renderers under the object, inactive ones included, by one shared
 * value while keeping their prefab order relative to each other. Awake captures those prefab
 * orders, FreshLayer derives the shift from world depth z, and SetDefault uses zero.
 */
using GARMERO.GameProgress;
using UnityEngine;

/// <summary>
/// 渲染排序：物体(含子物体)上的渲染器按纵深 z 排序，sortingOrder = -(int)(z * SortingOrderScale)，z 越小(越靠前)越后画。
/// 地上的物品生成时、装备卸下时按 z 刷新；装备上身时用装备规则给的层；各渲染器之间保持预制体里的先后。
/// </summary>
public class UnitSortingOrder : MonoBehaviour, ISortingOrder
{
    private Renderer[] _renderers;
    private int[] _defaultOrders;

    private void Awake()
    {
        _renderers = GetComponentsInChildren<Renderer>(true);
        _defaultOrders = new int[_renderers.Length];
        for (int i = 0; i < _renderers.Length; i++)
        {
            _defaultOrders[i] = _renderers[i].sortingOrder;
        }
    }

    /// <summary>
    /// 按当前的纵深 z 刷新排序
    /// </summary>
    public void FreshLayer()
    {
        // Example: z = 2.5 with SortingOrderScale 100 gives -250, which is added to each
        // renderer's own prefab order.
        SetLayer(-(int)(transform.position.z * Setting<Game25DSetting>.Instance.SortingOrderScale));
    }

    /// <summary>
    /// 回到预制体里的排序
    /// </summary>
    public void SetDefault()
    {
        SetLayer(0);
    }

    public void SetLayer(int layer)
    {
        for (int i = 0; i < _renderers.Length; i++)
        {
            _renderers[i].sortingOrder = layer + _defaultOrders[i];
        }
    }
}
