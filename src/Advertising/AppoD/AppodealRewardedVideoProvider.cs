/*
 * Rewarded video variant with the same wiring as the interstitial one, but using the listener's
 * video delegates.
 */
using AppodealAds.Unity.Api;

namespace Advertising.AppoD
{
    public class AppodealRewardedVideoProvider : AppodealFullscreenAdvertiseProvider
    {
        public AppodealRewardedVideoProvider(AppodealListener sdk, bool autopreload) : base(Appodeal.REWARDED_VIDEO, autopreload) {
            sdk.OnVideoShowResult = OnShowResult;
            sdk.OnVideoStateChange = OnStateChange;
        }
    }
}
