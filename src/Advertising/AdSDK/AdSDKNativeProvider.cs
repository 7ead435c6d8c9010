/*
 * Forwards native ad requests to a Java object read from the proxy's nativeAd field, while the
 * other providers get theirs from an init call. Each method is one named call. Results such as the
 * total count, the current index and the current ad's JSON come back unchanged, and clicks and
 * impressions are reported by index.
 */
using Advertising.Interfaces;
using Extentons.Bridge;
using UnityEngine;

namespace Advertising.AdSDK
{
    public class AdSDKNativeProvider : INativeProvider
    {
        private readonly INativeBridge _bridge;

        public AdSDKNativeProvider(AndroidJavaObject proxy)
        {
            _bridge = new AndroidBridge(proxy.Get<AndroidJavaObject>("nativeAd"));
        }

        public void LoadMore()
        {
            _bridge.Invoke("loadMore");
        }

        public int Total()
        {
            return _bridge.Invoke<int>("getTotalCount");
        }

        public string GetCurrentJSON()
        {
            return _bridge.Invoke<string>("getCurrentJSON");
        }

        public int GetCurrentIndex()
        {
            return _bridge.Invoke<int>("getCurrentIndex");
        }

        public void SendClick(int index)
        {
            _bridge.Invoke("sendClick", index);
        }

        public void SendImpression(int index)
        {
            _bridge.Invoke("sendImpression", index);
        }

        public void Clean()
        {
            _bridge.Invoke("clean");
        }

        public bool IsPackageExists(string package)
        {
            return _bridge.Invoke<bool>("isPackageExists", package);
        }
    }
}
