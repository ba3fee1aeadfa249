/*
 * Flags enum of sound source categories; each member has its own bit and None is zero.
 */
using System;

[Flags]
public enum SoundSourceType
{
    None = 0,
    Fx = 1,

    Foot = 1 << 1,

    Weapon = 1 << 2,

    Combat = 1 << 3,

    Notification = 1 << 4
}
