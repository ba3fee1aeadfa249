/*
 * Runs a timed buff. It raises Start, then raises Running once per Interval while Duration has not
 * elapsed and the holder's ResumeCommand stays true, and finally raises End.
 */
using Cysharp.Threading.Tasks;
using GARMERO;
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu(fileName = "TimeActionBuff", menuName = "GARMEROFrame/Buff/TimeActionBuff", order = 1)]
public class TimeActionBuff : BuffData
{
    public override async UniTask BeginBuff(HolderData holderData)
    {
        MyStopwatch stopWatch = MyStopwatch.Start();
        holderData.OnPlaying?.Invoke(PlayState.Start);
        try
        {
            // Both conditions are checked only after each delay, so a stop request can take effect
            // up to one Interval late.
            while (stopWatch.ElapsedTime < this.Duration && holderData.ResumeCommand)
            {
                holderData.OnPlaying?.Invoke(PlayState.Running);
                await UniTask.Delay(System.TimeSpan.FromSeconds(Interval), cancellationToken: GlobalCancel.GetTocken(GlobalCancel.TockenType.Buff));
            }
        }
        finally
        {
            // This is inside finally, so End still fires when the buff cancellation token aborts
            // the delay by throwing.
            holderData.OnPlaying?.Invoke(PlayState.End);
            stopWatch.Stop();
        }
    }
}
