/*
 * Keeps one persistent push listener and turns native push clicks into C# callbacks.
 */
using System;
using UnityEngine;

namespace Push.Local
{
    public class LocalPushListener : MonoBehaviour
    {
        private static LocalPushListener _instanceSdk;
        public Action<PushId> OnLocalPushClicked;
        public Action<string> OnFirebasePushClicked;

        public void Awake()
        {
            // The first instance names its object PushListener, hides it and keeps it across scene
            // loads; any later instance destroys its own object.
            if (_instanceSdk == null)
            {
                _instanceSdk = this;
                gameObject.name = "PushListener";
                gameObject.hideFlags = HideFlags.HideInHierarchy;
                DontDestroyOnLoad(gameObject);
            }
            else
            {
                Destroy(gameObject);
            }
        }


        #region Внутренний сдк

        public void PUSHED_LOCAL(string pushId)
        {
            // The id arrives as text. int.Parse throws on non-numeric input, and the number is
            // cast to PushId without a range check.
            PushId idPush = (PushId) int.Parse(pushId);
            Debug.Log("[DTS] Info: onPushLocalRecieve: Notification with id [" + idPush + "]");
            OnLocalPushClicked?.Invoke(idPush);
        }

        public void PUSHED_FIREBASE(string extra)
        {
            Debug.Log("[DTS] Info: onPushFirebaseRecieve: Notification with extra [" + extra + "]");
            OnFirebasePushClicked?.Invoke(extra);
        }

        #endregion
    }
}
