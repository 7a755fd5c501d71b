/*
 * Loads ads from an AdRequest and reports either a failure or a loaded custom native template ad
 * through events.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    using UnityEngine;

    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
