/*
 * Depth-first search of a transform's descendants by exact name; returns the first match or null,
 * and never checks the transform itself.
 */
using UnityEngine;

public static class TransformExtensions
{
    /// <summary>
    /// 在所有子孙中按名字查找
    /// </summary>
    public static Transform FindDeep(this Transform transform, string name)
    {
        foreach (Transform child in transform)
        {
            if (child.name == name) return child;
            var found = child.FindDeep(name);
            if (found != null) return found;
        }
        return null;
    }
}
