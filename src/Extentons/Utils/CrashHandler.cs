/*
 * Collects exception reports from unhandled AppDomain exceptions and from Unity's log stream,
 * drops repeats by stack trace, and queues them. A coroutine started on the passed SDK listener
 * sends at most one report per fixed-update step through the native bridge's sendCrash call. The
 * constructor subscribes to both sources and starts the coroutine, so no other call is needed.
 */
using Extentons.Bridge;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Extentons.Utils
{
    public class CrashHandler
    {
        private readonly INativeBridge _handler;
        private readonly Queue<string> _messages = new Queue<string>();
        private readonly Queue<string> _stackTrace = new Queue<string>();
        private readonly List<string> _cacheHandledExceptions = new List<string>();
        public CrashHandler(global::Advertising.AdSDK.AdSDKListener sdk)
        {
            AppDomain.CurrentDomain.UnhandledException += HandleException;
            Application.logMessageReceived += HandleLog;
            _handler = new AndroidStaticBridge("sdk.CrashReportHandler");
            sdk.StartCoroutine(Update());
        }
        public IEnumerator Update()
        {
            while (true)
            {
                // HandleLog fills both queues together, so taking one item from each keeps a
                // message paired with its own stack trace.
                if (_messages.Count > 0 && _stackTrace.Count > 0)
                    SendCrash(_messages.Dequeue(), _stackTrace.Dequeue());
                yield return new WaitForFixedUpdate();
            }
        }

        private void HandleException(object sender, UnhandledExceptionEventArgs eArgs)
        {
            Exception e = (Exception)eArgs.ExceptionObject;
            HandleLog(e.Message, e.StackTrace, LogType.Exception);
        }
        private void HandleLog(string message, string stackTraceString, LogType type)
        {
            if (type != LogType.Exception)
                return;
            // The cache keeps every trace it has seen, so an identical stack trace is reported
            // only once.
            if (_cacheHandledExceptions.Contains(stackTraceString))
                return;
            _cacheHandledExceptions.Add(stackTraceString);
            _messages.Enqueue($"{type}:{message}");
            _stackTrace.Enqueue(stackTraceString);
        }

        private void SendCrash(string message, string stackTrace)
        {
            _handler.Invoke("sendCrash", message, stackTrace);
        }
    }

}
