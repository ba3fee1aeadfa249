/*
 * Declares a contract for receiving force described by a DamageInfo, plus a byte-sized Flags enum
 * of relations where each relation has its own bit and None is zero.
 */
using System;

namespace GameMain
{
    public interface IGetForceAble
    {
        void GetForce(DamageInfo damageInfo);
    }
    
    [Flags]
    public enum RelationType:byte
    {
        None = 0,
        Friendly = 1 << 0,  // 玩家友军
        Neutral = 1 << 1,   // 中立
        Hostile = 1 << 2    // 玩家敌对
    }
}
