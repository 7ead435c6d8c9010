/*
 * Sends analytics through a static Java bridge and builds the event payloads into a JSON string by
 * hand.
 */
using System.Collections.Generic;
using System.Linq;
using Analytics.Interfaces;
using Extentons.Bridge;

namespace Analytics.Providers
{
    public class AndroidProvider : IAnalyticsProvider
    {
        private readonly INativeBridge _analytics;

        public AndroidProvider()
        {
            _analytics = new AndroidStaticBridge("sdk.Analytics");
        }

        public void SendConversion()
        {
            _analytics.Invoke("sendConversion");
        }

        public void SendEvent(string eventName)
        {
            _analytics.Invoke("sendEvent", eventName);
        }

        public void SendEventJson(string eventName, Dictionary<string, object> node)
        {
            _analytics.Invoke("sendEventJson", eventName, FromDictionaryToJson(node));
        }

        private string FromDictionaryToJson(Dictionary<string, object> dictionary)
        {
            // Nested dictionaries become nested objects. Every other value is written as a quoted
            // string from ToString, so 5 becomes "5", and a null value throws. Example:
            // placement=splash gives {"placement":"splash"}, and an empty dictionary gives {}.
            string[] items = dictionary.Select(kvp =>
            {
                if (kvp.Value is Dictionary<string, object> val)
                {
                    return string.Format("\"{0}\":{1}", kvp.Key, FromDictionaryToJson(val));
                }
                return string.Format("\"{0}\":\"{1}\"", kvp.Key, kvp.Value.ToString());
            }).ToArray();
            return "{" + string.Join(",", items) + "}";
        }
    }
}
