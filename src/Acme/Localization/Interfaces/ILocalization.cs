using System;

namespace Acme.Localization.Interfaces
{

    /// <summary>
    /// Localization can return *value* by *domainKey*.
    /// </summary>
    public interface ILocalization
    {

        /// <summary>
        /// Returns a string value for corresponding key.
        /// </summary>
        /// <param name="domainKey">Key for searching.</param>
        string Get(string domainKey);

        /// <summary>
        /// Listens for language change event.
        /// </summary>
        /// <param name="listener">Callback that triggers on language change.</param>
        void Listen(Action listener);
        
        /// <summary>
        /// Removes callback from all events.
        /// </summary>
        /// <param name="listener">Corresponding callback that will be removed.</param>
        void Unlisten(Action listener);
    }
}
