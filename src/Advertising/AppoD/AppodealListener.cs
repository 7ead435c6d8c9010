/*
 * Implements the Appodeal rewarded-video and interstitial listener interfaces on a single
 * persistent hidden GameObject, turning SDK callbacks into Enums.AdState and Enums.Result
 * delegates. Load and load-failure callbacks become Ready and NotReady state changes. A finished
 * video becomes Success, every video close becomes Fail, and an interstitial close becomes
 * Success. Shown and clicked callbacks do nothing, and regaining focus calls Appodeal.onResume.
 */
using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;

namespace Advertising.AppoD
{
    public class AppodealListener : MonoBehaviour, IRewardedVideoAdListener, IInterstitialAdListener
    {
        static AppodealListener _instanceSdk;
        
        public Action<Enums.AdState> OnVideoStateChange;
        public Action<Enums.Result> OnVideoShowResult;
        
        public Action<Enums.AdState> OnInterstitialStateChange;
        public Action<Enums.Result> OnInterstitialShowResult;
        
        public void Awake()
        {
            // Only the first instance survives; any duplicate destroys its own GameObject.
            if (_instanceSdk == null)
            {
                _instanceSdk = this;
                gameObject.name = "Appodeal";
                gameObject.hideFlags = HideFlags.HideInHierarchy;
                DontDestroyOnLoad(gameObject);
            }
            else
                Destroy(gameObject);
        }

        private void OnApplicationFocus(bool hasFocus)
        {
            if (hasFocus)
                Appodeal.onResume();
        }

        #region VIDEO EVENTS
        /// <summary>
        /// precache is ignored, so every load counts as Ready.
        /// </summary>
        public void onRewardedVideoLoaded(bool precache)
        {
            OnVideoStateChange?.Invoke(Enums.AdState.Ready);
        }

        public void onRewardedVideoFailedToLoad()
        {
            OnVideoStateChange?.Invoke(Enums.AdState.NotReady);
        }

        public void onRewardedVideoShown()
        {
        }

        public void onRewardedVideoFinished(double amount, string name)
        {
            OnVideoShowResult?.Invoke(Enums.Result.Success);
        }

        /// <summary>
        /// Reports Fail whatever the finished flag says; success is signalled only through
        /// onRewardedVideoFinished.
        /// </summary>
        public void onRewardedVideoClosed(bool finished)
        {
            OnVideoShowResult?.Invoke(Enums.Result.Fail);
        }
        #endregion

        #region INTERSTITIAL ADS
        public void onInterstitialLoaded(bool isPrecache)
        {
            OnInterstitialStateChange?.Invoke(Enums.AdState.Ready);
        }

        public void onInterstitialFailedToLoad()
        {
            OnInterstitialStateChange?.Invoke(Enums.AdState.NotReady);
        }

        public void onInterstitialShown()
        {
        }

        /// <summary>
        /// Closing an interstitial always counts as Success; this listener never raises a Fail
        /// result for interstitials.
        /// </summary>
        public void onInterstitialClosed()
        {
            OnInterstitialShowResult?.Invoke(Enums.Result.Success);
        }

        public void onInterstitialClicked()
        {
        }
        #endregion
    }

}
