/*
 * Forwards analytics events to the Android provider and keeps a count of its own constructions
 * across sessions in PlayerPrefs.
 */
using System.Collections.Generic;
using Analytics.Interfaces;
using Analytics.Providers;
using UnityEngine;

namespace Analytics
{
    public class AnalyticsController
    {
        private readonly IAnalyticsProvider _provider;

        private static int Conversions
        {
            get { return PlayerPrefs.GetInt("conversions", 0); }
            set { PlayerPrefs.SetInt("conversions", value); }
        }

        public AnalyticsController()
        {
            _provider = new AndroidProvider();
            SendConversion();
        }

        public void SendEvent(string eventName)
        {
            _provider.SendEvent(eventName);
        }

        public void SendEvent(string eventName, Dictionary<string, object> node)
        {
            _provider.SendEventJson(eventName, node);
        }

        private void SendConversion()
        {
            Conversions++;
            
            // Every third construction sends a conversion and resets the stored count: 2 becomes
            // 3, the conversion goes out and 0 is saved.
            if (Conversions == 3) {
                _provider.SendConversion();
                Conversions = 0;
            }
        }
    }
}
