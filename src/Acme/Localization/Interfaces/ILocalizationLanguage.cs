using Acme.Localization.Enums;

namespace Acme.Localization.Interfaces
{

    /// <summary>
    /// Localization has ability to change (user-side) current language. 
    /// </summary>
    public interface ILocalizationLanguage
    {

        /// <summary>
        /// All available languages.
        /// </summary>
        Language[] AvailableLanguages { get; }
        
        /// <summary>
        /// Current used language.
        /// </summary>
        Language CurrentLanguage { get; set; }

        /// <summary>
        /// Sets next language as <c>CurrentLanguage</c>.
        /// </summary>
        void NextLanguage();
        
        /// <summary>
        /// Sets previous language as <c>CurrentLanguage</c>.
        /// </summary>
        void PreviousLanguage();
    }
}
