/*
 * Drives a native banner through the Java object that the proxy's initBanner call returns. Each
 * method forwards one named call and passes the position as its integer value. The height comes
 * back from the native side in pixels.
 */
using Advertising.Enums;
using Advertising.Interfaces;
using Extentons.Bridge;
using UnityEngine;

namespace Advertising.AdSDK
{
    public class AdSDKBannerProvider : IBannerProvider
    {
        private readonly INativeBridge _bridge;

        public AdSDKBannerProvider(AndroidJavaObject proxy)
        {
            _bridge = new AndroidBridge(proxy.Call<AndroidJavaObject>("initBanner"));
        }

        public void Show(BannerPosition position, int scene = 0)
        {
            _bridge.Invoke("show", (int) position, scene);
        }

        public void Hide()
        {
            _bridge.Invoke("hide");
        }

        public void Destroy()
        {
            _bridge.Invoke("destroy");
        }

        public int GetBannerHeight()
        {
            return _bridge.Invoke<int>("getBannerHeightPX");
        }
    }
}
