// Stand-in for DOTween's DG.Tweening.Tween (no DOTween here): time, delay, loops and completion shared by Tweener and Sequence.
using System;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal const double Eps = 1e-5;

        internal object target, id;
        internal double delay, duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool active = true, started, nested;

        internal double FullDuration => delay + duration * Math.Max(loops, 1);

        internal virtual void Startup() { }

        // p is the position inside the current loop, 0..1 (already flipped for yoyo).
        internal abstract void Apply(float p);

        // Moves the tween to the given time since it began (delay included) and renders it.
        internal void Goto(double time)
        {
            if (!active) return;
            elapsed = time;
            double t = time - delay;
            if (t < -Eps) return;
            if (!started)
            {
                started = true;
                Startup();
            }
            if (loops >= 0 && t >= duration * Math.Max(loops, 1) - Eps)
            {
                Render(Math.Max(loops, 1) - 1, 1f);
                if (!active) return;
                active = false;
                onComplete?.Invoke();
                return;
            }
            if (duration <= 0)
            {
                Render(0, 1f);
                return;
            }
            int loop = (int)(Math.Max(t, 0) / duration);
            Render(loop, (float)((Math.Max(t, 0) - loop * duration) / duration));
        }

        void Render(int loop, float p)
        {
            if (loopType == LoopType.Yoyo && loop % 2 == 1) p = 1f - p;
            Apply(p);
        }

        internal virtual void KillNow()
        {
            active = false;
        }

        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete) Complete();
            if (active) KillNow();
        }

        public void Complete()
        {
            if (!active) return;
            if (loops < 0) loops = 1;
            Goto(FullDuration);
        }
    }
}
