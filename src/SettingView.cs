/*
 * A two-state toggle tile: clicking flips its state and then reports the tile to the callback set
 * in Initialization, while SetSetting changes the state without calling it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using UnityEngine.UI;

public class SettingView : MonoBehaviour,IPointerClickHandler
{
   [SerializeField] private Image _accordImageOn;
   [SerializeField] private Image _accordImageOff;
   [SerializeField] private bool _clamping;
   
    private Action<SettingView> _press;


    public bool Clamping
    {
        get => _clamping;
        private set
        {
            _clamping = value;
            
            _accordImageOn.gameObject.SetActive(_clamping);
            _accordImageOff.gameObject.SetActive(!_clamping);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The state flips before the callback runs, so the handler reads the new value;
        // Initialization must have set the callback before the first click.
        Clamping = !Clamping;
        _press.Invoke(this);
    }

    public void Initialization(Action<SettingView> press)
    {
      
        _press = press;
    }
    
   
    public void SetSetting(bool on)
    {
        Clamping = on;
    } 



}
