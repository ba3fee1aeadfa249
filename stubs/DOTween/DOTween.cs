// Stand-in for DOTween (DG.Tweening): the DOTween entry points and the shortcuts the game calls (DOMove, DOFade on Image).
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return TweenManager.Add(new TweenerCore<float, float, FloatOptions>(null, getter, setter, endValue, duration, Mathf.LerpUnclamped));
        }

        public static Sequence Sequence()
        {
            return TweenManager.Add(new Sequence());
        }
    }

    public static class ShortcutExtensions
    {
        /// <summary>
        /// Takes no snapping argument, unlike DOTween's DOMove, whose optional snapping flag rounds
        /// the moved values to whole numbers.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return TweenManager.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(target, () => target.position, v => target.position = v,
                endValue, duration, Vector3.LerpUnclamped));
        }
    }

    public static class DOTweenModuleUI
    {
        // Fades the alpha only; the colour channels are read fresh each frame.
        public static TweenerCore<Color, Color, ColorOptions> DOFade(this Image target, float endValue, float duration)
        {
            var end = target.color;
            end.a = endValue;
            return TweenManager.Add(new TweenerCore<Color, Color, ColorOptions>(target, () => target.color, c => target.color = c, end, duration,
                (from, to, t) =>
                {
                    var c = target.color;
                    c.a = Mathf.LerpUnclamped(from.a, to.a, t);
                    return c;
                }));
        }
    }
}
