// Stand-in for BestHTTP's HTTPRequest, sending through .NET's HttpClient (the plug-in can't be had here).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP
{
    /// <summary>
    /// An HTTP request. Send starts it on a worker; the answer is handed to the callback on the
    /// main thread, from HTTPManager.OnUpdate, which the frame loop calls every frame. Fields
    /// added with AddField go as an application/x-www-form-urlencoded body, whose content type
    /// replaces a Content-Type header set on the request. The client takes its proxy from the
    /// environment (HTTP_PROXY), like every .NET HttpClient.
    /// </summary>
    public class HTTPRequest
    {
        private readonly Uri uri;
        private readonly HTTPMethods methodType;
        private readonly OnHttpResponseDelegate callback;
        private readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        private List<KeyValuePair<string, string>> fields;

        public HTTPRequest(Uri uri, OnHttpResponseDelegate callback)
            : this(uri, HTTPMethods.Get, callback)
        {
        }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnHttpResponseDelegate callback)
        {
            this.uri = uri;
            this.methodType = methodType;
            this.callback = callback;
            Timeout = TimeSpan.FromSeconds(60);
        }

        /// <summary>Time allowed for the whole request, from sending to the last byte of the answer.</summary>
        public TimeSpan Timeout { get; set; }

        /// <summary>Sets a header, replacing an earlier value of the same name.</summary>
        public void SetHeader(string name, string value)
        {
            headers.RemoveAll(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase));
            headers.Add(new KeyValuePair<string, string>(name, value));
        }

        public void AddField(string fieldName, string value)
        {
            if (fields == null)
            {
                fields = new List<KeyValuePair<string, string>>();
            }
            fields.Add(new KeyValuePair<string, string>(fieldName, value ?? string.Empty));
        }

        public HTTPRequest Send()
        {
            HTTPManager.EnsureUpdater();
            HttpRequestMessage message = BuildMessage();
            Task.Run(() => Run(message));
            return this;
        }

        private HttpRequestMessage BuildMessage()
        {
            HttpRequestMessage message = new HttpRequestMessage(ToHttpMethod(methodType), uri);
            string contentType = null;
            foreach (KeyValuePair<string, string> header in headers)
            {
                if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
                {
                    contentType = header.Value;
                }
                else
                {
                    message.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            if (fields != null)
            {
                message.Content = new FormUrlEncodedContent(fields);
            }
            else if (contentType != null && (methodType == HTTPMethods.Post || methodType == HTTPMethods.Patch))
            {
                message.Content = new ByteArrayContent(new byte[0]);
                message.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
            }
            return message;
        }

        private async Task Run(HttpRequestMessage message)
        {
            HTTPResponse response = null;
            try
            {
                using (CancellationTokenSource cts = new CancellationTokenSource(Timeout))
                using (HttpResponseMessage answer = await HTTPManager.Client.SendAsync(message, cts.Token).ConfigureAwait(false))
                {
                    byte[] data = await answer.Content.ReadAsByteArrayAsync(cts.Token).ConfigureAwait(false);
                    response = new HTTPResponse((int)answer.StatusCode, answer.ReasonPhrase, data);
                }
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.Log("HTTPRequest " + methodType + " " + uri + " failed: " + ex.Message);
            }
            finally
            {
                message.Dispose();
            }
            HTTPManager.Enqueue(() =>
            {
                if (callback != null)
                {
                    callback(this, response);
                }
            });
        }

        private static HttpMethod ToHttpMethod(HTTPMethods method)
        {
            switch (method)
            {
                case HTTPMethods.Post: return HttpMethod.Post;
                case HTTPMethods.Delete: return HttpMethod.Delete;
                case HTTPMethods.Patch: return HttpMethod.Patch;
                default: return HttpMethod.Get;
            }
        }
    }
}
