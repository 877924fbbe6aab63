// Stand-in for DOTween's DG.Tweening.DOTween (no DOTween here): generic To/ToAlpha tweens, Sequence factory, Kill by target or id.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public interface IDOTweenInit
    {
        IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
    }

    public static class DOTween
    {
        sealed class Settings : IDOTweenInit
        {
            public IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity) => this;
        }

        /// <summary>
        /// Every argument is ignored here, and SetCapacity changes nothing; in DOTween, Init
        /// applies the recycling, safe mode and log settings, and SetCapacity sets how many tweens
        /// and sequences it holds before growing.
        /// </summary>
        public static IDOTweenInit Init(bool recycleAllByDefault = false, bool useSafeMode = true, LogBehaviour logBehaviour = LogBehaviour.Default)
        {
            return new Settings();
        }

        internal static float L(float a, float b, float t) => t == 1f ? b : t == 0f ? a : a + (b - a) * t;
        internal static Vector2 L(Vector2 a, Vector2 b, float t) => new Vector2(L(a.x, b.x, t), L(a.y, b.y, t));
        internal static Vector3 L(Vector3 a, Vector3 b, float t) => new Vector3(L(a.x, b.x, t), L(a.y, b.y, t), L(a.z, b.z, t));
        internal static Color L(Color a, Color b, float t) => new Color(L(a.r, b.r, t), L(a.g, b.g, t), L(a.b, b.b, t), L(a.a, b.a, t));

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration) =>
            Tweener.Create(getter, setter, endValue, duration, L, null);

        public static Tweener To(Func<Vector2> getter, Action<Vector2> setter, Vector2 endValue, float duration) =>
            Tweener.Create(getter, setter, endValue, duration, L, null);

        public static Tweener To(Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration) =>
            Tweener.Create(getter, setter, endValue, duration, L, null);

        public static Tweener To(Func<Color> getter, Action<Color> setter, Color endValue, float duration) =>
            Tweener.Create(getter, setter, endValue, duration, L, null);

        public static Tweener To(Func<Rect> getter, Action<Rect> setter, Rect endValue, float duration) =>
            Tweener.Create(getter, setter, endValue, duration,
                (a, b, t) => new Rect(L(a.x, b.x, t), L(a.y, b.y, t), L(a.width, b.width, t), L(a.height, b.height, t)), null);

        // Tweens only the alpha; the colour channels are read afresh each step.
        public static Tweener ToAlpha(Func<Color> getter, Action<Color> setter, float endValue, float duration)
        {
            return Tweener.Create(() => getter().a, a =>
            {
                Color c = getter();
                c.a = a;
                setter(c);
            }, endValue, duration, L, null);
        }

        internal static Tweener ToAlpha(Func<Color> getter, Action<Color> setter, float endValue, float duration, object target)
        {
            var tw = ToAlpha(getter, setter, endValue, duration);
            tw.target = target;
            return tw;
        }

        public static Sequence Sequence()
        {
            var s = new Sequence();
            TweenManager.Add(s);
            return s;
        }

        public static int Kill(object targetOrId, bool complete = false)
        {
            return TweenManager.Each(targetOrId, t => t.Kill(complete));
        }
    }
}
