/*
 * An effect whose run, after the base FxData setup, lasts until Duration seconds pass, the
 * instance is destroyed or deactivated, or the Fx cancel token fires.
 */
using UnityEngine;
using Cysharp.Threading.Tasks;
using GARMERO.GameProgress;

namespace GARMERO.GameProgress
{
    [CreateAssetMenu(fileName = "NormalFx", menuName = "GARMEROFrame/Fx/NormalFx", order = 1)]
    public class NormalFx : FxData
    {
        protected override async UniTask BeginFx(GameObject fxInstance, Vector3 dir, Vector3? pos)
        {
            await base.BeginFx(fxInstance, dir, pos);


            float begintime = Time.time;
            // The null check comes before activeInHierarchy, so a destroyed instance ends the loop
            // instead of throwing.
            while (fxInstance != null && Time.time - begintime < Duration && fxInstance.activeInHierarchy && GlobalCancel.GetNotCancle(GlobalCancel.TockenType.Fx))
            {
                await UniTask.Yield(PlayerLoopTiming.Update, GlobalCancel.GetTocken(GlobalCancel.TockenType.Fx), false);
            }
        }
    }
}
