// Stand-in for UnityEngine.Networking.UnityWebRequest: posts the form for real through HttpClient.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>
    /// One HTTP request; error is set on a failed connection, an HTTP error status or an abort.
    /// </summary>
    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient _client = new HttpClient();
        private readonly CancellationTokenSource _abort = new CancellationTokenSource();
        private readonly string _url;
        private readonly Dictionary<string, string> _form;
        private Task _task;

        private UnityWebRequest(string url, Dictionary<string, string> form)
        {
            _url = url;
            _form = form;
            downloadHandler = new DownloadHandler();
        }

        public DownloadHandler downloadHandler { get; }

        public string error { get; private set; }

        public bool isDone => _task != null && _task.IsCompleted;

        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields)
        {
            return new UnityWebRequest(uri, formFields);
        }

        public void Send()
        {
            _task = Run();
        }

        private async Task Run()
        {
            try
            {
                var response = await _client.PostAsync(_url, new FormUrlEncodedContent(_form), _abort.Token);
                downloadHandler.text = await response.Content.ReadAsStringAsync();
                if (!response.IsSuccessStatusCode)
                {
                    error = "HTTP/1.1 " + (int) response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (HttpRequestException e)
            {
                error = e.Message;
            }
            catch (OperationCanceledException)
            {
            }
        }

        public void Abort()
        {
            error = "Request aborted";
            _abort.Cancel();
        }

        public void Dispose()
        {
            _abort.Dispose();
        }
    }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }
}
