/*
 * A unit part whose Show and Hide overrides do nothing.
 */
using UnityEngine;

public class UnitArmor :UnitBase
{
    public override void Show()
    {
    }

    public override void Hide()
    {
    }
}
