/*
 * Click-driven toggle: each click flips _isOn and swaps which of two images is shown. The chord
 * panel is shown when switching off and hidden when switching on, so it is visible exactly when
 * the off image is.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

public class OpenAccordPanel : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private Image _on;
    [SerializeField] private Image _off;
    [SerializeField] private GameObject _accordPanel;

    [SerializeField] private bool _isOn;


    public void OnPointerClick(PointerEventData eventData)
    {
        Press();
    }

    private void Press()
    {
        if (_isOn)
        {
            _off.gameObject.SetActive(true);
            _on.gameObject.SetActive(false);
            _accordPanel.gameObject.SetActive(true);
            _isOn = false;
        }
        else
        {
            _isOn = true;
            _off.gameObject.SetActive(false);
            _on.gameObject.SetActive(true);
            _accordPanel.gameObject.SetActive(false);
        }
    }
}
