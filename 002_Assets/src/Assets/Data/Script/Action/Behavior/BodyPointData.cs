using System;
using UnityEngine;

/// <summary>
/// Serializable so slot-to-transform pairs can be assigned in the Unity inspector.
/// </summary>
[Serializable]
public struct BodyPointData
{
    public BodyPointType SlotName;
    public Transform Transform;


}


/// <summary>
/// 身体动画数据
/// </summary>
public struct BodyPartRunningData
{
    /// <summary>
    /// 上半身
    /// </summary>
    public Transform Up;
    /// <summary>
    /// 中间
    /// </summary>
    public Transform Mid;
    /// <summary>
    /// 下半身
    /// </summary>
    public Transform Bottom;

}
