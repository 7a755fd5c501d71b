// Stand-in for the Google Mobile Ads plug-in's interstitial (GoogleMobileAds.Api.InterstitialAd):
// there is no ad network here. A request loads at once (a frame later); showing the ad writes one
// log line and the ad closes the next frame.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;
        private bool destroyed;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request)
        {
            Engine.Post(() =>
            {
                if (destroyed)
                {
                    return;
                }
                loaded = true;
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded() => loaded && !destroyed;

        public void Show()
        {
            if (!IsLoaded())
            {
                return;
            }
            loaded = false;
            Debug.Log($"[ads] interstitial shown ({adUnitId})");
            Engine.Post(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }

        public void Destroy()
        {
            destroyed = true;
            loaded = false;
        }
    }
}
