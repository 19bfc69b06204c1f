/*
 * Contract for a native ad loader: callers pass an AdRequest to LoadAd, and the result arrives as
 * a custom-template-loaded event or a failure event.
 */
using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        void LoadAd(AdRequest request);
    }
}
