/*
 * Menu scene script that restarts the ad timer, applies settings and shows a bottom banner once
 * the splash is gone, then hides the banner again when disabled.
 */
using Advertising;
using Extentons.Advertising;
using UnityEngine;
using Zenject;

public class ShowBanner : MonoBehaviour
{
    [SerializeField] private PrefabSettings _prefabSettings;

    [Inject] private AdvertiseManager _advertiseManager;
    [Inject] private Helpers.GameMode _gameMode;
    [Inject] private Splash _splash;

    private void Awake() {
        AdvertiseTime.StartTimer();
    }

    private void OnEnable()
    {
        SettingManager.Load();
        
        _gameMode.ChangeMode(Helpers.ModeGame.Menu);
        
        _prefabSettings.SetSettings();

        // If ListenOnHide returns false, the banner is shown at once rather than after the splash
        // hides.
        if (!_splash.ListenOnHide(OnShow)) {
            OnShow();
        }
    }

    private void OnShow()
    {
        // OnShow may run later, after a delay, so it returns when the object is disabled or the
        // manager is missing.
        if (!isActiveAndEnabled || _advertiseManager == null) return;
        
        _advertiseManager.Controller.Banner().Show(Advertising.Enums.BannerPosition.HorizontalBottomCenter);
    }

    private void OnDisable()
    {
        SettingManager.Save();
        
        _advertiseManager.Controller.Banner().Hide();
    }

    private void OnApplicationQuit()
    {
    }
}
