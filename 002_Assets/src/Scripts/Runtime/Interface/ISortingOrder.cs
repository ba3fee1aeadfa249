/*
 * Controls sorting order: refresh the layer, restore the default, or set a given value.
 */
using UnityEngine;

public interface ISortingOrder
{
    void FreshLayer();

    void SetDefault();

    void SetLayer(int layer);
}
