// Stand-in for DOTween's ShortcutExtensions (no DOTween here): the Transform shortcuts src/ calls, plus DOKill/DOComplete by target.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        static readonly System.Random shakeRandom = new System.Random(1);

        static Tweener V3(Transform t, Func<Vector3> getter, Action<Vector3> setter, Vector3 end, float duration) =>
            Tweener.Create(getter, setter, end, duration, DOTween.L, t);

        static Tweener F(Transform t, Func<float> getter, Action<float> setter, float end, float duration) =>
            Tweener.Create(getter, setter, end, duration, DOTween.L, t);

        /// <summary>
        /// Every move shortcut here ignores snapping; in DOTween, true rounds each value to a whole
        /// number.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            V3(target, () => target.position, v => target.position = v, endValue, duration);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) =>
            V3(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) =>
            F(target, () => target.localPosition.x, x => { var p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) =>
            F(target, () => target.localPosition.y, y => { var p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration);

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) =>
            V3(target, () => target.localScale, v => target.localScale = v, endValue, duration);

        public static Tweener DOScale(this Transform target, float endValue, float duration) =>
            target.DOScale(new Vector3(endValue, endValue, endValue), duration);

        public static Tweener DOScaleX(this Transform target, float endValue, float duration) =>
            F(target, () => target.localScale.x, x => { var s = target.localScale; s.x = x; target.localScale = s; }, endValue, duration);

        // Euler angles take the shortest way round; the end value is set exactly.
        static Vector3 LerpAngles(Vector3 a, Vector3 b, float t) => t == 1f ? b : new Vector3(
            a.x + Mathf.DeltaAngle(a.x, b.x) * t, a.y + Mathf.DeltaAngle(a.y, b.y) * t, a.z + Mathf.DeltaAngle(a.z, b.z) * t);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Tweener.Create(() => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, LerpAngles, target);

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) =>
            Tweener.Create(() => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, LerpAngles, target);

        public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration) =>
            Tweener.Create(() => target.localRotation, q => target.localRotation = q, endValue, duration,
                (a, b, t) => t == 1f ? b : Quaternion.Euler(LerpAngles(a.eulerAngles, b.eulerAngles, t)), target);

        // Oscillates around the start scale, dying out, and ends back on it.
        // Oscillates around the start scale, dying out, and ends back on it.
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) =>
            Around(target, () => target.localScale, v => target.localScale = v, duration, (a, t) =>
            {
                // Elasticity is ignored and the motion is a fading sine; in DOTween, elasticity
                // sets how far each swing goes back past the start scale.
                float k = (float)(Math.Sin(t * vibrato * Math.PI) * (1 - t));
                return new Vector3(a.x + punch.x * k, a.y + punch.y * k, a.z + punch.z * k);
            });

        // Random offsets on x and y that fade out; ends back on the start position.
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true) =>
            Around(target, () => target.position, v => target.position = v, duration, (a, t) => new Vector3(
                a.x + (float)(shakeRandom.NextDouble() * 2 - 1) * strength * (1 - t),
                a.y + (float)(shakeRandom.NextDouble() * 2 - 1) * strength * (1 - t), a.z));

        /// <summary>
        /// DOShakePosition also runs through here and ignores vibrato, randomness, snapping and
        /// fadeOut: it picks new offsets every frame, and they always die out, whereas in DOTween
        /// fadeOut false keeps full strength to the end.
        /// </summary>
        static Tweener Around(Transform t, Func<Vector3> getter, Action<Vector3> setter, float duration, Func<Vector3, float, Vector3> around) =>
            Tweener.Create(getter, setter, Vector3.zero, duration, (a, b, p) => p >= 1f ? a : around(a, p), t).SetEase(Ease.Linear);

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        public static int DOComplete(this Component target, bool withCallbacks = false) =>
            TweenManager.Each(target, t => t.Complete());
    }
}
