/*
 * Serves translations from PlainLocalizationData and turns failures into fixed marker strings
 * instead of exceptions. The one-argument Get reads the language from ILocalizationLanguage at
 * call time. The two-argument Get takes the language from the caller and also reports each
 * requested key to analytics under the "localization" event.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Acme.Localization.Enums;
using Acme.Localization.Interfaces;
using Analytics;
using UnityEngine;
using Zenject;

namespace Acme.Localization.Controllers
{
    public class PlainLocalizationProvider : ILocalizationInternal
    {
        private static readonly StringBuilder _builder = new StringBuilder();
        private readonly PlainLocalizationData _data;
        private readonly ILocalizationLanguage _language;
        private readonly AnalyticsController _analytics;

        [Inject]
        public PlainLocalizationProvider(PlainLocalizationData data, ILocalizationLanguage language, AnalyticsController analytics)
        {
            _data = data;
            _language = language;
            _analytics = analytics;
        }

        public string Get(string key)
        {
            try
            {
                // Returns "-" when either dependency is missing. A key that Find does not match
                // gives NO_TRANSLATE, and any thrown exception is logged and gives EXEPTION.
                if (_data == null || _language == null)
                {
                    return "-";
                }
                _builder.Length = 0;
                var storage = _data.Find(key);

                if (storage != null)
                {
                    return storage.Get(_language.CurrentLanguage);
                }
                return LocalizationManager.NO_TRANSLATE;
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat("[{0}] Get| key={1}. ex={2}", GetType(), key, e.Message);
                return LocalizationManager.EXEPTION;
            }
        }

        public string Get(string key, Language language)
        {
            try
            {
                // The analytics event is sent before the lookup, so keys that fail are reported
                // too. If Find yields null, the call on it throws and the catch answers EXEPTION
                // rather than NO_TRANSLATE.
                SendUseKeys(key);
                return _data.Find(key).Get(language);
            }
            catch (Exception e)
            {
                Debug.LogErrorFormat("[{0}] Get| key={1}. l={2}. ex={3}", GetType(), key, language.ToString(), e.Message);
                return LocalizationManager.EXEPTION;
            }
        }
        private void SendUseKeys(string key)
        {
            _analytics.SendEvent("localization", GetDictionary(key, "1"));
        }
        private Dictionary<string, object> GetDictionary(string key, string value)
        {
            var dictionary = new Dictionary<string, object>();
            dictionary.Add(key, value);
            return dictionary;
        }
    }
}
