/*
 * Builds a LayerMask by setting one bit per layer index in the array, so {0, 8} gives 257 and
 * duplicate indices change nothing.
 */
using UnityEngine;

public static class ArrayExtension
{
    public static LayerMask ToLayerMask(this int[] layerArray)
    {
        LayerMask mask = 0;
        foreach (int layer in layerArray)
        {
            mask |= (1 << layer);
        }
        return mask;
    }
}
