/*
 * Assorted helpers for absolute value, interpolation between points, gathering descendant
 * transforms down to a depth, layer-mask membership, turning a rotation about z toward a
 * direction, and a few easing curves. GetAllChild is GetChildrenByDeep with no depth limit.
 */
using System.Collections.Generic;
using UnityEngine;

public static class MyTools
{
    public static float GetAbs(float value)
    {
        return value < 0 ? -value : value;
    }

    /// <summary>
    /// 两点之间按比例取点
    /// </summary>
    public static Vector3 GetBetweenPoint(Vector3 begin, Vector3 end, float percent)
    {
        return begin + (end - begin) * percent;
    }

    /// <summary>
    /// 所有子孙节点(不含自身)
    /// </summary>
    public static List<Transform> GetAllChild(Transform parent)
    {
        return GetChildrenByDeep(parent, int.MaxValue);
    }

    /// <summary>
    /// 指定深度内的子孙节点,深度1为直接子节点
    /// </summary>
    public static List<Transform> GetChildrenByDeep(Transform parent, int deep)
    {
        var result = new List<Transform>();
        if (deep <= 0) return result;
        foreach (Transform child in parent)
        {
            result.Add(child);
            // Recursing with one less depth gives depth-first order: each child is followed by all
            // of its own descendants before the next sibling.
            result.AddRange(GetChildrenByDeep(child, deep - 1));
        }
        return result;
    }

    public static bool IsInLayerMask(LayerMask layerMask, int layer)
    {
        // Example: layer 8 tests bit value 256 of the mask.
        return (layerMask.value & (1 << layer)) != 0;
    }

    public static bool HasLayer(this LayerMask layerMask, int layer)
    {
        return IsInLayerMask(layerMask, layer);
    }

    /// <summary>
    /// 角度:绕z轴转向方向
    /// </summary>
    public static class Angle
    {
        public static Quaternion RotateToDirection(Quaternion rotation, Vector3 direction)
        {
            var euler = rotation.eulerAngles;
            // the angle within the rotation's own x/y turn (a trigger turned round y to face left keeps facing left)
            var local = Quaternion.Inverse(Quaternion.Euler(euler.x, euler.y, 0f)) * direction;
            // Only z is replaced, and x and y of the input rotation are kept. Example: for a
            // rotation turned 180 degrees about y with direction left, the direction maps to local
            // +x, so z becomes 0.
            euler.z = Mathf.Atan2(local.y, local.x) * Mathf.Rad2Deg;
            return Quaternion.Euler(euler);
        }
    }

    /// <summary>
    /// 缓动函数:起点,终点,进度(0~1)
    /// </summary>
    public static class Ease
    {
        public static float linear(float start, float end, float value)
        {
            return start + (end - start) * value;
        }

        public static float easeInQuart(float start, float end, float value)
        {
            return (end - start) * value * value * value * value + start;
        }

        public static float easeOutBack(float start, float end, float value)
        {
            const float s = 1.70158f;
            value -= 1;
            // With value shifted down by 1, an input of 0 returns start and 1 returns end. In
            // between, the curve rises past end before settling, by an amount set by s.
            return (end - start) * (value * value * ((s + 1) * value + s) + 1) + start;
        }
    }
}
