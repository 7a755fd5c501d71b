// Stand-in for the DOTween plug-in (DG.Tweening): the tween list, stepped once a frame on
// Engine.FrameUpdated and emptied on Engine.Cleared.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal static class TweenRunner
    {
        private static readonly List<Tween> tweens = new List<Tween>();

        static TweenRunner()
        {
            Engine.FrameUpdated += Step;
            Engine.Cleared += tweens.Clear;
        }

        internal static T Add<T>(T tween) where T : Tween
        {
            tweens.Add(tween);
            return tween;
        }

        /// <summary>Kills the live tweens of a target (completing them first when complete is true); returns how many.</summary>
        internal static int Kill(object target, bool complete)
        {
            int count = 0;
            foreach (Tween t in tweens.ToArray())
            {
                if (t.IsActive && ReferenceEquals(t.target, target))
                {
                    t.Kill(complete);
                    count++;
                }
            }
            tweens.RemoveAll(t => !t.IsActive);
            return count;
        }

        // Tweens made during this step (in a callback) start on the next frame.
        private static void Step()
        {
            foreach (Tween t in tweens.ToArray())
            {
                t.Step();
            }
            tweens.RemoveAll(t => !t.IsActive);
        }
    }
}
