/*
 * Tracks one fullscreen ad through the Loading, Ready, Idle and NotReady states, and answers show
 * and preload callbacks from native events. Subclasses attach ListenState to the shared listener,
 * and native state strings arrive through it. READY and FAIL settle a waiting preload callback
 * through SwitchState, while REWARD and SHOWED end a show after a short delay. Show arms a
 * five-second fail timer that races the dismiss timer, so whichever fires first answers the
 * callback, once. With autopreload on, callers can't preload; the provider instead reloads after
 * each show, after a failure and when the network returns, using coroutines run on the listener.
 */
using System;
using System.Collections;
using Advertising.Enums;
using Advertising.Interfaces;
using Extentons.Bridge;

using UnityEngine;
// ReSharper disable InconsistentNaming

namespace Advertising.AdSDK
{
    public class AdSDKFullscreenAdveriseProvider : IAdvertiseProvider
    {
        /// <summary>
        /// Delay after SHOWED before the show callback gets Success. Against the five-second fail
        /// timer, a late SHOWED loses: SHOWED at 4 s would answer at 6 s, but Fail already went out
        /// at 5 s.
        /// </summary>
        private const float DISMISS_SHOW_TIMER = 2f;
        
        protected readonly INativeBridge _bridge;

        private AdState _currentState;
        private Action<Result> _preloadAction;
        private Action<Result> _onShowResult;
        
        private readonly bool _autopreload;
        private readonly AdSDKListener _sdk;

        public AdSDKFullscreenAdveriseProvider(INativeBridge bridge, AdSDKListener sdk, bool autopreload) {
            _bridge = bridge;
            _sdk = sdk;
            _autopreload = autopreload;

            // Because the provider starts in Loading, a first Preload sends no preloadAd; its
            // callback waits for the native READY or FAIL.
            _currentState = AdState.Loading;
        }

        /// <summary>
        /// Both timers answer the stored show callback and then clear it, so only the first to fire
        /// is heard and the later one finds null.
        /// </summary>
        private IEnumerator DismissTimer(float time) {
            yield return new WaitForSeconds(time);

            _onShowResult?.Invoke(Result.Success);
            _onShowResult = null;
        }

        private IEnumerator FailTimer(float time) {
            yield return new WaitForSeconds(time);

            _onShowResult?.Invoke(Result.Fail);
            _onShowResult = null;
        }

        /// <summary>
        /// Started only with autopreload. Five seconds after showAd it asks for a reload, which
        /// does nothing if the state has already moved to Loading or Ready.
        /// </summary>
        private IEnumerator PreloadAfterShow() {
            yield return new WaitForSeconds(5f);
            _Preload(false);
        }

        public void Show(Action<Result> onShowResult) {
            // Only a Ready ad is shown; any other state answers NoAdvertise at once and keeps no
            // callback.
            if (_currentState != AdState.Ready) {
                onShowResult?.Invoke(Result.NoAdvertise);

                return;
            }

            // Idle blocks a second Show until a new load reaches Ready.
            _currentState = AdState.Idle;
            _onShowResult = onShowResult;
            _sdk.StartCoroutine(FailTimer(5));

            if (_autopreload) _sdk.StartCoroutine(PreloadAfterShow());
            _bridge.Invoke("showAd");
        }

        public void Preload(Action<Result> onPreloadResult) {
            if (_autopreload) {
                onPreloadResult?.Invoke(Result.GlobalError);

                return;
            }

            if (IsNotInternetConnection()) {
                onPreloadResult?.Invoke(Result.NoInternet);
                
                return;
            }

            // isNullListener is true only when no earlier preload callback was waiting. A waiting
            // callback is kept, and the new one fails at once.
            var isNullListener = _preloadAction == null;
            if (!isNullListener) {
                onPreloadResult?.Invoke(Result.GlobalError);

                return;
            }

            _preloadAction = onPreloadResult;
            _Preload(isNullListener);
        }

        /// <summary>
        /// A repeat request while loading or ready fails the new callback at once. The first
        /// waiting listener is answered when loading ends, or at once with Success when ready.
        /// </summary>
        private void _Preload(bool isNullListener) {
            // Example: Preload while Ready stores the callback and calls _Preload(true), and
            // SwitchState(Ready) then invokes that callback with Success and clears it.
            if (_currentState == AdState.Loading || _currentState == AdState.Ready) {
                if (isNullListener) {
                    if (_currentState == AdState.Ready) SwitchState(_currentState);

                    return;
                }

                // Reached from the autopreload paths, which pass false; an ad that is loading or
                // ready is not reloaded.
                _preloadAction?.Invoke(Result.GlobalError);
                _preloadAction = null;

                return;
            }

            // From NotReady or Idle this starts a fresh native load, and the outcome comes back
            // through ListenState.
            _currentState = AdState.Loading;
            _bridge.Invoke("preloadAd");
        }

        public bool IsReady() {
            return _currentState == AdState.Ready;
        }

        public AdState GetState() {
            return _currentState;
        }

        /// <summary>
        /// Receives the native state string. Unknown strings throw, so any new native state needs a
        /// case here.
        /// </summary>
        protected void ListenState(string state) {
            switch (state) {
                case "READY":
                    SwitchState(AdState.Ready);
                    break;
                case "FAIL":
                    SwitchState(AdState.NotReady);
                    break;
                case "REWARD":
                    _sdk.StartCoroutine(DismissTimer(0.01f));
                    break;
                case "SHOWED":
                    _sdk.StartCoroutine(DismissTimer(DISMISS_SHOW_TIMER));
                    break;
                default:
                    throw new InvalidOperationException("Check Listener");
            }
        }

        private void SwitchState(AdState state) {
            _currentState = state;

            // A failed load under autopreload schedules a retry 20 seconds later.
            if (_currentState == AdState.NotReady && _autopreload) _sdk.StartCoroutine(Autopreload());

            if (_preloadAction == null) return;

            // The waiting preload callback is answered once, with Success only for Ready and
            // GlobalError for every other state.
            _preloadAction.Invoke(_currentState == AdState.Ready ? Result.Success : Result.GlobalError);
            _preloadAction = null;
        }

        private IEnumerator Autopreload() {
            yield return new WaitForSeconds(20f);

            // The retry is skipped if a load or a show has moved the state on in the meantime.
            if (_currentState == AdState.NotReady) _Preload(false);
        }

        private static bool IsNotInternetConnection() {
            return Application.internetReachability == NetworkReachability.NotReachable;
        }

        /// <summary>
        /// Getting the network back under autopreload starts a load, unless one is already running
        /// or an ad is Ready.
        /// </summary>
        protected void ListenNetwork(bool hasInternet) {
            if (hasInternet && _autopreload) {
                _Preload(false);
            }
        }
    }
}
