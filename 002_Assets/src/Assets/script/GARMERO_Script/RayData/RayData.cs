using System;
using GARMERO.GameProgress;
using UnityEngine;

/// <summary>
/// 射线数据：从给定的点(加上起点偏移)按方向发出一条射线，取最近的一个碰撞。
/// 3D 射线走 Physics，2D 射线走 Physics2D(只看 xy 平面，命中点的 z 取发射点的 z)。
/// 方向、距离、层级都可以在调用时覆盖。
/// </summary>
[CreateAssetMenu(fileName = "RayData", menuName = "GARMEROFrame/RayData/RayData", order = 1)]
public class RayData : ScriptDataBase
{
    /// <summary>
    /// 射线能打到的层
    /// </summary>
    public LayerMask LayerMask;

    /// <summary>
    /// 射线方向(默认向下找地面)
    /// </summary>
    public Vector3 Direction = Vector3.down;

    /// <summary>
    /// 射线长度
    /// </summary>
    public float Distance = 10f;

    /// <summary>
    /// 发射点相对传入位置的偏移(比如从脚底上方一点往下打，免得从地面里面开始)
    /// </summary>
    public Vector3 StartOffset;

    /// <summary>
    /// 3D 射线：取最近的碰撞
    /// </summary>
    /// <param name="pos">发射位置</param>
    /// <param name="hitData">结果</param>
    /// <param name="layerMask">为空时用 LayerMask</param>
    /// <param name="dir">为空时用 Direction</param>
    /// <param name="dis">为空时用 Distance</param>
    /// <param name="fliter">为 true 时忽略 Trigger 碰撞体，只取实体碰撞体</param>
    /// <returns>是否打到</returns>
    public bool Shoot3DGetNear(Vector3 pos, out RayHitData hitData, LayerMask? layerMask = null, Vector3? dir = null,
        float? dis = null, bool fliter = true)
    {
        hitData = default;
        var direction = dir ?? Direction;
        if (direction == Vector3.zero)
        {
            return false;
        }

        var origin = pos + StartOffset;
        var query = fliter ? QueryTriggerInteraction.Ignore : QueryTriggerInteraction.Collide;
        if (!Physics.Raycast(origin, direction, out RaycastHit hit, dis ?? Distance, layerMask ?? LayerMask, query))
        {
            return false;
        }

        hitData.IsHit = true;
        hitData.HitObj = hit.collider.gameObject;
        hitData.HitPoint = hit.point;
        return true;
    }

    /// <summary>
    /// 2D 射线：按距离从近到远，取第一个通过过滤的碰撞
    /// </summary>
    /// <param name="pos">发射位置</param>
    /// <param name="hitData">结果</param>
    /// <param name="layerMask">为空时用 LayerMask</param>
    /// <param name="dir">为空时用 Direction(只用 xy)</param>
    /// <param name="dis">为空时用 Distance</param>
    /// <param name="fliter">过滤(碰撞, 传入的发射位置)，返回 false 的碰撞跳过；为空时不过滤</param>
    /// <returns>是否打到</returns>
    public bool Shoot2DGetNear(Vector3 pos, out RayHitData hitData, LayerMask? layerMask = null, Vector3? dir = null,
        float? dis = null, Func<RaycastHit2D, Vector3, bool> fliter = null)
    {
        hitData = default;
        var direction = (Vector2)(dir ?? Direction);
        if (direction == Vector2.zero)
        {
            return false;
        }

        var origin = pos + StartOffset;
        var hits = Physics2D.RaycastAll(origin, direction, dis ?? Distance, layerMask ?? LayerMask);
        RaycastHit2D nearest = default;
        for (int i = 0; i < hits.Length; i++)
        {
            if (fliter != null && !fliter(hits[i], pos))
            {
                continue;
            }

            if (nearest.collider == null || hits[i].distance < nearest.distance)
            {
                nearest = hits[i];
            }
        }

        if (nearest.collider == null)
        {
            return false;
        }

        hitData.IsHit = true;
        hitData.HitObj = nearest.collider.gameObject;
        hitData.HitPoint = new Vector3(nearest.point.x, nearest.point.y, origin.z);
        return true;
    }
}
