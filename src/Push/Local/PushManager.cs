/*
 * Creates the local push controller and relays push clicks to static actions, so any code can
 * subscribe to OnLocalOpened or OnFirebaseOpened without holding this instance. Each click is also
 * logged.
 */
using UnityEngine;

namespace Push.Local
{
    public class PushManager
    {
        public readonly IPushController Controller;

        public static System.Action<string> OnFirebaseOpened;
        public static System.Action<PushId> OnLocalOpened;

        public PushManager()
        {
            Controller = new LocalPushController(OnLocalPushClicked, OnFirebasePushClicked);
        }

        public void OnLocalPushClicked(PushId id)
        {
            Debug.Log("[PushManager]: OnLocalPushClicked = " + id);
            OnLocalOpened?.Invoke(id);
        }

        public void OnFirebasePushClicked(string extra)
        {
            Debug.Log("[PushManager]: OnFirebasePushClicked = " + extra);
            OnFirebaseOpened?.Invoke(extra);
        }
    }
}
