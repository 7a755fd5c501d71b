// Stand-in for the DOTween plug-in (DG.Tweening): the chained settings of a tween (ease, loops,
// callbacks, independent update, delay).
namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        /// <summary>Kept for reading only: every ease runs linearly in this stand-in.</summary>
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        /// <summary>Runs the tween loops times (-1: forever); Yoyo goes back and forth, Restart jumps back, Incremental carries on.</summary>
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        /// <summary>Runs once when the tween reaches its end (never for an infinite loop, unless it is killed with complete).</summary>
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>Runs after every step that sets the value.</summary>
        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onUpdate = action;
            return t;
        }

        /// <summary>True: the tween runs on Time.unscaledDeltaTime, so Time.timeScale does not slow or stop it.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            t.isIndependentUpdate = isIndependentUpdate;
            return t;
        }

        /// <summary>Waits delay seconds before the tween takes its start value and runs.</summary>
        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }
    }
}
