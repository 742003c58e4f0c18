// Stand-in for the tween library (namespace QuariNex.Tweening): tweens of a float that the host
// advances frame by frame.
using System;
using System.Collections.Generic;

namespace QuariNex.Tweening
{
    public enum Ease
    {
        OutQuad,
    }

    public class Tweener
    {
        private readonly Action<float> setter;
        private readonly float start, end, duration;
        private float elapsed;

        internal Tweener(Action<float> setter, float start, float end, float duration)
        {
            this.setter = setter;
            this.start = start;
            this.end = end;
            this.duration = duration;
        }

        /// <summary>OutQuad is the only ease, and every tween runs with it.</summary>
        public Tweener SetEase(Ease ease) => this;

        /// <summary>Every tween is dropped when it is done.</summary>
        public Tweener SetAutoKill(bool autoKillOnCompletion) => this;

        /// <summary>Sets the value for the time passed; true once the end is reached.</summary>
        internal bool Advance(float deltaTime)
        {
            elapsed += deltaTime;
            var t = Math.Min(elapsed / duration, 1f);
            setter(start + (end - start) * t * (2 - t));
            return t >= 1f;
        }
    }

    public static class DOTween
    {
        private static readonly List<Tweener> running = new List<Tweener>();

        /// <summary>Moves the value from the getter's value now to endValue over duration seconds.</summary>
        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            var tweener = new Tweener(setter, getter(), endValue, duration);
            running.Add(tweener);
            return tweener;
        }

        /// <summary>Advances every running tween by one frame; the host calls it each frame.</summary>
        public static void ManualUpdate(float deltaTime)
        {
            foreach (var tweener in running.ToArray())
            {
                if (tweener.Advance(deltaTime))
                {
                    running.Remove(tweener);
                }
            }
        }
    }
}
