/*
 * Defines camps and tags as byte-sized bit flags for combat, plus per-tag layer data. Because they
 * are flags, several camps or tags combine with bitwise OR.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GARMERO.Combat
{
    /// <summary>
    /// Seven single bits fit in the byte; for example Player | Enemey is 1 | 2 = 3, and None is 0.
    /// </summary>
    [Flags]
    public enum CampType :byte //阵营
    {
        None       =0,        // 没有阵营
        Player     =  1 << 0,         // 玩家阵营       1          B1
        Enemey     =  1 << 1,         // 敌对阵营       2          B10
        Neutral    =  1 << 2,         // 中立阵营       4          B100
        Stealth    =  1 << 3,         // 隐秘阵营       8          B1000
        Item       =  1 << 4,          // 物品阵营       16
        StealthEnemey = 1 << 5, // 伏击阵营       32
        DieThing    = 1<<6 // 尸体阵营 64
    }

    [Flags]
    public enum CampTag: byte  //tag or layer
    {
        None      = 0,
        Role      = 1 << 0, 
        Equipment = 1 << 1, 
        Bullet    = 1 << 2, 
        Trigger   = 1 << 3,
        /// <summary>
        /// Body and Armor reuse the bits of Role and Equipment, so Body == Role and Armor ==
        /// Equipment hold.
        /// </summary>
        Body      = Role,
        Armor     = Equipment,
    }

    public struct CampTageData
    {
        public int Layer;
    }

    public struct CampData
    {
        public CampType AimCampType;
        public CampType CanAttackCampType;
        public Dictionary<CampTag, CampTageData> CampTagDatas;
    }
}
