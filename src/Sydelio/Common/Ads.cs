using System;

namespace Sydelio.Common
{
    /// <summary>
    /// The game's entry to its ads: a rewarded video, or an interstitial shown by chance.
    /// </summary>
    public static class Ads
    {
        /// <summary>
        /// onCompleted runs when the video was watched to its end, onSkipOrFailed when it was
        /// skipped or no video could be shown.
        /// </summary>
        public static void ShowRewardVideo(string placement, Action onCompleted, Action onSkipOrFailed = null, double delayOpen = 0d, double delayAction = 0d)
        {
            RewardedVideoAds.Instance.Show(placement, onCompleted, onSkipOrFailed, delayOpen, delayAction);
        }

        /// <summary>
        /// Shows an interstitial with a chance of percent in 100, after delay seconds; callback runs
        /// once it has closed, or at once when none is shown.
        /// </summary>
        public static void ShowInterstitialWithPercent(int percent, string placement = "", Action callback = null, double delay = 0d)
        {
            if (!Utilities.GetDecision(percent))
            {
                callback?.Invoke();
                return;
            }
            InterstitialAds.Instance.Show(placement, callback, callback, delay, 0d);
        }
    }
}
