using UnityEngine;

/// <summary>
/// 相机的扩展方法
/// </summary>
public static class CameraExtension
{
    /// <summary>
    /// 正交相机可视范围的宽度(世界单位)
    /// </summary>
    public static float GetCameraWidth(this Camera camera)
    {
        return 2 * camera.orthographicSize * camera.aspect;
    }
}
