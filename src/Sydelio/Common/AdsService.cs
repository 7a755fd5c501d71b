using System;
using System.Collections;
using UnityEngine;

namespace Sydelio.Common
{
    /// <summary>
    /// One kind of ad (IAds) over the ad network: keeps an ad loaded, and shows it after delayOpen
    /// seconds, waiting for a load still running; the callback runs delayAction seconds after the ad
    /// closes. Delays are in real time, as the game may be paused behind the ad. One ad shows at a
    /// time.
    /// </summary>
    public abstract class AdsService<T> : MonoService<T>, IAds where T : MonoBehaviour
    {
        /// <summary>
        /// Seconds a show waits for an ad that is still loading.
        /// </summary>
        private const float LoadTimeout = 10f;

        private bool requesting;
        private bool closed;
        private bool completed;
        private bool isShowing;
        private Coroutine showing;

        public override void OnAwake()
        {
            Request();
        }

        #region IAds

        public void Request()
        {
            if (requesting || IsLoaded())
                return;
            requesting = true;
            LoadAd();
        }

        /// <summary>
        /// Stops a show that is waiting or running; its callbacks are dropped.
        /// </summary>
        public void Close()
        {
            if (isShowing && showing != null)
                StopCoroutine(showing);
            isShowing = false;
            showing = null;
        }

        public void Show(string position, Action onAdCompleted, Action onSkipOrFailed, double delayOpen, double delayAction)
        {
            if (isShowing)
            {
                Utilities.Log(string.Format("[Ads] {0}: another ad is showing", position));
                onSkipOrFailed?.Invoke();
                return;
            }
            isShowing = true;
            showing = StartCoroutine(IEShow(onAdCompleted, onSkipOrFailed, delayOpen, delayAction));
        }

        public bool IsLoaded(bool logIfNotLoaded = false)
        {
            var loaded = AdReady();
            if (!loaded && logIfNotLoaded)
            {
                Utilities.Log(string.Format("[Ads] {0} not loaded", GetType().Name));
            }
            return loaded;
        }

        public bool IsRequesting()
        {
            return requesting;
        }

        #endregion

        private IEnumerator IEShow(Action onAdCompleted, Action onSkipOrFailed, double delayOpen, double delayAction)
        {
            if (delayOpen > 0)
                yield return new WaitForSecondsRealtime((float) delayOpen);

            if (!IsLoaded())
            {
                Request();
                var until = Time.realtimeSinceStartup + LoadTimeout;
                while (IsRequesting() && Time.realtimeSinceStartup < until)
                    yield return null;
                requesting = false;
            }

            var shown = IsLoaded(true);
            if (shown)
            {
                closed = false;
                completed = false;
                ShowAd();
                while (!closed)
                    yield return null;
            }

            if (delayAction > 0)
                yield return new WaitForSecondsRealtime((float) delayAction);

            isShowing = false;
            showing = null;
            Request();
            if (shown && completed)
                onAdCompleted?.Invoke();
            else
                onSkipOrFailed?.Invoke();
        }

        #region Network

        /// <summary>
        /// Asks the network for an ad; the subclass calls OnAdLoaded when it has come.
        /// </summary>
        protected abstract void LoadAd();

        protected abstract bool AdReady();

        /// <summary>
        /// Shows the loaded ad; the subclass calls OnAdFinished when it has closed.
        /// </summary>
        protected abstract void ShowAd();

        protected void OnAdLoaded()
        {
            requesting = false;
        }

        /// <summary>
        /// completed: the player earned what the ad offers (a rewarded video watched to its end, an
        /// interstitial closed).
        /// </summary>
        protected void OnAdFinished(bool completed)
        {
            this.completed = completed;
            closed = true;
        }

        #endregion
    }
}
