/*
 * Moves this object horizontally with a slider whose range is set once in Awake from the screen
 * width and the side chosen by _leftHand.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderController : MonoBehaviour
{
    [SerializeField] private Slider _slider;
    [SerializeField] private GameObject _lastLad;
    [SerializeField] private bool _leftHand;
    RectTransform _rectTransform;

    private float _posX;
    private void Awake()
    {
        _rectTransform = GetComponent<RectTransform>();
        _posX = 0;
        int width = Screen.width;
        if (_leftHand)
        {
            _slider.maxValue = width * -0.81655407f;
            _slider.minValue = width * -2.6689188f;
            _slider.value = _slider.minValue;
        }
        else
        {
            _slider.maxValue = width * 1.8445946f;
            _slider.minValue = 0f;
            _slider.value = _slider.maxValue;
        }

    }
    private void Update()
    {
        // The x position is the negated slider value, and z is reset to 0; on a 1000-pixel-wide
        // screen, the right-hand setup starts at value 1844.59, placing x at about -1844.6.
        _rectTransform.position = new Vector3(_posX - _slider.value, _rectTransform.position.y);
    }
}
