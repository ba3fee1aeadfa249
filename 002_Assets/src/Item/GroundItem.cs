/*
 * Hand-holding side for items; values are 1 and 2, leaving 0 unnamed.
 */
using UnityEngine;
using VContainer;
using VContainer.Unity;

namespace GARMERO.Item
{
    public enum AngleState
    {
        RightAngle = 1,//右手持物
        LeftAngle   //左手持物
    }
}
