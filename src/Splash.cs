/*
 * Keeps an overlay across scene loads; Show moves it to the last child of the first Canvas found
 * at unit scale and activates it, and Hide deactivates it and runs, then clears, one stored
 * callback.
 */
using UnityEngine;
using System;

public class Splash : MonoBehaviour
{
    
    Action _onHide;
    
    void Start()
    {
        DontDestroyOnLoad(this);
    }

    public void Show()
    {
        
        SetParent();
        gameObject.SetActive(true);
        
    }

    public void Hide()
    {
        
        gameObject.SetActive(false);

        if (_onHide != null)
        {
            _onHide();
            _onHide = null;
        }
    }

    /// <summary>
    /// Stores the callback only while shown, replacing any earlier one; returns false and stores
    /// nothing when hidden.
    /// </summary>
    public bool ListenOnHide(Action onHide)
    {
        if (!gameObject.activeInHierarchy)
            return false;
            
        _onHide = onHide;
        return true;
    }

    private void SetParent()
    {
        Canvas canvas = GameObject.FindObjectOfType<Canvas>();
        gameObject.transform.SetParent(canvas.transform, false);
        
        transform.SetAsLastSibling(); // Setting inside the Hierarchy...
        transform.localScale = new Vector3(1F, 1F, 1F);
    }
}
