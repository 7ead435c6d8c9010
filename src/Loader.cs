/*
 * Persistent loading overlay that gates a rewarded video. StartADS shows the overlay, stores the
 * unlock callback and asks the video controller to preload. A successful preload hides the overlay
 * and shows the video, and Result forwards success or failure to the callback. A 15-second
 * coroutine hides the overlay in every case and shows WrongADS if no successful result has arrived
 * by then.
 */
using System;
using System.Collections;
using Advertising;
using UnityEngine;
using Zenject;

public class Loader : MonoBehaviour
{
    [SerializeField] private Animator _animator;
    
    [Inject] private AdvertiseManager _advertiseManager;
    [Inject] private WrongADS _wrongAds;

    private bool ads = false;
    
    private Action<bool> _unlock;

    private void Start()
    {
        // Keeps the overlay alive across scene loads; Show later reparents it under the current
        // scene's Canvas.
        DontDestroyOnLoad(this);

        _animator.SetTrigger("Load");
    }

    private void Show()
    {
        SetParent();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void SetParent()
    {
        var canvas = FindObjectOfType<Canvas>();
        // Passing false keeps the local position and scale values instead of world placement, and
        // SetAsLastSibling draws the overlay above its siblings.
        gameObject.transform.SetParent(canvas.transform, false);
        transform.SetAsLastSibling();
        transform.localScale = new Vector3(1, 1, 1);
    }

    public void StartADS(Action<bool> unlock)
    {
        _unlock = unlock;
        // Reset on each call so the timer judges only this request.
        ads = false;
        
        Show();
        _advertiseManager.Controller.Video().Preload(i =>
        {
            if (i == Advertising.Enums.Result.Success)
            {
                Hide();
                _advertiseManager.Controller.Video().Show(Result);
                Debug.Log("VIDEOADS PRELOAD: " + i);
            }

            Debug.Log("VIDEOADS PRELOAD: " + i);
        });

        StartCoroutine(TimerADS());
    }

    private IEnumerator TimerADS()
    {
        yield return new WaitForSeconds(15);
        
        Hide();

        if (!ads)
        {
            _wrongAds.Show();
        }
    }

    private void Result(Advertising.Enums.Result result)
    {
        if (result == Advertising.Enums.Result.Success)
        {
            //unlock this mod and update
            Debug.Log("VIDEOADS SHOW: " + result);
            ads = true;
            Hide();
        }
        
        _unlock.Invoke(result == Advertising.Enums.Result.Success);
        
        Debug.Log("VIDEADS: " + result);
    }
}
