/*
 * Animates an effect instance over Duration. Its position moves by EndOffsePos, its scale goes
 * toward a uniform EndScale, its rotation turns by EndEuler, and the alpha of a child
 * SpriteRenderer fades toward EndAlpha. The loop advances each Update until time runs out, the
 * instance is destroyed or deactivated, or the Fx cancellation group is cancelled. Afterwards
 * scale and colour go back to their start values, but position and rotation keep the values they
 * ended at.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using GARMERO.GameProgress;
using UnityEngine;

[CreateAssetMenu(
    fileName = "TransformDeltaFx_D",
    menuName = "GameMain/Fx/TransformDeltaFx_D",
    order = 1
)]
public class TransformDeltaFx_D : FxData
{
    /// <summary>
    /// Offset added to the starting world position.
    /// </summary>
    public Vector3 EndOffsePos;
    /// <summary>
    /// Absolute target applied to all three axes, not a multiplier of the starting scale.
    /// </summary>
    public float EndScale;
    /// <summary>
    /// Euler angles added to the starting rotation.
    /// </summary>
    public Vector3 EndEuler;
    public float EndAlpha;

    protected override async UniTask BeginFx(
        GameObject fxInstance,
        Vector3 dir,
        Vector3? pos
    )
    {
        await base.BeginFx(fxInstance, dir, pos);
        Vector3 defaultScale = fxInstance.transform.localScale;
        Vector3 startPosition = fxInstance.transform.position;
        Vector3 startRotation = fxInstance.transform.eulerAngles;
        var spriteRenderer = fxInstance.GetComponentInChildren_C<SpriteRenderer>();
        Color defaultColor = spriteRenderer.color;

        // The deadline is taken before the instance is activated, so the animation window starts
        // now.
        float nextTime = Duration + Time.time;
        fxInstance.SetActive(true);
        while (
            fxInstance != null
            && Time.time <= nextTime
            && fxInstance.activeInHierarchy
            && GlobalCancel.GetNotCancle(GlobalCancel.TockenType.Fx)
        )
        {
            // Gives the elapsed fraction: with Duration 1 and 0.25 s left, ease is 0.75.
            float ease = 1 - ((nextTime - Time.time) / Duration);
            fxInstance.transform.position = Vector3.Lerp(
                startPosition,
                startPosition + EndOffsePos,
                ease
            );

            fxInstance.transform.localScale = Vector3.Lerp(
                defaultScale,
                Vector3.one * EndScale,
                ease
            );
            fxInstance.transform.eulerAngles = Vector3.Lerp(
                startRotation,
                startRotation + EndEuler,
                ease
            );
            // This lerps from the current alpha, not the starting one, so each frame compounds:
            // from 1 toward 0, ease 0.5 gives 0.5, then ease 0.6 gives 0.2.
            spriteRenderer.color = spriteRenderer.color.SetAlpha(Mathf.Lerp(spriteRenderer.color.a, EndAlpha, ease));
            await UniTask.Yield(
                PlayerLoopTiming.Update,
                GlobalCancel.GetTocken(GlobalCancel.TockenType.Fx)
            );
        }
        // Only scale and colour are restored.
        fxInstance.transform.localScale = defaultScale;
        spriteRenderer.color = defaultColor;
    }
}
