using GARMERO.Data;
using UnityEngine;

/// <summary>
/// 用于团战模块攻击的开始攻击
/// </summary>
public interface IAttackAble : IInterface
{
    /// <summary>
    /// 开始震动玩家攻击
    /// </summary>
    public void AttackShakeBegin();

    /// <summary>
    /// 开始攻击
    /// </summary>
    public void AttackStart();

    /// <summary>
    /// 停止攻击
    /// </summary>
    public void AttackStop();

    /// <summary>
    /// 结束震动玩家攻击
    /// </summary>
    public void AttackShakeEnd();

    /// <summary>
    /// 是否正在攻击当中
    /// </summary>
    /// <param name="isFull">默认true,完整攻击（喷射，机枪，但是长按把子弹都发射出去的情况）</param>
    public bool IsAttacking(bool isFull = true);

    /// <summary>
    /// 是否在CD当中(有些CD是开始播放前CD也算)
    /// </summary>
    /// <returns></returns>
    public bool IsAttackCD();

    /// <summary>
    /// 获取攻击距离
    /// </summary>
    public float GetAttackDistance();

    /// <summary>
    /// 获取攻击开始距离
    /// </summary>
    public float GetAttackBeginDistance();
}
