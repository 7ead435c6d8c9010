/*
 * Declares LocalizationSignal with an empty nested OnLanguageChanged class that carries no data.
 */
namespace Acme.Localization.Signals
{
    public class LocalizationSignal
    {
        public class OnLanguageChanged
        {
        }
    }
}
