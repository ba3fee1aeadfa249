/*
 * Serialized settings asset for an area bullet: its trigger, damage, force, flight speed and
 * duration, and its starting and maximum scale.
 */
using GARMERO;
using UnityEngine;

[CreateAssetMenu(fileName = "Bullet_AoeData", menuName = "GARMEROFrame/Bullet/Bullet_AoeData",order = 1)]
public class Bullet_AoeData : BulletData
{
    #region SerlizeData

    public TriggerData Trigger2D;
    public int Damage;
    public float Force;
    public float Speed; //飞行速度
    public float Duration; //持续时间
    public float BeginScale; //开始的大小 配合触发器的大小
    public float MaxScale; //最大的大小
    #endregion
}
