using System.Collections.Generic;

namespace Analytics.Interfaces
{

    /// <summary>
    /// Provides analytics.
    /// </summary>
    public interface IAnalyticsProvider
    {

        /// <summary>
        /// Sends referral install tracking event.
        /// </summary>
        void SendConversion();
        
        /// <summary>
        /// Sends tracking event.
        /// </summary>
        /// <param name="eventName">Name of event</param>
        void SendEvent(string eventName);

        /// <summary>
        /// Sends tracking event with a json parameter.
        /// </summary>
        /// <param name="eventName">Name of event</param>
        /// <param name="node">Json in C# dictionary format</param>
        void SendEventJson(string eventName, Dictionary<string, object> node);
    }
}
