// Stand-in for DOTween's internal update loop (no DOTween here): advances every running tween once per engine frame.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenManager
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static bool hooked;

        internal static void Add(Tween t)
        {
            if (!hooked)
            {
                hooked = true;
                EngineLoop.OnFrame += Update;
            }
            tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        // A tween whose target was destroyed is killed silently.
        internal static bool TargetGone(Tween t)
        {
            return t.target is UnityEngine.Object o && o == null;
        }

        // An exception from a setter or callback kills that tween only; the first one is rethrown after the step
        // so the engine reports it.
        static void Update()
        {
            double dt = Time.deltaTime;
            System.Exception error = null;
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || t.nested) continue;
                try
                {
                    if (TargetGone(t)) t.KillNow();
                    else t.Goto(t.elapsed + dt);
                }
                catch (System.Exception e)
                {
                    t.KillNow();
                    if (error == null) error = e;
                    else Debug.LogException(e);
                }
            }
            tweens.RemoveAll(t => !t.active || t.nested);
            if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
        }

        internal static int Each(object targetOrId, System.Action<Tween> action)
        {
            int n = 0;
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || t.nested) continue;
                if (ReferenceEquals(t.target, targetOrId) || (t.id != null && t.id.Equals(targetOrId)))
                {
                    action(t);
                    n++;
                }
            }
            return n;
        }
    }
}
