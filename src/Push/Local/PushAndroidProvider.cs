/*
 * Sends and cancels local pushes through a static Java bridge. It also creates the listener object
 * that receives push clicks and hands it both callbacks.
 */
using System;
using Extentons.Bridge;
using UnityEngine;

namespace Push.Local
{
    public class PushAndroidProvider : IPushProvider
    {
        private readonly LocalPushListener _listener;
        private readonly INativeBridge _bridge;
        
        public PushAndroidProvider(Action<PushId> onLocal, Action<string> onFirebase)
        {
            _bridge = new AndroidStaticBridge("sdk.push.local.PushManager");

            GameObject sdkObject = new GameObject();
            _listener = sdkObject.AddComponent<LocalPushListener>();
            _listener.OnLocalPushClicked = onLocal;
            _listener.OnFirebasePushClicked = onFirebase;
        }
        
        public void SendPush(PushId id, string title, string message, long startDelay, long repeatDelay, int repeatCount)
        {
            // Arguments go in the Java method's order, which differs from this method's: id, start
            // delay, repeat delay, title, message, count. The id is sent as its integer value.
            _bridge.Invoke("startPush", (int)id, startDelay, repeatDelay, title, message, repeatCount);
        }

        public void CancelPush(PushId id)
        {
            _bridge.Invoke("stopPush", (int)id);
        }

        public void CancelAllPush()
        {
            _bridge.Invoke("stopAll");
        }
    }
}
