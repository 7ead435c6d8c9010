/*
 * Builds and caches the native SDK ad providers. The constructor creates a GameObject with an
 * AdSDKListener that every provider shares for callbacks and coroutines, and reads the proxy
 * object from the current Android activity. It then eagerly creates the video and interstitial
 * providers whose autopreload bit is set. Each accessor builds its provider on first use and
 * returns that same one afterwards.
 */
using Advertising.AdSDK;
using Advertising.Enums;
using Advertising.Interfaces;
using Extentons.Utils;
using UnityEngine;

namespace Advertising.Controllers
{
    public class AdSDKController : IAdvertiseController
    {
        private readonly AdSDKListener _sdkListener;
        private readonly AndroidJavaObject _proxy;

        private IAdvertiseProvider _videoAd;
        private IAdvertiseProvider _interstitalAd;
        private IBannerProvider _bannerAd;
        private INativeProvider _nativeAd;

        private bool _autoPreloadVideo;
        private bool _autoPreloadInterstitial;

        public AdSDKController(int autopreload)
        {
            GameObject sdkObject = new GameObject();
            _sdkListener = sdkObject.AddComponent<AdSDKListener>();

            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            _proxy = unityActivity.Get<AndroidJavaObject>("proxy");

            // The handler is built with the listener and not kept in a field.
            new CrashHandler(_sdkListener);

            // The flags are read here, before any provider exists, because providers take their
            // autopreload value at construction. With autopreload 2 only the video bit is set, so
            // a later Interstitial() builds a provider with autopreload off.
            if ((autopreload & AutoPreload.Video) > 0)
            {
                Debug.Log("AAAA VIDEOADS");
                _autoPreloadVideo = true;
                Video();
            }

            if ((autopreload & AutoPreload.Interstitial) > 0)
            {
                Debug.Log("AAAAa");
                _autoPreloadInterstitial = true;
                Interstitial();
            }
        }

        public IAdvertiseProvider Video()
        {
            if (_videoAd != null) return _videoAd;

            return _videoAd = new AdSDKVideoProvider(_proxy, _sdkListener, _autoPreloadVideo);
        }

        public IAdvertiseProvider Interstitial()
        {
            if (_interstitalAd != null) return _interstitalAd;

            return _interstitalAd = new AdSDKInterstitialProvider(_proxy, _sdkListener, _autoPreloadInterstitial);
        }

        public IBannerProvider Banner()
        {
            if (_bannerAd != null) return _bannerAd;

            return _bannerAd = new AdSDKBannerProvider(_proxy);
        }

        public INativeProvider Native()
        {
            if (_nativeAd != null) return _nativeAd;

            return _nativeAd = new AdSDKNativeProvider(_proxy);
        }

        public void showAppwall(string title)
        {
            _proxy.CallStatic("showAppwall", title);
        }
    }
}
