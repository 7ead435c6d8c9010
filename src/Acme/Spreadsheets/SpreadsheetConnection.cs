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
        private UnityWebRequest _request;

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
            
            _request = UnityWebRequest.Post(_settings.Url, form);
            _request.Send();
                
            var begin = Time.realtimeSinceStartup;
            
            // Polls once per frame. Real time is used, so a changed timeScale does not stretch the
            // Timeout.
            while (!_request.isDone)
            {
                if (Time.realtimeSinceStartup - begin >= _settings.Timeout)
                {
                    break;
                }

                yield return null;
            }

            var elapsedTime = Time.realtimeSinceStartup - begin;
                
            // On error the callback is never invoked, so the caller gets no reply.
            if (!String.IsNullOrEmpty(_request.error))
            {
                yield break;
            }
                
            callback.Invoke(_request.downloadHandler.text);
        }
    }
}
