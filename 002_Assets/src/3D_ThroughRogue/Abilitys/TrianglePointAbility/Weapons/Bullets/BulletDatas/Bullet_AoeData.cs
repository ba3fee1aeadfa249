using GARMERO;
using UnityEngine;

[CreateAssetMenu(fileName = "Bullet_AoeData", menuName = "GARMEROFrame/Bullet/Bullet_AoeData",order = 1)]
public class Bullet_AoeData : BulletData
{
    #region SerlizeData

    public readonly TriggerData Trigger2D;
    public readonly BulletImpactRuleData BulletImpactRuleData;//子弹撞击规则
    public readonly int Damage;
    public readonly float Force;
    public readonly float Speed; //飞行速度
    public readonly float Duration; //持续时间
    public readonly float BeginScale; //开始的大小 配合触发器的大小
    public readonly float MaxScale; //最大的大小
    #endregion
}
