// Stand-in for the Appodeal Unity plug-in (AppodealAds.Unity.Api.Appodeal and its listener
// interfaces): ads load on the next frame and play through the listener's callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded(bool precache);
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(double amount, string name);
        void onRewardedVideoClosed(bool finished);
    }

    public interface IInterstitialAdListener
    {
        void onInterstitialLoaded(bool isPrecache);
        void onInterstitialFailedToLoad();
        void onInterstitialShown();
        void onInterstitialClosed();
        void onInterstitialClicked();
    }
}

namespace AppodealAds.Unity.Api
{
    using AppodealAds.Unity.Common;

    /// <summary>
    /// The ad network: cache, isLoaded, show, auto-cache; banners print.
    /// </summary>
    public static class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int REWARDED_VIDEO = 2;
        public const int BANNER = 4;
        public const int BANNER_BOTTOM = 8;
        public const int BANNER_TOP = 16;

        private static readonly HashSet<int> _autoCache = new HashSet<int>();
        private static readonly HashSet<int> _loaded = new HashSet<int>();
        private static IRewardedVideoAdListener _video;
        private static IInterstitialAdListener _interstitial;

        public static void setAutoCache(int adTypes, bool autoCache)
        {
            if (autoCache)
            {
                // The whole adTypes value is one key in this stub, so a combined value such as
                // INTERSTITIAL | REWARDED_VIDEO turns on neither type for initialize or show,
                // unlike the plug-in, which reads the bits.
                _autoCache.Add(adTypes);
            }
            else
            {
                _autoCache.Remove(adTypes);
            }
        }

        public static void setTabletBanners(bool value) => Print("setTabletBanners", value);

        public static void setBannerAnimation(bool value) => Print("setBannerAnimation", value);

        public static void setBannerBackground(bool value) => Print("setBannerBackground", value);

        public static void disableLocationPermissionCheck() => Print("disableLocationPermissionCheck");

        public static void disableNetwork(string network) => Print("disableNetwork", network);

        public static void onResume() => Print("onResume");

        /// <summary>
        /// Starts loading the fullscreen types that have auto-cache on.
        /// </summary>
        public static void initialize(string appKey, int adTypes)
        {
            Print("initialize", appKey, adTypes);
            foreach (var type in new[] {INTERSTITIAL, REWARDED_VIDEO})
            {
                if ((adTypes & type) != 0 && _autoCache.Contains(type))
                {
                    cache(type);
                }
            }
        }

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) => _video = listener;

        public static void setInterstitialCallbacks(IInterstitialAdListener listener) => _interstitial = listener;

        /// <summary>
        /// Loads on the next frame (fails offline) and calls the loaded callback.
        /// </summary>
        public static void cache(int adTypes)
        {
            Print("cache", adTypes);
            Player.NextFrame(() =>
            {
                bool ok = Application.internetReachability != NetworkReachability.NotReachable;
                if (ok)
                {
                    _loaded.Add(adTypes);
                }
                if (adTypes == REWARDED_VIDEO)
                {
                    if (ok) _video?.onRewardedVideoLoaded(false); else _video?.onRewardedVideoFailedToLoad();
                }
                else if (adTypes == INTERSTITIAL)
                {
                    if (ok) _interstitial?.onInterstitialLoaded(false); else _interstitial?.onInterstitialFailedToLoad();
                }
            });
        }

        public static bool isLoaded(int adTypes) => _loaded.Contains(adTypes);

        /// <summary>
        /// Plays a loaded ad on the next frame through the callbacks; a banner only prints.
        /// </summary>
        public static void show(int adTypes)
        {
            Print("show", adTypes);
            if (!_loaded.Remove(adTypes))
            {
                return;
            }
            // A rewarded video reports shown, finished (with a fixed amount of 1) and closed one
            // after another on the next frame, where the plug-in calls them as the user watches
            // and closes the ad.
            Player.NextFrame(() =>
            {
                if (adTypes == REWARDED_VIDEO)
                {
                    _video?.onRewardedVideoShown();
                    _video?.onRewardedVideoFinished(1, "reward");
                    _video?.onRewardedVideoClosed(true);
                }
                else
                {
                    _interstitial?.onInterstitialShown();
                    _interstitial?.onInterstitialClosed();
                }
                if (_autoCache.Contains(adTypes))
                {
                    cache(adTypes);
                }
            });
        }

        public static void hide(int adTypes) => Print("hide", adTypes);

        private static void Print(string method, params object[] args)
        {
            Console.WriteLine("[Appodeal] " + method + "(" + string.Join(", ", args) + ")");
        }
    }
}
