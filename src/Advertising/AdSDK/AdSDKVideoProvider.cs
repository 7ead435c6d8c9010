/*
 * Video variant of the fullscreen provider. Its bridge comes from initVideo, it replaces the
 * listener's video state slot with this instance's handler, and it adds to the network events.
 */
using Extentons.Bridge;
using UnityEngine;

namespace Advertising.AdSDK
{
    public class AdSDKVideoProvider : AdSDKFullscreenAdveriseProvider
    {
        public AdSDKVideoProvider(AndroidJavaObject proxy, AdSDKListener sdk, bool autopreload) : base(new AndroidBridge(proxy.Call<AndroidJavaObject>("initVideo")), sdk, autopreload) {
            sdk.OnVideoStateChange = ListenState;
            sdk.OnNetworkStateChange += ListenNetwork;
        }
    }
}
