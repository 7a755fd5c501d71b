// Stand-in for the DOTween plug-in (DG.Tweening): Tween, the base of every tween. It takes its start
// value when it starts (after any delay), then runs its loops on the frame loop (see TweenRunner).
using System;
using UnityEngine;

namespace DG.Tweening
{
    public abstract class Tween
    {
        private const float Epsilon = 1e-5f;

        internal readonly UnityEngine.Object target;
        internal readonly float duration;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal bool isIndependentUpdate;
        internal TweenCallback onComplete;
        internal TweenCallback onUpdate;

        private readonly Action begin;
        private readonly Action<float> apply;
        private bool started;
        private int completedLoops;
        private float elapsed;

        internal bool IsActive { get; private set; } = true;

        internal Tween(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
        {
            this.target = target;
            this.duration = Math.Max(0, duration);
            this.begin = begin;
            this.apply = apply;
        }

        private bool TargetGone => !ReferenceEquals(target, null) && target == null;

        /// <summary>Advances one frame; returns false once the tween is over (completed, killed or its target destroyed).</summary>
        internal bool Step()
        {
            if (!IsActive)
            {
                return false;
            }
            if (TargetGone)
            {
                IsActive = false;
                return false;
            }
            float dt = isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
            if (delay > 0)
            {
                delay -= dt;
                if (delay > 0)
                {
                    return true;
                }
                dt = -delay;
                delay = 0;
            }
            Start();
            elapsed += dt;
            int total = loops < 0 ? -1 : Math.Max(1, loops);
            if (duration <= 0)
            {
                Finish(total < 0 ? 1 : total);
                return false;
            }
            while (elapsed >= duration - Epsilon)
            {
                if (total >= 0 && completedLoops + 1 >= total)
                {
                    Finish(total);
                    return false;
                }
                elapsed = Math.Max(0, elapsed - duration);
                completedLoops++;
            }
            apply(Position(completedLoops, elapsed / duration));
            Invoke(onUpdate);
            return IsActive;
        }

        /// <summary>Stops the tween; when complete is true it first jumps to its end and runs OnComplete.</summary>
        internal void Kill(bool complete)
        {
            if (!IsActive)
            {
                return;
            }
            if (complete && !TargetGone)
            {
                Start();
                Finish(loops < 0 ? completedLoops + 1 : Math.Max(1, loops));
            }
            IsActive = false;
        }

        private void Start()
        {
            if (!started)
            {
                started = true;
                begin();
            }
        }

        private void Finish(int loopCount)
        {
            IsActive = false;
            apply(Position(loopCount - 1, 1));
            Invoke(onUpdate);
            Invoke(onComplete);
        }

        // Where the value stands, 0 at the start value and 1 at the end value, in loop k at fraction f.
        private float Position(int k, float f)
        {
            switch (loopType)
            {
                case LoopType.Yoyo:
                    return k % 2 == 0 ? f : 1 - f;
                case LoopType.Incremental:
                    return k + f;
                default:
                    return f;
            }
        }

        private static void Invoke(TweenCallback callback)
        {
            if (callback == null)
            {
                return;
            }
            try
            {
                callback();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
