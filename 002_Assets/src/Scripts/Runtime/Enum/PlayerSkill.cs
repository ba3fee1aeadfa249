/*
 * Flags enum of player skills; bits begin at 1 << 1, so no member has the value 1.
 */
using System;
using Sirenix.OdinInspector;

[Flags]
public enum PlayerSkill
{
    None = 0,
    SunHand = 1 << 1,
    Flower = 1 << 2
}
