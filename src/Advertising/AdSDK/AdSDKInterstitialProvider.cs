/*
 * Interstitial variant. It gets its bridge from the proxy's initInterstitial call, takes over the
 * listener's interstitial state slot by assignment and adds itself to the network events.
 */
using Extentons.Bridge;
using UnityEngine;

namespace Advertising.AdSDK
{
    public class AdSDKInterstitialProvider : AdSDKFullscreenAdveriseProvider
    {
        public AdSDKInterstitialProvider(AndroidJavaObject proxy, AdSDKListener sdk, bool autopreload) : base(new AndroidBridge(proxy.Call<AndroidJavaObject>("initInterstitial")), sdk, autopreload) {
            sdk.OnInterstitalStateChange = ListenState;
            sdk.OnNetworkStateChange += ListenNetwork;
        }
    }
}
