/*
 * Public facade for localized text. Lookups go to the injected ILocalizationInternal, and
 * Listen/Unlisten add or remove plain callbacks on the OnLanguageChanged signal, so the same
 * delegate must be passed to both.
 */
using System;
using Acme.Localization.Enums;
using Acme.Localization.Interfaces;
using Acme.Localization.Signals;
using Zenject;

namespace Acme.Localization.Controllers
{
    public class LocalizationManager : ILocalization
    {
        public const string EXEPTION = "Exception";
        public const string NO_TRANSLATE = "No Translations";
        private readonly ILocalizationInternal _localizationInternal;
        private readonly SignalBus _signalBus;

        [Inject]
        public LocalizationManager(ILocalizationInternal localizationInternal, SignalBus signalBus)
        {
            _localizationInternal = localizationInternal;
            _signalBus = signalBus;
        }

        public string Get(string key)
        {
            return _localizationInternal.Get(key);
        }

        public string Get(string key, Language language)
        {
            return _localizationInternal.Get(key, language);
        }

        public string GetText(string domain, params object[] args)
        {
            // Only a null array skips formatting. A call with no arguments passes an empty array,
            // so the text still goes through String.Format; for example, "Score {0}" with args 5
            // gives "Score 5".
            return args == null ? Get(domain) : String.Format(Get(domain), args);
        }

        public void Listen(Action listener)
        {
            _signalBus.Subscribe<LocalizationSignal.OnLanguageChanged>(listener);
        }

        public void Unlisten(Action listener)
        {
            _signalBus.Unsubscribe<LocalizationSignal.OnLanguageChanged>(listener);
        }
    }
}
