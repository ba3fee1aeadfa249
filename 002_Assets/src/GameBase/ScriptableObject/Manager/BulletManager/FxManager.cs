/*
 * Resets the Fx cancellation group when a scene is entered and cancels it when the scene is quit.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "FxManager", menuName = "GARMEROFrame/Manager/FxManager", order = 1)]
public class FxManager : ManagerBase<FxManager>
{
    public override void OnEnterScene()
    {
        base.OnEnterScene();
        GlobalCancel.ResetCancle(GlobalCancel.TockenType.Fx);
    }
    public override void OnQuitScene()
    {
        base.OnQuitScene();
        GlobalCancel.Cancel(GlobalCancel.TockenType.Fx);
    }
}
