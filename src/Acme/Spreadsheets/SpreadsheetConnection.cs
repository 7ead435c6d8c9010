using System;
using System.Collections;
using System.Collections.Generic;
using Spreadsheets;
using UnityEngine;
using UnityEngine.Networking;

namespace Acme.Spreadsheets
{
    /// <summary>
    /// Posts each form to the configured URL and hands the raw response text to the callback.
    /// </summary>
    public class SpreadsheetConnection
    {
        private readonly SpreadsheetSettings _settings;

        public SpreadsheetConnection(SpreadsheetSettings settings)
        {
            _settings = settings;
        }

        public IEnumerator Create(Dictionary<string, string> form, Action<string> callback)
        {
            // Credentials go into every form. The same dictionary cannot be posted twice, because
            // the keys would already exist.
            form.Add("ssid", _settings.Spreadsheet);
            form.Add("pass", _settings.Password);
            
            // Each call has its own request, released when the coroutine ends.
            using var request = UnityWebRequest.Post(_settings.Url, form);
            request.Send();
                
            var begin = Time.realtimeSinceStartup;
            
            // Polls once per frame. Real time is used, so a changed timeScale does not stretch the
            // Timeout. A request still running then is aborted, which sets its error.
            while (!request.isDone)
            {
                if (Time.realtimeSinceStartup - begin >= _settings.Timeout)
                {
                    request.Abort();
                    break;
                }

                yield return null;
            }

            // On error the callback is not invoked; the error is logged.
            if (!String.IsNullOrEmpty(request.error))
            {
                Debug.LogError(request.error);
                yield break;
            }
                
            callback.Invoke(request.downloadHandler.text);
        }
    }
}
