using Acme.Localization.Enums;
using Acme.Localization.Interfaces;
using UnityEngine;
using Zenject;

namespace Acme.Localization.Controllers
{
    /// <summary>
    /// Looks keys up in PlainLocalizationData and resolves the language at call time.
    /// </summary>
    public class LocalizationProvider : ILocalizationInternal
    {
        private readonly PlainLocalizationData _data;
        private readonly ILocalizationLanguage _language;

        [Inject]
        public LocalizationProvider(PlainLocalizationData data, ILocalizationLanguage language)
        {
            _data = data;
            _language = language;
        }

        public string Get(string key)
        {
            return Get(key, _language.CurrentLanguage);
        }

        public string Get(string key, Language language)
        {
            var storage = GetKey(key);
            return storage == null ? LocalizationManager.NO_TRANSLATE : storage.Get(language);
        }

        private Key GetKey(string key)
        {
            var storage = _data.Find(key);
            // A missing key is logged and gives null, for which Get answers NO_TRANSLATE.
            if (storage == null)
            {
                Debug.LogErrorFormat("[{0}] Key {1} not found!\n", GetType(), key);
            }
            return storage;
        }
    }
}
