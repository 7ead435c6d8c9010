/*
 * Sets up Appodeal and caches its providers. The constructor turns the autopreload bits into
 * per-type auto-caching and always auto-caches banners. It also configures banner display, turns
 * off one ad network by name, and initializes the SDK for interstitial, rewarded video and banner.
 * It registers the shared AppodealListener for both fullscreen callback sets, then creates all
 * three providers at once so their handlers are on the listener before any callback arrives.
 * Native ads are not offered and throw NotSupportedException.
 */
using System;
using Advertising.AppoD;
using Advertising.Enums;
using Advertising.Interfaces;
using AppodealAds.Unity.Api;
using UnityEngine;

namespace Advertising.Controllers
{
    public class AppodealController : IAdvertiseController
    {
        private readonly AppodealListener _sdkListener;

        private IAdvertiseProvider _videoAd;
        private IAdvertiseProvider _interstitalAd;
        private IBannerProvider _bannerAd;

        private bool _autoPreloadVideo;
        private bool _autoPreloadInterstitial;

        public AppodealController(string key, int autopreload)
        {
            var sdkObject = new GameObject();
            _sdkListener = sdkObject.AddComponent<AppodealListener>();

            // Example: autopreload 3 has both bits, so both types auto-cache and both providers
            // turn away manual Preload calls.
            _autoPreloadVideo = (autopreload & AutoPreload.Video) > 0;
            _autoPreloadInterstitial = (autopreload & AutoPreload.Interstitial) > 0;

            Appodeal.setAutoCache(Appodeal.REWARDED_VIDEO, _autoPreloadVideo);
            Appodeal.setAutoCache(Appodeal.INTERSTITIAL, _autoPreloadInterstitial);
            Appodeal.setAutoCache(Appodeal.BANNER, true);
            Appodeal.setTabletBanners(true);
            Appodeal.setBannerAnimation(false);
            Appodeal.setBannerBackground(false);
            Appodeal.disableLocationPermissionCheck();
            Appodeal.disableNetwork("yandex");
            Appodeal.initialize(key, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO | Appodeal.BANNER);
            Appodeal.setRewardedVideoCallbacks(_sdkListener);
            Appodeal.setInterstitialCallbacks(_sdkListener);

            Video();
            Interstitial();
            Banner();
        }

        public IAdvertiseProvider Video()
        {
            return _videoAd ?? (_videoAd = new AppodealRewardedVideoProvider(_sdkListener, _autoPreloadVideo));
        }

        public IAdvertiseProvider Interstitial()
        {
            return _interstitalAd ?? (_interstitalAd = new AppodealInterstitialProvider(_sdkListener, _autoPreloadInterstitial));
        }

        public IBannerProvider Banner()
        {
            return _bannerAd ?? (_bannerAd = new AppodealBannerProvider());
        }

        public INativeProvider Native()
        {
            throw new NotSupportedException();
        }
    }
}
