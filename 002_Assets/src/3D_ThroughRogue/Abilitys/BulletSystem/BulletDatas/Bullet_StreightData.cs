/*
 * Straight bullet asset adding damage, force, speed, duration and a simulated-shot ray to the
 * shared bullet data.
 */
using UnityEngine;


[CreateAssetMenu(fileName = "Bullet_StreightData", menuName = "GARMEROFrame/Bullet/Bullet_StreightData", order = 1)]
public class Bullet_StreightData : BulletData
{
    public int Damage;
    public float Force;
    public float Speed;
    public float Duration;
    //射线模拟射击
    public RayData ShootAim;
    /// <summary>
    /// Unity does not serialize readonly fields, so this stays false and 101 stays 3.
    /// </summary>
    public readonly bool IsPenetrate; //是否受到表皮穿透的影响
    public float RandomDisapper = 0.6f; //随机消失概率
    public readonly float ShooterForce = 3f; //射击者受到的力量
}
