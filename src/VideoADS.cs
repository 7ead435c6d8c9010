/*
 * A panel that keeps the unlock callback passed to Show, moves itself to the last child of the
 * first Canvas found, and passes that callback to the Zenject-injected Loader when StartADS runs.
 */
using System;
using Advertising.Enums;
using UnityEngine;
using Zenject;

public class VideoADS : MonoBehaviour
{
    [Inject] private Loader _loader;

    private bool _adsLoad;
    private Action<bool> _unlock;
    
    void Start()
    {
        DontDestroyOnLoad(this);
    }

    public void Show(Action<bool> unlock)
    {
        _unlock = unlock;
        SetParent();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void SetParent()
    {
        Canvas canvas = GameObject.FindObjectOfType<Canvas>();
        gameObject.transform.SetParent(canvas.transform, false);

        transform.SetAsLastSibling();
        transform.localScale = new Vector3(1F, 1F, 1F);
    }

    /// <summary>
    /// Only Success sets _adsLoad and logs; other results change nothing.
    /// </summary>
    public void Result(Result result)
    {
        if (result == Advertising.Enums.Result.Success)
        {
            _adsLoad = true;
           
            Debug.Log("VIDEOADS PRELOAD: " + result);
        }
    }

    /// <summary>
    /// Hiding an active panel first triggers OnDisable, so _loader.Hide runs before
    /// _loader.StartADS receives the callback.
    /// </summary>
    public void StartADS()
    {
        Hide();
       
        _loader.StartADS(_unlock);
    }

    private void OnDisable()
    {
        _loader.Hide();
    }
}
