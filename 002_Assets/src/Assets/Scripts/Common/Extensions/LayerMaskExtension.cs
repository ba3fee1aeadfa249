/*
 * Helpers that clear layer bits from a LayerMask and turn a mask into a string of its named
 * layers.
 */
using UnityEngine;

public static class LayerMaskExtension
{
    public static LayerMask ExludeLayer(this LayerMask layerMask, int excludeLayer)
    {
        // Layer 0 is treated as nothing to exclude, so bit 0 is never cleared here; otherwise
        // excluding 8 from 257 leaves 1.
        if(excludeLayer == 0)
            return layerMask;
        return layerMask & ~(1 << excludeLayer);
    }

    public static string ToLayerNames(this LayerMask mask)
    {
        // The shared builder is cleared first so text from an earlier use does not leak into this
        // result.
        GameStringBuilder.Clear();
        for(var layer =0; layer < 32; layer++)
        {
            if((mask.value & (1 << layer)) != 0)
            {
                string layerName = LayerMask.LayerToName(layer);
                // Set bits for layers without a name add nothing, so a mask whose layers are all
                // unnamed yields an empty string.
                if (!string.IsNullOrEmpty(layerName))
                {
                    GameStringBuilder.Append("-" + layerName + "-");
                }
            }
        }

        return GameStringBuilder.ToString();
    }

    public static LayerMask ExludeLayerMask(this LayerMask layerMask, LayerMask excludeLayer)
    {
        if (excludeLayer == 0)
            return layerMask;
        return layerMask & ~excludeLayer;
    }
}
