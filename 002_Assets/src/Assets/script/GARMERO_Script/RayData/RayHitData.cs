using UnityEngine;

/// <summary>
/// RayData 射线检测的结果：没有打到时 IsHit 为 false，其余为默认值
/// </summary>
public struct RayHitData
{
    /// <summary>
    /// 是否打到了物体
    /// </summary>
    public bool IsHit;

    /// <summary>
    /// 打到的碰撞体所在的物体
    /// </summary>
    public GameObject HitObj;

    /// <summary>
    /// 打到的点(世界坐标)
    /// </summary>
    public Vector3 HitPoint;
}
