using System;
using Acme.Localization.Enums;

namespace Acme.Localization
{
    /// <summary>
    /// One localized string: its name, its unique id and one text per language.
    /// </summary>
    [Serializable]
    public class Key
    {
        public string Name;
        public string Id;
        public Value[] Values;

        /// <summary>
        /// The text in the given language, or null when the key has none for it.
        /// </summary>
        public string Get(Language language)
        {
            var value = Array.Find(Values, v => v.Language == language);
            return value == null ? null : value.Text;
        }
    }
}
