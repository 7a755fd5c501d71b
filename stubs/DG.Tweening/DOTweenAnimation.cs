// Stand-in for DOTween Pro's DOTweenAnimation (DG.Tweening): a tween set up in the inspector that moves,
// rotates, scales or fades its own object; it plays on Start when autoPlay is set, or on DOPlay.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public enum AnimationType
        {
            LocalMove,
            Rotate,
            Scale,
            Fade
        }

        public AnimationType animationType = AnimationType.LocalMove;
        /// <summary>The end local position, euler angles or local scale (LocalMove, Rotate, Scale).</summary>
        public Vector3 endValueV3;
        /// <summary>The end alpha (Fade) of the Image or SpriteRenderer on this object.</summary>
        public float endValueFloat;
        /// <summary>The end value is added to the value at play time.</summary>
        public bool isRelative;
        public float duration = 1;
        public float delay;
        public Ease easeType = Ease.OutQuad;
        public int loops = 1;
        public LoopType loopType = LoopType.Restart;
        public bool isIndependentUpdate;
        public bool autoPlay = true;

        private Tween tween;

        private void Start()
        {
            if (autoPlay)
            {
                DOPlay();
            }
        }

        /// <summary>Starts the tween, unless it is already playing.</summary>
        public void DOPlay()
        {
            if (tween != null && tween.IsActive)
            {
                return;
            }
            tween = Create();
            tween?.SetEase(easeType).SetLoops(loops, loopType).SetDelay(delay).SetUpdate(isIndependentUpdate);
        }

        /// <summary>Stops the tween where it stands.</summary>
        public void DOKill()
        {
            tween?.Kill(false);
            tween = null;
        }

        private Tween Create()
        {
            Transform t = transform;
            switch (animationType)
            {
                case AnimationType.LocalMove:
                    Vector3 move = isRelative ? t.localPosition + endValueV3 : endValueV3;
                    return ShortcutExtensions.To(t, () => t.localPosition, v => t.localPosition = v, move, duration, ShortcutExtensions.LerpVector);
                case AnimationType.Rotate:
                    return t.DORotate(endValueV3, duration, isRelative ? RotateMode.LocalAxisAdd : RotateMode.FastBeyond360);
                case AnimationType.Scale:
                    Vector3 scale = isRelative ? t.localScale + endValueV3 : endValueV3;
                    return ShortcutExtensions.To(t, () => t.localScale, v => t.localScale = v, scale, duration, ShortcutExtensions.LerpVector);
                default:
                    if (GetComponent<Image>() is Image image)
                    {
                        return image.DOFade(isRelative ? image.color.a + endValueFloat : endValueFloat, duration);
                    }
                    if (GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
                    {
                        return sprite.DOFade(isRelative ? sprite.color.a + endValueFloat : endValueFloat, duration);
                    }
                    Debug.LogWarning($"DOTweenAnimation on '{name}' fades, but the object has no Image or SpriteRenderer.");
                    return null;
            }
        }
    }
}
