/*
 * Small numeric helpers for clamping, range and sign checks, linear remapping, a quadratic Bezier
 * point, a parabolic arc height, weighted random index picking and replacing a colour's alpha. The
 * Func overload evaluates its weights once and hands them to the float-array overload.
 */
using System;
using UnityEngine;

public static class MyMath
{
    public static int Clamp(int value, int min, int max)
    {
        return value < min ? min : value > max ? max : value;
    }

    public static bool IsInRange(float value, Vector2 range)
    {
        return value >= range.x && value <= range.y;
    }

    /// <summary>
    /// 两个数的正负号是否相同
    /// </summary>
    public static bool IsSignsEqual(this float a, float b)
    {
        // Mathf.Sign returns 1 for zero, so zero counts as positive here.
        return Mathf.Sign(a) == Mathf.Sign(b);
    }

    /// <summary>
    /// 把value从[fromMin,fromMax]映射到[toMin,toMax]
    /// </summary>
    public static float Remap(float value, float fromMin, float fromMax, float toMin, float toMax)
    {
        return toMin + (value - fromMin) / (fromMax - fromMin) * (toMax - toMin);
    }

    /// <summary>
    /// 二次贝塞尔曲线:起点,中间高点(控制点),终点
    /// </summary>
    public static Vector3 GetBezierPoint_MidHight(float t, Vector3 begin, Vector3 mid, Vector3 end)
    {
        float u = 1 - t;
        // Example: t = 0.5 weights begin, mid and end by 0.25, 0.5 and 0.25, so the curve passes
        // through begin and end but not through mid.
        return u * u * begin + 2 * u * t * mid + t * t * end;
    }

    /// <summary>
    /// 弧线高度:进度0和1时为0,在maxHeightNormalized处达到height
    /// </summary>
    public static float GetCurveFloat(float height, float maxHeightNormalized, float normalized)
    {
        float distance = normalized <= maxHeightNormalized
            ? (maxHeightNormalized - normalized) / maxHeightNormalized
            : (normalized - maxHeightNormalized) / (1 - maxHeightNormalized);
        // Example: height 2 with the peak at 0.5 and normalized 0.25 gives distance 0.5, so the
        // result is 2 × 0.75 = 1.5.
        return height * (1 - distance * distance);
    }

    /// <summary>
    /// 按权重随机取下标,random为随机整数
    /// </summary>
    public static int GetRandomFromWeights(this int random, float[] weights)
    {
        float total = 0;
        foreach (var weight in weights)
        {
            total += weight;
        }
        // Only |random| mod 10000 matters, which gives a point in [0, total) in steps of
        // total/10000.
        float point = (Math.Abs(random) % 10000) / 10000f * total;
        for (int i = 0; i < weights.Length; i++)
        {
            if (point < weights[i])
            {
                // Example: weights {1, 3} with random 2500 give point 1. Index 0 fails 1 < 1 and
                // the point drops to 0, so index 1 is returned.
                return i;
            }
            point -= weights[i];
        }
        // This is reached when all weights are zero, so the last index is the fallback.
        return weights.Length - 1;
    }

    public static int GetRandomFromWeights(int random, Func<float>[] weights)
    {
        var values = new float[weights.Length];
        for (int i = 0; i < weights.Length; i++)
        {
            values[i] = weights[i]();
        }
        return random.GetRandomFromWeights(values);
    }

    public static Color SetAlpha(this Color color, float alpha)
    {
        return new Color(color.r, color.g, color.b, alpha);
    }
}
