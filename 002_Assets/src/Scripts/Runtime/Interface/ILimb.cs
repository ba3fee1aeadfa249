using UnityEngine;
using static ILimb;

/// <summary>
/// Extends GameMain.IGetForceAble, so every limb must also implement GetForce with the hit's
/// DamageInfo.
/// </summary>
public interface ILimb : GameMain.IGetForceAble
{
    void BindZombie(GameObject zombie);

    Collider2D SelfCollider { get; set; }
    // 肢体需要继承并实现该方法，往自己的尸体发送施加的力。
    /// <summary>
    /// 脱离状态
    /// </summary>
    void Disconnect(DamageInfo damageInfo);
    
    /// <summary>
    /// 跟随状态但是脱离(碰撞体替换成球)
    /// </summary>
    void FollowDisconnect(DamageInfo damageInfo);
    
    
    /// <summary>
    /// 肢体失去控制(刚体替换、碰撞体替换)
    /// </summary>
    void FreeDisConnecet(DamageInfo damageInfo);

    void ResetLimb();

    /// <summary>
    /// Nested in ILimb and imported with using static, so this file can name it as LimbState.
    /// Connect is 0 and is the default.
    /// </summary>
    public enum LimbState
    {
        /// <summary>
        /// 连接状态 
        /// </summary>
        Connect,
        
        /// <summary>
        /// 跟随但是脱离
        /// </summary>
        FollowButDisconnect,
        
        /// <summary>
        /// 脱离状态
        /// </summary>
        Disconnect
    }
}
