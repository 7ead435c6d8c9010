/*
 * Reports analytics to AppMetrica. A conversion becomes an event named conversion, and dictionary
 * payloads go to ReportEvent as they are, with no JSON conversion.
 */
using System.Collections.Generic;
using Analytics.Interfaces;

namespace Analytics.Providers
{
    public class IOSProvider : IAnalyticsProvider
    {
        public IOSProvider()
        {
        }

        public void SendConversion()
        {
            AppMetrica.Instance.ReportEvent("conversion");
        }

        public void SendEvent(string eventName)
        {
            AppMetrica.Instance.ReportEvent(eventName);
        }

        public void SendEventJson(string eventName, Dictionary<string, object> node)
        {
            AppMetrica.Instance.ReportEvent(eventName, node);
        }
    }
}
