// Stand-in for the Google Mobile Ads plug-in's rewarded video (GoogleMobileAds.Api.RewardBasedVideoAd):
// there is no ad network here. A request loads at once (a frame later); a shown video plays to its
// end: the next frame it gives its reward and closes.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    /// <summary>The reward a watched video gives.</summary>
    public class Reward : EventArgs
    {
    }

    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd instance;
        private bool loaded;

        public static RewardBasedVideoAd Instance => instance ?? (instance = new RewardBasedVideoAd());

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Engine.Post(() =>
            {
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Debug.Log("[ads] rewarded video played");
            Engine.Post(() =>
            {
                OnAdRewarded?.Invoke(this, new Reward());
                OnAdClosed?.Invoke(this, EventArgs.Empty);
            });
        }
    }
}
