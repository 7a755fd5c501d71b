// Stand-in for the Google Mobile Ads plug-in's API types (GoogleMobileAds.Api) that the game's
// ad loader interface names: declarations only, no ads are requested or shown.
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>The event data sent when an ad fails to load.</summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    /// <summary>A request for an ad.</summary>
    public class AdRequest
    {
    }

    /// <summary>The event data sent when a custom native template ad has loaded.</summary>
    public class CustomNativeEventArgs : EventArgs
    {
    }
}
