/*
 * Drives the analytics, advertising, crash-report and local-push code and checks what each one
 * sends to the native side by searching the captured Output for the exact call lines it prints.
 * Tests that need the ad listener, splash or canvas boot the project context through Project. The
 * others build their controllers directly. Ad results arrive on later frames, so they are awaited
 * with Until, which pumps player frames and fails the test if the condition is not met in time.
 * Bridge and Probe let a fullscreen provider be driven one state string at a time without the
 * native bridge.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Advertising;
using Advertising.AdSDK;
using Advertising.AppoD;
using Advertising.Controllers;
using Advertising.Enums;
using Analytics;
using Analytics.Providers;
using Extentons.Advertising;
using Extentons.Bridge;
using Push.Local;
using UnityEngine;
using Xunit;
using Zenject;

namespace Tests
{
    /// <summary>
    /// Analytics, ads, crash reports and pushes through the project's own classes and the device
    /// stand-ins, in one world: the project context that the start builds (its ad listener is one
    /// per process).
    /// </summary>
    public class DeviceTests : World
    {
        /// <summary>
        /// Makes sure at least one Canvas exists before the project context is booted, and reuses
        /// any Canvas already in the scene instead of adding another; the project container is
        /// returned.
        /// </summary>
        private static DiContainer Project()
        {
            if (UnityEngine.Object.FindObjectOfType<Canvas>() == null)
            {
                new GameObject("Canvas").AddComponent<Canvas>();
            }
            return Example.Scenes.BootProjectContext().Container;
        }

        /// <summary>
        /// Pumps player frames until done returns true, with 30 as the limit passed to RunUntil; a
        /// false result fails the test at once.
        /// </summary>
        private static void Until(Func<bool> done)
        {
            Assert.True(Player.RunUntil(done, 30f));
        }

        [Fact]
        public void AnalyticsSendsJsonAndAConversionEveryThirdLaunch()
        {
            // The first two constructions only count launches, so no conversion call may appear
            // before the third one.
            new AnalyticsController();
            new AnalyticsController();
            Assert.DoesNotContain("sendConversion", Output);
            // The third construction sends the conversion and resets the stored conversions
            // counter to 0, so the count starts over.
            var analytics = new AnalyticsController();
            Assert.Contains("[Android] sdk.Analytics.sendConversion()", Output);
            Assert.Equal(0, PlayerPrefs.GetInt("conversions"));
            // The nested dictionary becomes a nested JSON object, and non-string values are
            // written as strings: the int 2 comes out as "2".
            analytics.SendEvent("lifetime", new Dictionary<string, object> {{"Menu", "1-9"}, {"ad", new Dictionary<string, object> {{"n", 2}}}});
            // An event with no parameters goes through sendEvent rather than sendEventJson.
            analytics.SendEvent("start");
            Assert.Contains("[Android] sdk.Analytics.sendEventJson(lifetime, {\"Menu\":\"1-9\",\"ad\":{\"n\":\"2\"}})", Output);
            Assert.Contains("[Android] sdk.Analytics.sendEvent(start)", Output);
            // The iOS provider logs the same kind of data as the event name followed by a braced
            // key=value list, not JSON.
            new IOSProvider().SendEventJson("lifetime", new Dictionary<string, object> {{"Solo", "1 min"}});
            Assert.Contains("[AppMetrica] lifetime {Solo=1 min}", Output);
        }

        [Fact]
        public void RewardedVideoThroughLoaderUnlocks()
        {
            // StartADS reports through its callback whether the reward was granted.
            var loader = Project().Resolve<Loader>();
            bool? unlocked = null;
            loader.StartADS(ok => unlocked = ok);
            // The callback fires on a later frame, so it is awaited instead of being read right
            // away.
            Until(() => unlocked.HasValue);
            Assert.True(unlocked);
            Assert.Contains("[Android] sdk.ads.Video.showAd()", Output);
            // Once the video has finished, the loader's own object is deactivated.
            Assert.False(loader.gameObject.activeSelf);
        }

        [Fact]
        public void InterstitialThroughFullScreenManagerShowsTheSplashAndReports()
        {
            var container = Project();
            var manager = container.Resolve<FullScreenManager>();
            var splash = container.Resolve<Splash>();
            // Only the first placement is kept: the impression event below carries "test", not
            // "ignored".
            manager.SetPlacement("test");
            manager.SetPlacement("ignored");
            // Preload accepts a null callback.
            manager.Preload(null);
            // ShowOrPreload is only called once the interstitial reports ready, so that it shows
            // the ad rather than preloading it.
            Until(() => container.Resolve<AdvertiseManager>().Controller.Interstitial().IsReady());
            manager.ShowOrPreload();
            // The splash is active right after the show request and turns inactive when the ad
            // completes.
            Assert.True(splash.gameObject.activeSelf);
            Until(() => !splash.gameObject.activeSelf);
            Assert.Contains("sdk.Analytics.sendEventJson(ad.impression.interstitial, {\"placement\":\"test\"})", Output);
            // After an ad has been shown, the interstitial goes back to Idle, not Ready.
            Assert.Equal(AdState.Idle, container.Resolve<AdvertiseManager>().Controller.Interstitial().GetState());
            // With the interstitial idle, ShowInterstitial does not bring the splash up again.
            manager.ShowInterstitial();
            Assert.False(splash.gameObject.activeSelf);
        }

        [Fact]
        public void BannerNativeAndAppwallReachTheProxy()
        {
            // The cast holds because the project context gives AdvertiseManager an
            // AdSDKController.
            var controller = (AdSDKController) Project().Resolve<AdvertiseManager>().Controller;
            controller.Banner().Show(BannerPosition.HorizontalBottomCenter);
            controller.Banner().Hide();
            // Banner height reads 0 here, and Banner() returns the same instance on every call.
            Assert.Equal(0, controller.Banner().GetBannerHeight());
            Assert.Same(controller.Banner(), controller.Banner());
            // Native queries return 0 and false but are still forwarded to the native side, as the
            // isPackageExists line below shows.
            Assert.Equal(0, controller.Native().Total());
            Assert.False(controller.Native().IsPackageExists("com.example"));
            controller.showAppwall("More");
            // HorizontalBottomCenter reaches the native show call as the arguments (1, 0).
            Assert.Contains("[Android] sdk.ads.Banner.show(1, 0)", Output);
            Assert.Contains("[Android] sdk.ads.Banner.hide()", Output);
            Assert.Contains("[Android] sdk.ads.NativeAd.isPackageExists(com.example)", Output);
            Assert.Contains("[Android] sdk.ads.AdProxy.showAppwall(More)", Output);
        }

        [Fact]
        public void AppodealControllerCachesShowsAndCachesAgain()
        {
            // With AutoPreload.Video, the controller caches rewarded video from construction, so
            // it becomes ready without an explicit Preload.
            var controller = new AppodealController("key", AutoPreload.Video);
            Until(() => controller.Video().IsReady());
            Result? shown = null;
            // Preloading a video that is already ready is refused with GlobalError, and the result
            // arrives synchronously.
            controller.Video().Preload(r => shown = r);
            Assert.Equal(Result.GlobalError, shown);
            controller.Video().Show(r => shown = r);
            Until(() => shown == Result.Success);
            // After being shown, the video caches itself again.
            Until(() => controller.Video().IsReady());

            controller.Interstitial().Preload(r => shown = r);
            // The interstitial has no auto preload, so it is loaded by hand, and the test waits
            // for both the Success result and the Ready state.
            Until(() => shown == Result.Success && controller.Interstitial().GetState() == AdState.Ready);
            controller.Interstitial().Show(r => shown = r);
            // shown is cleared after Show returns, so the Success awaited next is the one
            // delivered later for the show.
            shown = null;
            Until(() => shown == Result.Success);
            // Unlike the video, a shown interstitial is not cached again on its own.
            Assert.False(controller.Interstitial().IsReady());
            controller.Banner().Show(BannerPosition.HorizontalTopCenter);
            controller.Banner().Hide();
            // The top-center position reaches show as 16, and hide is called with 4.
            Assert.Contains("[Appodeal] show(16)", Output);
            Assert.Contains("[Appodeal] hide(4)", Output);
            // This controller has no native ads and throws instead of returning a provider.
            Assert.Throws<NotSupportedException>(() => controller.Native());
        }

        [Fact]
        public void CrashHandlerSendsEachExceptionOnce()
        {
            Project();
            Exception error;
            try
            {
                // The exception is thrown and caught so that it carries a stack trace before it is
                // logged.
                throw new InvalidOperationException("crash-once");
            }
            catch (Exception e)
            {
                error = e;
            }
            Debug.LogException(error);
            // Logging the same exception twice, plus an error with the same text, must still
            // produce exactly one crash report.
            Debug.LogException(error);
            Debug.LogError("crash-once as an error");
            // Reports go out on later frames, so a few frames run before Output is searched.
            Player.RunFrames(5);
            var sent = Output.Split('\n').Where(l => l.Contains("sdk.CrashReportHandler.sendCrash") && l.Contains("crash-once")).ToList();
            Assert.Single(sent);
            // The report text is Exception:, then the exception type name, then its message.
            Assert.Contains("sendCrash(Exception:InvalidOperationException: crash-once", sent[0]);
        }

        [Fact]
        public void PushesGoOutAndTapsComeBack()
        {
            var manager = new PushManager();
            // The target is two hours ahead on the clock, wrapping past midnight. Because
            // SendPushInHour aims at that hour, the delay falls between one and two hours: at
            // 10:30 the hour is 12.
            int hour = (DateTime.Now.Hour + 2) % 24;
            manager.Controller.SendPushInHour(PushId.First, "Play", "Tune up", hour);
            // PushId.First goes to the native side as 201; Second, Third and Fourth follow as 202,
            // 203 and 204.
            var line = Output.Split('\n').First(l => l.Contains("startPush(201"));
            long delay = long.Parse(line.Split(", ")[1]);
            // The second native argument is the delay: 3600000 to 7200000, which is one to two
            // hours in milliseconds.
            Assert.InRange(delay, 3600000, 7200000);
            // In the native call, the three numbers move ahead of the title and message: (202, 10,
            // 20, t, m, 3).
            manager.Controller.SendRepeatPush(PushId.Second, "t", "m", 10, 20, 3);
            // A single push is sent with 0 in the second numeric slot and 1 as the last value.
            manager.Controller.SendPush(PushId.Third, "t", "m", 5);
            manager.Controller.CancelPush(PushId.Second);
            manager.Controller.CancelAllPush();
            Assert.Contains("sdk.push.local.PushManager.startPush(202, 10, 20, t, m, 3)", Output);
            Assert.Contains("sdk.push.local.PushManager.startPush(203, 5, 0, t, m, 1)", Output);
            Assert.Contains("sdk.push.local.PushManager.stopPush(202)", Output);
            Assert.Contains("sdk.push.local.PushManager.stopAll()", Output);

            PushId? opened = null;
            string extra = null;
            // The open handlers are static, so they are set on PushManager itself.
            PushManager.OnLocalOpened = id => opened = id;
            PushManager.OnFirebaseOpened = e => extra = e;
            // The taps are delivered the way the native side delivers them: as UnitySendMessage
            // calls aimed at the PushListener object.
            var player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            player.CallStatic("UnitySendMessage", "PushListener", "PUSHED_LOCAL", "204");
            player.CallStatic("UnitySendMessage", "PushListener", "PUSHED_FIREBASE", "promo");
            // The messages are handled on the next frame. Local id 204 maps back to PushId.Fourth,
            // and the Firebase payload is passed through unchanged.
            Player.Frame();
            Assert.Equal(PushId.Fourth, opened);
            Assert.Equal("promo", extra);
        }

        /// <summary>
        /// Records what the provider asks of the native side.
        /// </summary>
        private class Bridge : INativeBridge
        {
            /// <summary>
            /// Only method names are recorded and their arguments are dropped. Typed calls and
            /// field reads return defaults and are not recorded.
            /// </summary>
            public readonly List<string> Calls = new List<string>();

            public void Invoke(string method) => Calls.Add(method);

            public void Invoke(string method, params object[] value) => Calls.Add(method);

            public T Invoke<T>(string method, params object[] value) => default;

            public T Get<T>(string field) => default;
        }

        /// <summary>
        /// Exposes the protected state handler so the test can feed state strings the way the
        /// native listener would; it takes the AdSDKListener that the booted project context put in
        /// the scene.
        /// </summary>
        private class Probe : AdSDKFullscreenAdveriseProvider
        {
            public Probe(Bridge bridge, bool autopreload) : base(bridge, UnityEngine.Object.FindObjectOfType<AdSDKListener>(), autopreload)
            {
            }

            public void State(string state) => ListenState(state);
        }

        [Fact]
        public void FullscreenProvidersRefuseWhatTheirStateForbids()
        {
            Project();
            var bridge = new Bridge();
            // With autopreload off, the provider loads only when asked.
            var manual = new Probe(bridge, false);
            var results = new List<Result>();
            // Showing before anything is loaded gives NoAdvertise.
            manual.Show(results.Add);
            manual.Preload(results.Add);
            // A second Preload while the first one is still pending is refused with GlobalError.
            manual.Preload(results.Add);
            manual.State("FAIL");
            // FAIL moves the provider to NotReady.
            Assert.Equal(AdState.NotReady, manual.GetState());
            manual.Preload(results.Add);
            manual.State("READY");
            // READY makes the provider report ready.
            Assert.True(manual.IsReady());
            manual.Preload(results.Add);
            manual.Show(results.Add);
            // After Show, the provider's state is Idle.
            Assert.Equal(AdState.Idle, manual.GetState());
            // A state string the provider does not know throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => manual.State("LOST"));
            // While UNITY_OFFLINE is set, a preload is answered with NoInternet.
            Environment.SetEnvironmentVariable("UNITY_OFFLINE", "1");
            manual.Preload(results.Add);
            Assert.Equal(new[] {Result.NoAdvertise, Result.GlobalError, Result.GlobalError, Result.Success, Result.Success, Result.NoInternet}, results);
            // Across all of these requests, only one preloadAd and one showAd reached the bridge.
            Assert.Equal(new[] {"preloadAd", "showAd"}, bridge.Calls);
            // Even while offline, a Preload on a new autopreloading provider ends with GlobalError
            // rather than NoInternet.
            new Probe(bridge, true).Preload(results.Add);
            Assert.Equal(Result.GlobalError, results.Last());

            // The variable is cleared so that the next providers start online.
            Environment.SetEnvironmentVariable("UNITY_OFFLINE", null);
            var listener = new GameObject().AddComponent<AppodealListener>();
            var appodeal = new AppodealRewardedVideoProvider(listener, false);
            results.Clear();
            appodeal.Show(results.Add);
            appodeal.Preload(results.Add);
            // Preload moves the rewarded provider straight to Loading, and the second Preload
            // below is refused while it loads.
            Assert.Equal(AdState.Loading, appodeal.GetState());
            appodeal.Preload(results.Add);
            // The listener's load-failure callback moves the provider to NotReady.
            listener.onRewardedVideoFailedToLoad();
            Assert.Equal(AdState.NotReady, appodeal.GetState());
            Environment.SetEnvironmentVariable("UNITY_OFFLINE", "1");
            appodeal.Preload(results.Add);
            new AppodealInterstitialProvider(listener, true).Preload(results.Add);
            // NoAdvertise for the early show, GlobalError for the repeated preload, GlobalError
            // from the load failure, NoInternet once offline, and GlobalError from the
            // autopreloading interstitial.
            Assert.Equal(new[] {Result.NoAdvertise, Result.GlobalError, Result.GlobalError, Result.NoInternet, Result.GlobalError}, results);
        }

        [Fact]
        public void AdvertiseTimeAllowsOneInterstitialPerFifteenMinutes()
        {
            var type = typeof(AdvertiseTime);
            // Writes AdvertiseTime's private static fields by reflection so the timer start can be
            // moved without waiting.
            void Set(string field, object value) => type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
            // Resetting _first and _time lets the first check after StartTimer pass.
            Set("_first", true);
            Set("_time", 0);
            AdvertiseTime.StartTimer();
            Assert.True(AdvertiseTime.IsAdsTime());
            // A second check straight away is refused.
            Assert.False(AdvertiseTime.IsAdsTime());
            // Moving the start 16 minutes back clears the 15-minute gap.
            Set("_start", DateTime.Now.AddMinutes(-16));
            Assert.True(AdvertiseTime.IsAdsTime());
            Set("_start", DateTime.Now.AddMinutes(-14));
            Assert.True(AdvertiseTime.IsAdsTime());
            Set("_start", DateTime.Now.AddMinutes(-14));
            Assert.False(AdvertiseTime.IsAdsTime());
        }
    }
}
