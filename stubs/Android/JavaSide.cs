// Stand-in for the Java side of the Android player: com.unity3d.player.UnityPlayer with the ad
// proxy of its activity, sdk.Analytics, sdk.CrashReportHandler and sdk.push.local.PushManager.
// Ad objects report their state back to the "ADSDK" object with UnitySendMessage.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// The Java classes that the scripts reach, by name.
    /// </summary>
    internal static class JavaSide
    {
        private static readonly Dictionary<string, JavaObject> _classes = new Dictionary<string, JavaObject>();

        internal static JavaObject Class(string name)
        {
            if (!_classes.TryGetValue(name, out var java))
            {
                java = _classes[name] = Create(name);
            }
            return java;
        }

        private static JavaObject Create(string name)
        {
            switch (name)
            {
                case "com.unity3d.player.UnityPlayer":
                    return new JavaObject(name)
                        .SetField("currentActivity", new JavaObject("com.unity3d.player.UnityPlayerActivity").SetField("proxy", Proxy()))
                        .Method("UnitySendMessage", args => SendMessage((string) args[0], (string) args[1], (string) args[2]));
                case "sdk.Analytics":
                    return new JavaObject(name).Method("sendConversion").Method("sendEvent").Method("sendEventJson");
                case "sdk.CrashReportHandler":
                    return new JavaObject(name).Method("sendCrash");
                case "sdk.push.local.PushManager":
                    return new JavaObject(name).Method("startPush").Method("stopPush").Method("stopAll");
                default:
                    throw new AndroidJavaException("java.lang.ClassNotFoundException: " + name);
            }
        }

        /// <summary>
        /// Queues a message that the next frame delivers with SendMessage.
        /// </summary>
        internal static void SendMessage(string objectName, string method, string message)
        {
            Player.NextFrame(() =>
            {
                var target = GameObject.Find(objectName);
                if (target == null)
                {
                    Debug.Log("UnitySendMessage: object " + objectName + " not found");
                    return;
                }
                target.SendMessage(method, message);
            });
        }

        private static JavaObject Proxy()
        {
            var native = new JavaObject("sdk.ads.NativeAd")
                .Method("loadMore").Method("getTotalCount", args => 0).Method("getCurrentJSON", args => string.Empty)
                .Method("getCurrentIndex", args => -1).Method("sendClick").Method("sendImpression").Method("clean")
                .Method("isPackageExists", args => false);
            return new JavaObject("sdk.ads.AdProxy")
                .Method("initVideo", args => FullscreenAd("sdk.ads.Video", "VIDEO", "REWARD"))
                .Method("initInterstitial", args => FullscreenAd("sdk.ads.Interstitial", "INTERSTITIAL", "SHOWED"))
                .Method("initBanner", args => new JavaObject("sdk.ads.Banner").Method("show").Method("hide").Method("destroy")
                    .Method("getBannerHeightPX", a => 0))
                .SetField("nativeAd", native)
                .Method("showAppwall");
        }

        /// <summary>
        /// A video or interstitial: loads once made and on preloadAd (READY, or FAIL offline), and
        /// reports the end of showAd.
        /// </summary>
        private static JavaObject FullscreenAd(string className, string receiver, string shown)
        {
            void Report(string state) => SendMessage("ADSDK", receiver, state);
            void Load() => Report(Application.internetReachability == NetworkReachability.NotReachable ? "FAIL" : "READY");
            Load();
            return new JavaObject(className)
                .Method("preloadAd", args => Load())
                .Method("showAd", args => Report(shown));
        }
    }
}
