/*
 * Front end for local pushes that passes requests to the Android provider and gives the provider
 * the click callbacks. A single push is sent with a repeat count of 1 and no repeat delay.
 */
using System;
using UnityEngine;

namespace Push.Local
{
    public class LocalPushController : IPushController
    {
        private readonly IPushProvider _provider;

        public LocalPushController(Action<PushId> onLocal, Action<string> onFirebase)
        {
            _provider = new PushAndroidProvider(onLocal, onFirebase);
        }

        public void SendPush(PushId id, string title, string message, long delay)
        {
            _provider.SendPush(id, title, message, delay, 0, 1);
        }

        public void SendRepeatPush(PushId id, string title, string message, long startDelay, long repeatDelay, int repeatCount)
        {
            _provider.SendPush(id, title, message, startDelay, repeatDelay, repeatCount);
        }

        /// <summary>
        /// Delay until the next whole hour given, counted in seconds and sent in milliseconds.
        /// </summary>
        public void SendPushInHour(PushId id, string title, string message, int hour)
        {
            // Example: at 14:30:20 with hour 9, ((9-14)*60-30)*60-20 = -19820 seconds; adding
            // 86400 gives 66580 seconds, about 18.5 hours, sent as 66580000 ms.
            long countSeconds = ((hour - DateTime.Now.Hour) * 60 - DateTime.Now.Minute) * 60 - DateTime.Now.Second;
            
            if (countSeconds < 0) countSeconds += 86400;

            _provider.SendPush(id, title, message, countSeconds * 1000, 0, 1);
        }

        public void CancelPush(PushId id)
        {
            _provider.CancelPush(id);
        }

        public void CancelAllPush()
        {
            _provider.CancelAllPush();
        }
    }
}
