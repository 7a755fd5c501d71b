// Stand-in for the DOTween plug-in (DG.Tweening): Tweener, a tween of one value of one target, made by
// the DO... shortcuts.
using System;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        internal Tweener(UnityEngine.Object target, float duration, Action begin, Action<float> apply)
            : base(target, duration, begin, apply)
        {
        }
    }
}
