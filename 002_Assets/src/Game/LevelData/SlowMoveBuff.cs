/*
 * Buff asset that slows its holder's walking by setting the walker's speed scale when the buff
 * begins and setting it back to zero when the buff ends.
 */
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu(
    fileName = "SlowMoveBuff",
    menuName = "GameMain/Buff/SlowMoveBuff",
    order = 1
)]
public class SlowMoveBuff : BuffData
{
    public float SlowSpeed = 0.2f;

    protected override void OnBuffBegin(HolderData holderData)
    {
        base.OnBuffBegin(holderData);
        // The value passed is the negative of SlowSpeed, so with the default 0.2 the walker gets a
        // scale of -0.2.
        holderData.Holder.GetComponent_C<UnitWalkPlayer>().SetSpeedScale(-SlowSpeed);
    }

    protected override void OnBuffEnd(HolderData holderData)
    {
        base.OnBuffEnd(holderData);
        holderData.Holder.GetComponent_C<UnitWalkPlayer>().SetSpeedScale(0);
    }
}
