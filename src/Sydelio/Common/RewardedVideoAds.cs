/*
 * Runs AdMob's rewarded video for AdsService through the SDK's single shared instance. That
 * instance is hooked once in Awake and unhooked in OnDestroy, not rebuilt for each load. ShowAd
 * clears rewarded, the reward event sets it, and the close event passes it to OnAdFinished, so the
 * result is true only when the reward came before the ad closed.
 */
using System;
using GoogleMobileAds.Api;

namespace Sydelio.Common
{
    /// <summary>
    /// The rewarded video (AdMob): completed once the network reports the reward.
    /// </summary>
    public class RewardedVideoAds : AdsService<RewardedVideoAds>
    {
        // AdMob's published sample unit, which serves test ads only.
        private const string AdUnitId = "ca-app-pub-3940256099942544/5224354917";

        private RewardBasedVideoAd video;
        private bool rewarded;

        private void Awake()
        {
            video = RewardBasedVideoAd.Instance;
            video.OnAdLoaded += HandleAdLoaded;
            video.OnAdRewarded += HandleAdRewarded;
            video.OnAdClosed += HandleAdClosed;
        }

        private void OnDestroy()
        {
            video.OnAdLoaded -= HandleAdLoaded;
            video.OnAdRewarded -= HandleAdRewarded;
            video.OnAdClosed -= HandleAdClosed;
        }

        protected override void LoadAd()
        {
            video.LoadAd(new AdRequest(), AdUnitId);
        }

        protected override bool AdReady()
        {
            return video.IsLoaded();
        }

        protected override void ShowAd()
        {
            // Cleared for each showing, so a reward from an earlier showing can't count for this
            // one.
            rewarded = false;
            video.Show();
        }

        private void HandleAdLoaded(object sender, EventArgs args)
        {
            OnAdLoaded();
        }

        private void HandleAdRewarded(object sender, Reward reward)
        {
            rewarded = true;
        }

        private void HandleAdClosed(object sender, EventArgs args)
        {
            OnAdFinished(rewarded);
        }
    }
}
