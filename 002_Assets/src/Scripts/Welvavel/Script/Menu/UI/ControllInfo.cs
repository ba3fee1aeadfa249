/*
 * Logs a debug line after the base hide and pool-return handling runs.
 */
using UnityEngine;

public class ControllInfo : UI_Logic
{
    protected override void OnHide()
    {
        base.OnHide();
        Debug_M.Log("ControllInfo:Hide");
    }

    public override void OnBackToPool()
    {
        base.OnBackToPool();
        Debug_M.Log("ControllInfo:BackToPool");
    }
}
