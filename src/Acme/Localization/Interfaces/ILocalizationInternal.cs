using Acme.Localization.Enums;

namespace Acme.Localization.Interfaces
{
    /// <summary>
    /// Library-grade localization return value by givven key. 
    /// </summary>
    public interface ILocalizationInternal
    {
        
        /// <summary>
        /// Returns a string value of current language for corresponding key.
        /// </summary>
        /// <param name="key">Key for searching.</param>
        string Get(string key);

        /// <summary>
        /// Returns a string value of given language for corresponding key.
        /// </summary>
        /// <param name="key">Key for searching.</param>
        /// <param name="language"><c>Language</c> for which value will be returned.</param>
        string Get(string key, Language language);
    }
}
