/*
 * Loading scene script. On Awake it loads settings, tags the first interstitial with the splash
 * placement, starts an interstitial preload and hands the pooling step two callbacks.
 */
using Advertising;
using Helpers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Zenject;

public class GameLoader : MonoBehaviour
{
    [SerializeField] private Slider _slider = null;

    [Inject] private FullScreenManager _fullScreenManager;

    private void Awake()
    {
        SettingManager.Load();
        _fullScreenManager.SetPlacement("splash");
        _fullScreenManager.Preload(null);
        Vibration.HasVibrator();
        SamplePooling.Pool(LoadPool, AddSlider);
    }

    private void AddSlider()
    {
        // Moves the slider one step per call.
        _slider.value++;
    }

    private void LoadPool()
    {
        SceneManager.LoadScene(1);
    }
}
