/*
 * A two-state view that shows _imageOn and hides _imageOff when Clamping is true, and the reverse
 * when false. State changes go only through SetAccord, OnAccord, OffAccord and Toogle, which all
 * route into the Clamping setter.
 */
using Panels;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace Helpers
{
    public class ToggleView : MonoBehaviour, IPointerClickHandler
    {
        private StartAccordsPanel _accordsPanel;
        [SerializeField] protected Image _imageOn;
        [SerializeField] protected Image _imageOff;
        [SerializeField] protected bool _clamping;

        [Inject]
        public void Initialize(StartAccordsPanel accordsPanel)
        {
            _accordsPanel = accordsPanel;
        }
        public bool Clamping
        {
            get => _clamping;
            // The serialized starting value is not reflected in the images until this setter runs.
            private set
            {
                _clamping = value;
                _imageOn.gameObject.SetActive(_clamping);
                _imageOff.gameObject.SetActive(!_clamping);
            }
        }
        public void OnPointerClick(PointerEventData eventData)
        {

        }

        public void OffAccord()
        {

            SetAccord(false);
        }
        public void OnAccord()
        {

            SetAccord(true);
        }
        public void SetAccord(bool on)
        {
            Clamping = on;
        }
        public bool Toogle()
        {
            // Flips the state and returns the new value, updating the images on each call.
            Clamping = !Clamping;
            return Clamping;
        }
    }
}
