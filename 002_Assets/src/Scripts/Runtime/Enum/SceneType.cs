/*
 * Flags enum of scene kinds, one bit each, so several can be combined in one mask; None is zero.
 */
using System;
using Sirenix.OdinInspector;

[Flags]
public enum SceneType
{
    None = 0,
    Launcher = 1 << 0,
    Load = 1 << 1,
    Setting = 1 << 2,

    Menu = 1 << 3,
    Challenge = 1 << 4,
    MiniGame = 1 << 5,
    CustomButton = 1 << 6,
    Rogue = 1 << 7
}
