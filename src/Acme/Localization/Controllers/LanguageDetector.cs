/*
 * Picks the starting language by mapping the device's system language through LanguageGroups to
 * one of the available languages, and cycles through the available list on request. Every
 * assignment to CurrentLanguage fires OnLanguageChanged, even when the value is unchanged, and
 * this includes the assignment in the constructor.
 */
using System;
using Acme.Localization.Enums;
using Acme.Localization.Interfaces;
using Acme.Localization.Signals;
using Zenject;

namespace Acme.Localization.Controllers
{
    public class LanguageDetector : ILocalizationLanguage
    {
        private readonly SignalBus _signalBus;
        private Language _currentLanguage;

        [Inject]
        public LanguageDetector(Language[] languages, LanguageGroups groups, SignalBus signalBus)
        {
            AvailableLanguages = languages;
            _signalBus = signalBus;

            var currentLanguage = LanguageGroups.Convert(UnityEngine.Application.systemLanguage);
            CurrentLanguage = groups.FindSubstitution(AvailableLanguages, currentLanguage);
        }

        public Language[] AvailableLanguages { get; private set; }

        public Language CurrentLanguage
        {
            get => _currentLanguage;
            set
            {
                _currentLanguage = value;
                _signalBus.Fire<LocalizationSignal.OnLanguageChanged>();
            }
        }

        public void PreviousLanguage()
        {
            var index = Array.IndexOf(AvailableLanguages, CurrentLanguage) - 1;
            if (index < 0)
            {
                index += AvailableLanguages.Length;
            }
            CurrentLanguage = AvailableLanguages[index];
        }

        public void NextLanguage()
        {
            var index = Array.IndexOf(AvailableLanguages, CurrentLanguage) + 1;
            // Wraps with modulo: with three languages and the current one at index 2, 3 % 3 gives
            // 0. A current language not in the list (IndexOf -1) gives index 0.
            CurrentLanguage = AvailableLanguages[index % AvailableLanguages.Length];
        }
    }
}
