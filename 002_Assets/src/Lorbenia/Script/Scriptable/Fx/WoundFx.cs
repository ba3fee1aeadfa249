/*
 * Plays a wound effect. After the base effect starts, the first Image found in the instance's
 * children fades in, holds, then fades out. Each phase's length is a fraction of Duration.
 */
using System;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using GARMERO.GameProgress;
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "WoundFx",menuName = "GARMEROFrame/Fx/WoundFx", order = 1)]
public class WoundFx:FxData
{
    public float ShowFadeTimeScale;
    public float StayTimeScale = 0.8f;
    public float  DisappearTimeScale = 0.1f;

    protected override async UniTask BeginFx(GameObject fxInstance, Vector3 dir, Vector3? pos)
    {
        
        // Example: with Duration 1 and scales 0.1, 0.8 and 0.1, the effect fades in for 0.1s,
        // holds for 0.8s and fades out for 0.1s.
        float showtime = this.Duration * ShowFadeTimeScale;
        float durtime = this.Duration * StayTimeScale;
        float disappearTime = this.Duration * DisappearTimeScale;
        
        await base.BeginFx(fxInstance, dir, pos);
        var image = fxInstance.GetComponentInChildren_C<Image>();
        // The zero-length fade to 0 first makes the image fully transparent, so the fade-in always
        // starts from invisible.
        DOTween.Sequence().Append(DOTweenModuleUI.DOFade(image, 0, 0)).Append(DOTweenModuleUI.DOFade(image, 1, showtime)).AppendInterval(durtime)
            .Append(DOTweenModuleUI.DOFade(image, 0, disappearTime)).Play();
        // Waits the whole Duration whatever the three scales add up to, so the tween can end
        // before or after this returns.
        await UniTask.WaitForSeconds(Duration);




    }
}
