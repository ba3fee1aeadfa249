/*
 * Per-asset movement tuning for a walking unit: gravity, top speed, body capsule size, jump speed
 * and two ground ray settings. JudgeGroundRadius is readonly, so Unity never serializes it and
 * every asset keeps 0.3.
 */
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu(fileName = "UnitMoveData", menuName = "GameMain/EntityData/UnitPlayerWalk/UnitMoveData", order = 1)]
public class UnitMoveData : ScriptDataBase
{
    public string Name;


    /// <summary>
    /// 重力加速度，控制角色下落的速度
    /// </summary>
    public float Gravity = 20f;

    /// <summary>
    /// 地面检测半径，用于检测角色是否在地面上
    /// </summary>
    public readonly float JudgeGroundRadius = 0.3f;

    /// <summary>
    /// 角色最大移动速度，控制角色的移动极限
    /// </summary>
    public float MaxMoveSpeed = 3;

    /// <summary>
    /// 角色身体半径，用于碰撞检测
    /// </summary>
    public float BodyRadius = 0.3f;

    /// <summary>
    /// 角色身体高度，用于碰撞检测和站立高度
    /// </summary>
    public float BodyHeight = 2.46f;

    public Vector3 Offset = Vector3.zero;
    
    public float JumpSpeed = 7f;

    /// <summary>
    /// Renaming this field would drop its stored values from existing assets.
    /// </summary>
    public RayData JugdeGround;
    public RayData FindGroundRay;
}
