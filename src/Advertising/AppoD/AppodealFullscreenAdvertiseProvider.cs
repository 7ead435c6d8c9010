/*
 * Wraps one Appodeal fullscreen ad type and turns its listener callbacks into one-shot results.
 * Subclasses point the listener's show-result and state-change delegates at OnShowResult and
 * OnStateChange, which answer the stored show or preload callback once and then clear it. Show
 * needs the state last reported as Ready, while IsReady asks the SDK directly, so the two can
 * disagree.
 */
using System;
using Advertising.Enums;
using Advertising.Interfaces;
using AppodealAds.Unity.Api;
using UnityEngine;

namespace Advertising.AppoD
{
    public class AppodealFullscreenAdvertiseProvider : IAdvertiseProvider
    {
        private readonly int _adType;
        private readonly bool _autopreload;

        private Action<Result> _showAction;
        private Action<Result> _preloadAction;
        private AdState _currentState;

        public AppodealFullscreenAdvertiseProvider(int adType, bool autopreload) {
            _adType = adType;
            _autopreload = autopreload;
        }

        protected void OnShowResult(Result result)
        {
            Debug.Log("OnStateChange result: " + result);

            // A show result with no waiting callback is only logged.
            if (_showAction == null) return;

            _showAction.Invoke(result);
            _showAction = null;
        }

        protected void OnStateChange(AdState result) {
            _currentState = result;
            Debug.Log("OnStateChange _currentState: " + _currentState);

            if (_preloadAction == null) return;

            _preloadAction.Invoke(_currentState == AdState.Ready ? Result.Success : Result.GlobalError);
            _preloadAction = null;
        }

        public void Show(Action<Result> onShowResult) {
            Debug.Log("Show: " + _currentState);

            if (_currentState != AdState.Ready) {
                onShowResult?.Invoke(Result.NoAdvertise);

                return;
            }

            // Idle stops a second Show until OnStateChange reports Ready again.
            _currentState = AdState.Idle;
            _showAction = onShowResult;
            Appodeal.show(_adType);
        }

        public void Preload(Action<Result> onPreloadResult) {
            Debug.Log("Preload _currentState: " + _currentState);

            // In autopreload mode, or while a load is running or finished, the new request fails
            // with GlobalError and any earlier waiting callback stays.
            if (_autopreload || _currentState == AdState.Loading || _currentState == AdState.Ready) {
                onPreloadResult?.Invoke(Result.GlobalError);

                return;
            }

            if (IsNotInternetConnection()) {
                onPreloadResult?.Invoke(Result.NoInternet);

                return;
            }

            _currentState = AdState.Loading;
            _preloadAction = onPreloadResult;
            Appodeal.cache(_adType);
        }

        public bool IsReady() {
            return Appodeal.isLoaded(_adType);
        }

        public AdState GetState() {
            return _currentState;
        }

        private static bool IsNotInternetConnection() {
            return Application.internetReachability == NetworkReachability.NotReachable;
        }
    }
}
