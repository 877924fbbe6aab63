// Stand-in for DOTween's easing (DG.Tweening; no DOTween here): plain textbook curves, 0 -> 0 and 1 -> 1 exactly.
using System;

namespace DG.Tweening
{
    internal static class EaseCurves
    {
        const float Back = 1.70158f;

        public static float Evaluate(Ease ease, float t)
        {
            if (t <= 0f) return 0f;
            if (t >= 1f) return 1f;
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * Math.PI / 2);
                case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
                case Ease.InOutSine: return (float)(1 - Math.Cos(t * Math.PI)) / 2f;
                case Ease.InQuad: return t * t;
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : 1f - (2f - 2f * t) * (2f - 2f * t) / 2f;
                case Ease.InBack: return (Back + 1f) * t * t * t - Back * t * t;
                case Ease.OutBack: { float u = t - 1f; return 1f + (Back + 1f) * u * u * u + Back * u * u; }
                // InOutBack uses the plain overshoot in both halves; DOTween scales it by 1.525
                // for this ease, so its swing past 0 and 1 is larger.
                case Ease.InOutBack:
                    return t < 0.5f ? Evaluate(Ease.InBack, t * 2f) / 2f : 0.5f + Evaluate(Ease.OutBack, t * 2f - 1f) / 2f;
                case Ease.OutBounce:
                    if (t < 1f / 2.75f) return 7.5625f * t * t;
                    if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                default: return t * (2f - t); // Unset / OutQuad, DOTween's default ease
            }
        }
    }
}
