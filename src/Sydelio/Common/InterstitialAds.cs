/*
 * Runs one AdMob interstitial for AdsService. LoadAd destroys any previous ad and requests a new
 * one, AdReady is true only once that ad reports it has loaded, and ShowAd displays it. The ad's
 * loaded and closed events go back to the base as OnAdLoaded and OnAdFinished(true), so closing
 * the ad always counts as finished.
 */
using System;
using GoogleMobileAds.Api;

namespace Sydelio.Common
{
    /// <summary>
    /// The full-screen interstitial (AdMob): an ad is used once, then a new one is loaded.
    /// </summary>
    public class InterstitialAds : AdsService<InterstitialAds>
    {
        // AdMob's published sample unit, which serves test ads only.
        private const string AdUnitId = "ca-app-pub-3940256099942544/1033173712";

        private InterstitialAd interstitial;

        private void OnDestroy()
        {
            Release();
        }

        protected override void LoadAd()
        {
            // Each load builds a fresh InterstitialAd. Releasing first unhooks and destroys the
            // old one, so only the current ad calls back into this service.
            Release();
            interstitial = new InterstitialAd(AdUnitId);
            interstitial.OnAdLoaded += HandleAdLoaded;
            interstitial.OnAdClosed += HandleAdClosed;
            interstitial.LoadAd(new AdRequest());
        }

        protected override bool AdReady()
        {
            return interstitial != null && interstitial.IsLoaded();
        }

        protected override void ShowAd()
        {
            // Expects a loaded ad: interstitial is null before the first LoadAd and after
            // OnDestroy.
            interstitial.Show();
        }

        private void Release()
        {
            if (interstitial == null)
                return;
            interstitial.OnAdLoaded -= HandleAdLoaded;
            interstitial.OnAdClosed -= HandleAdClosed;
            interstitial.Destroy();
            interstitial = null;
        }

        private void HandleAdLoaded(object sender, EventArgs args)
        {
            OnAdLoaded();
        }

        private void HandleAdClosed(object sender, EventArgs args)
        {
            OnAdFinished(true);
        }
    }
}
