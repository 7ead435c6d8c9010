/*
 * Keeps a UI text in step with the current language. Once injected, it subscribes to the
 * language-change signal. On that signal, on enable and on start, it passes the translation of _id
 * to the callback given to Listen, but only when _id and _key are both non-empty. Listen only
 * stores the callback, so a callback set later waits for the next refresh.
 */
using System;
using Acme.Localization.Interfaces;
using Acme.Localization.Signals;
using UnityEngine;
using Zenject;

namespace Acme.Localization.Components
{
    public sealed class TextLocalization : MonoBehaviour
    {
        [SerializeField]
        private string _key;
        [SerializeField]
        private string _id;

        private Action<string> _listener;
        private ILocalizationInternal _localization;
        private SignalBus _signalBus;
        private bool _initialized;

        [Inject]
        public void Construct(SignalBus signalBus, ILocalizationInternal localization)
        {
            // Guard so that a repeated injection does not subscribe to the signal a second time.
            if (_initialized)
            {
                return;
            }
            _localization = localization;
            _signalBus = signalBus;

            _initialized = true;

            signalBus.Subscribe<LocalizationSignal.OnLanguageChanged>(OnLanguageChanged);
        }

        private void OnDestroy()
        {
            // Null-conditional because Construct may never have run.
            _signalBus?.Unsubscribe<LocalizationSignal.OnLanguageChanged>(OnLanguageChanged);
        }

        private void OnLanguageChanged()
        {
                        if (_listener != null && _localization != null && IsOk)
            {
                _listener(_localization.Get(_id));
            }
        }

        private void OnEnable()
        {
            OnLanguageChanged();
        }
        private void Start()
        {
            OnLanguageChanged();
        }
        private bool IsOk => !string.IsNullOrEmpty(_id) && !string.IsNullOrEmpty(_key);

        public void Listen(Action<string> listener)
        {
            _listener = listener;
        }
    }
}
