// Stand-in for DOTween's DG.Tweening.Sequence (no DOTween here): children play one after another (Append) or together (Join); intervals and callbacks at their times.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            public double at;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        readonly List<Item> items = new List<Item>();
        double lastStart;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        public Sequence Append(Tween t)
        {
            lastStart = duration;
            return Add(duration, t);
        }

        public Sequence Join(Tween t)
        {
            return Add(lastStart, t);
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add(new Item { at = duration, callback = callback });
            return this;
        }

        Sequence Add(double at, Tween t)
        {
            t.nested = true;
            TweenManager.Remove(t);
            items.Add(new Item { at = at, tween = t });
            duration = Math.Max(duration, at + t.FullDuration);
            return this;
        }

        /// <summary>
        /// The sequence's own ease is never applied, so SetEase on a Sequence does nothing here;
        /// DOTween eases the whole timeline.
        /// </summary>
        internal override void Apply(float p)
        {
            double local = p >= 1f ? duration : p * duration;
            foreach (var it in items.ToArray())
            {
                if (!active) return;
                if (local < it.at - Eps) continue;
                if (it.callback != null)
                {
                    // Callbacks fire once only, even across loops; DOTween fires them on each
                    // loop.
                    if (it.fired) continue;
                    it.fired = true;
                    it.callback();
                }
                else if (TweenManager.TargetGone(it.tween))
                {
                    it.tween.KillNow();
                }
                else
                {
                    it.tween.Goto(local - it.at);
                }
            }
        }

        internal override void KillNow()
        {
            base.KillNow();
            foreach (var it in items)
            {
                it.tween?.KillNow();
            }
        }
    }
}
