// Stand-in for the ProCamera2D plug-in's camera component (Com.LuisPedroFonseca.ProCamera2D): it only
// changes the size of the Camera on its own game object, at once or eased over a duration.
using System.Collections;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : MonoBehaviour
    {
        private Coroutine resizing;

        /// <summary>The last ProCamera2D woken (set in Awake, cleared when it is destroyed).</summary>
        public static ProCamera2D Instance { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        private void OnDestroy()
        {
            if (ReferenceEquals(Instance, this))
            {
                Instance = null;
            }
        }

        /// <summary>
        /// Sets the Camera's orthographicSize to newSize: at once when duration is 0 (or the camera's
        /// object is inactive, so no coroutine can run), else eased over duration seconds of game time.
        /// A new call replaces a resize in progress.
        /// </summary>
        public void UpdateScreenSize(float newSize, float duration = 0f, EaseType easeType = EaseType.EaseInOut)
        {
            Camera cam = GetComponent<Camera>();
            if (cam == null)
            {
                return;
            }
            if (resizing != null)
            {
                StopCoroutine(resizing);
                resizing = null;
            }
            if (duration <= 0f || !gameObject.activeInHierarchy)
            {
                cam.orthographicSize = newSize;
                return;
            }
            resizing = StartCoroutine(Resize(cam, cam.orthographicSize, newSize, duration, easeType));
        }

        private IEnumerator Resize(Camera cam, float from, float to, float duration, EaseType easeType)
        {
            float elapsed = 0f;
            while (elapsed < duration)
            {
                yield return null;
                elapsed += Time.deltaTime;
                cam.orthographicSize = Mathf.Lerp(from, to, Ease(easeType, Mathf.Clamp01(elapsed / duration)));
            }
            resizing = null;
        }

        private static float Ease(EaseType easeType, float t)
        {
            switch (easeType)
            {
                case EaseType.EaseIn:
                    return t * t;
                case EaseType.EaseOut:
                    return 1f - (1f - t) * (1f - t);
                case EaseType.EaseInOut:
                    return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
                default:
                    return t;
            }
        }
    }
}
