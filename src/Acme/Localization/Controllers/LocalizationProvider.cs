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
            return GetKey(key).Get(_language.CurrentLanguage);
        }

        public string Get(string key, Language language)
        {
            return GetKey(key).Get(language);
        }

        private Key GetKey(string key)
        {
            var storage = _data.Find(key);
            // A missing key is only logged; null is still returned to the caller.
            if (storage == null)
            {
                Debug.LogErrorFormat("[{0}] Key {1} not found!\n", GetType(), key);
            }
            return storage;
        }
    }
}
