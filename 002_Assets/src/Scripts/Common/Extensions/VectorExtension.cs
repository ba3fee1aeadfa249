using UnityEngine;

/// <summary>
/// The point turns about the line through center along axis. For example, (1,0,0) about the origin
/// with axis up at 90 degrees gives (0,0,-1).
/// </summary>
public static class VectorExtension
{
    /// <summary>
    /// 将指定的点坐标围绕任意中心点和旋转轴旋转指定的度数，并返回旋转后的点坐标。
    /// </summary>
    /// <param name="point">要旋转的点坐标。</param>
    /// <param name="center">围绕旋转的中心点。</param>
    /// <param name="axis">旋转的轴。</param>
    /// <param name="angleDegrees">旋转的度数。</param>
    /// <returns>旋转后的点坐标。</returns>
    public static Vector3 RotatePointAroundPivot(this Vector3 point, Vector3 center, Vector3 axis, float angleDegrees)
    {
        // 将点坐标从中心点移到原点
        Vector3 relativePoint = point - center;

        // 创建旋转矩阵
        Quaternion rotation = Quaternion.AngleAxis(angleDegrees, axis); // 4x4矩阵

        // 进行旋转变换
        Vector3 rotatedPoint = rotation * relativePoint;

        // 将点坐标从原点移回中心点的位置
        return center + rotatedPoint;
    }
}
