/*
 * Keeps one persistent, hidden GameObject named ADSDK that receives string state callbacks for
 * video and interstitial ads, logs them and forwards them to subscribed delegates. It also tracks
 * internet reachability, comparing it with the last stored value whenever focus changes, and
 * raises OnNetworkStateChange only on gaining focus after a change.
 */
using UnityEngine;
using NetworkReachability = UnityEngine.NetworkReachability;

namespace Advertising.AdSDK
{
    public class AdSDKListener : MonoBehaviour
    {
        static AdSDKListener _instanceSdk;
        
        public System.Action<string> OnInterstitalStateChange;
        public System.Action<string> OnVideoStateChange;
        
        public System.Action<bool> OnNetworkStateChange;
        
        NetworkReachability _networkState;

        public void Awake()
        {
            // The first instance wins, and later copies destroy their GameObject so each callback
            // is forwarded once.
            if (_instanceSdk == null)
            {
                _instanceSdk = this;
                gameObject.name = "ADSDK";
                gameObject.hideFlags = HideFlags.HideInHierarchy;
                DontDestroyOnLoad(gameObject);
                // The starting reachability becomes the baseline that OnApplicationFocus compares
                // against.
                _networkState = Application.internetReachability;
            }
            else
                Destroy(gameObject);
        }

        public void VIDEO(string state)
        {
            Debug.Log("AdSDK\nVideo: " + state);
            
            OnVideoStateChange?.Invoke(state);
        }

        public void INTERSTITIAL(string state)
        {
            Debug.Log("AdSDK\nInterstitial: " + state);
            
            OnInterstitalStateChange?.Invoke(state);
        }

        private void OnApplicationFocus(bool hasFocus)
        {
            if (_networkState == Application.internetReachability)
                return;
            
            // The stored value is updated even when focus is lost, so a change seen while
            // unfocused is not reported again on the next focus.
            _networkState = Application.internetReachability;

            if (hasFocus)
                OnNetworkStateChange?.Invoke(_networkState != NetworkReachability.NotReachable);
        }
    }
}
