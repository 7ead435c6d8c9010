/*
 * Shows interstitials behind a splash screen and reports impressions. Preload remembers one
 * success action. ShowInterstitial shows the splash and then the ad, and OnShow hides the splash
 * again; on Success it sends an impression event tagged with the current placement.
 */
using System;
using System.Collections.Generic;
using Analytics;
using Zenject;

namespace Advertising
{
    public class FullScreenManager
    {
        [Inject] private AdvertiseManager _advertiseManager;
        [Inject] private AnalyticsController _analyticsController;
        [Inject] private Splash _splash;

        private Action _onSuccess;
        private string _placement = string.Empty;

        public void Preload(Action onSuccess)
        {
            _onSuccess = onSuccess;
            _advertiseManager.Controller.Interstitial().Preload(OnPreload);
        }

        public void ShowOrPreload()
        {
            if (_advertiseManager.Controller.Interstitial().IsReady())
            {
                ShowInterstitial();
            }
            else
            {
                // Passing null replaces any success action stored by an earlier Preload.
                Preload(null);
            }
        }

        public void ShowInterstitial()
        {
            if (!_advertiseManager.Controller.Interstitial().IsReady()) return;
            
            _splash.Show();
            _advertiseManager.Controller.Interstitial().Show(OnShow);
        }

        private void OnPreload(Enums.Result result)
        {
            if (result == Enums.Result.Success)
            {
                _onSuccess?.Invoke();
            }
        }

        private void OnShow(Enums.Result result)
        {
            _splash.Hide();
            
            if (result == Enums.Result.Success) SendAnalytic();
        }

        private void SendAnalytic()
        {
            var node = new Dictionary<string, object>();
            node.Add("placement", _placement);
            
            _analyticsController.SendEvent("ad.impression.interstitial", node);
            
            // The placement is cleared only after a successful impression, so a failed show keeps
            // it for the next one.
            _placement = string.Empty;
        }

        public void SetPlacement(string placement)
        {
            // The first placement wins until it is cleared: after "splash", SetPlacement("menu")
            // is ignored until an impression is sent.
            if (_placement == string.Empty)
            {
                _placement = placement;
            }
        }
    }
}
