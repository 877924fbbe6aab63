// Stand-in for DOTween's DG.Tweening.Tweener (no DOTween here): reads its start value when it begins (after any delay), then sets eased values.
using System;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        Action startup;
        Action<float> setter;

        internal static Tweener Create<T>(Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, object target)
        {
            var tw = new Tweener { duration = duration, target = target };
            T start = default(T);
            tw.startup = () => start = getter();
            tw.setter = e => setter(lerp(start, endValue, e));
            TweenManager.Add(tw);
            return tw;
        }

        internal override void Startup()
        {
            startup();
        }

        internal override void Apply(float p)
        {
            setter(EaseCurves.Evaluate(ease, p));
        }
    }
}
