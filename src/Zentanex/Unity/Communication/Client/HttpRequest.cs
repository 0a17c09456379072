/*
 * Sends one GET or POST through a shared System.Net.Http client on the thread pool and turns the
 * answer, or any exception, into an HttpResponse. The callback is queued through
 * CommunicationManager.Post so it runs inside the main-thread Update. IsSendingMessage and
 * Finished track that lifecycle, and the Client property rebuilds the shared client when the
 * default proxy object changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Zentanex.Unity.Communication.Client
{
    /// <summary>
    /// 一个http请求。SendRequestAsync 在线程池中发送，结果在主线程（CommunicationManager 的场景更新）中交给回调，
    /// 之后 Finished 为 true。
    /// </summary>
    public class HttpRequest : IDisposable
    {
        private static System.Net.Http.HttpClient client;
        private static System.Net.IWebProxy clientProxy;
        private static readonly object clientLock = new object();

        /// <summary>
        /// 进程的代理设置改变时换一个新的 HttpClient（HttpClient 一直用它开始时的代理）
        /// </summary>
        private static System.Net.Http.HttpClient Client
        {
            get
            {
                // The lock keeps concurrent sends from the pool from building two clients at once.
                lock (clientLock)
                {
                    // The proxy is compared by reference, so assigning a new proxy object yields a
                    // fresh client with a 30-second timeout.
                    if (client == null || clientProxy != System.Net.Http.HttpClient.DefaultProxy)
                    {
                        clientProxy = System.Net.Http.HttpClient.DefaultProxy;
                        client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(30) };
                    }
                    return client;
                }
            }
        }

        public HttpRequest()
        {
            // New requests default to GET with a string response.
            Method = WebRequestMethods.Get;
            ResponseType = HttpResponseTypes.String;
        }

        public string Url { get; set; }

        public WebRequestMethods Method { get; set; }

        public HttpResponseTypes ResponseType { get; set; }

        /// <summary>
        /// POST 的内容
        /// </summary>
        public byte[] Data { get; set; }

        public Action<byte[]> BytesCallBack { get; set; }

        public Action<string> StringCallBack { get; set; }

        public Action<XmlDocument> xMLCallBack { get; set; }

        public Action<HttpResponse> ResponseCallback { get; set; }

        /// <summary>
        /// 已发出还没有回调
        /// </summary>
        public bool IsSendingMessage { get; private set; }

        /// <summary>
        /// 回调已经执行
        /// </summary>
        public bool Finished { get; private set; }

        public void SendRequestAsync(Action<HttpResponse> callback)
        {
            IsSendingMessage = true;
            Finished = false;
            // Url, Method and Data are copied before the task starts, so changes made after this
            // call do not affect this send.
            string url = Url;
            WebRequestMethods method = Method;
            byte[] data = Data;
            System.Threading.Tasks.Task.Run(async () =>
            {
                // Headers start empty, so a failure response still has a usable dictionary.
                HttpResponse response = new HttpResponse { Request = this, Headers = new Dictionary<string, string>() };
                try
                {
                    // Any method other than Post is sent as GET.
                    using (var message = new System.Net.Http.HttpRequestMessage(
                        method == WebRequestMethods.Post ? System.Net.Http.HttpMethod.Post : System.Net.Http.HttpMethod.Get, url))
                    {
                        if (method == WebRequestMethods.Post)
                        {
                            // A null Data posts an empty body.
                            message.Content = new System.Net.Http.ByteArrayContent(data ?? new byte[0]);
                        }
                        // ConfigureAwait(false) keeps the continuations on the pool instead of
                        // returning to a captured context.
                        using (var answer = await Client.SendAsync(message).ConfigureAwait(false))
                        {
                            response.status = (int)answer.StatusCode;
                            // For example, version 1.1 with status 404 and reason Not Found gives
                            // "HTTP/1.1 404 Not Found".
                            response.responseLine = "HTTP/" + answer.Version + " " + response.status + " " + answer.ReasonPhrase;
                            foreach (var header in answer.Headers.Concat(answer.Content.Headers))
                            {
                                // Keys are lowercased and repeated values joined with commas; a
                                // name found in both header sets keeps the content header's value
                                // because it is written last.
                                response.Headers[header.Key.ToLower()] = string.Join(",", header.Value);
                            }
                            response.Data = await answer.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        }
                    }
                }
                catch (Exception e)
                {
                    // 连接失败：状态 0，内容为错误信息
                    response.status = 0;
                    response.responseLine = e.Message;
                    // The error text also goes into Data, so byte and string handlers get a
                    // message instead of nothing.
                    response.Data = System.Text.Encoding.UTF8.GetBytes(e.Message);
                }
                // The callback does not run on the pool thread; it waits for the next
                // CommunicationManager.Update.
                CommunicationManager.Post(() =>
                {
                    try
                    {
                        if (callback != null)
                        {
                            callback(response);
                        }
                    }
                    finally
                    {
                        // The finally block marks the request done even if the callback throws,
                        // and that exception still propagates out of Update.
                        IsSendingMessage = false;
                        Finished = true;
                    }
                });
            });
        }

        public virtual void Dispose()
        {
            // Dispose clears the stored callbacks and body; the callback passed to
            // SendRequestAsync is held separately and still runs when the answer arrives.
            BytesCallBack = null;
            StringCallBack = null;
            xMLCallBack = null;
            ResponseCallback = null;
            Data = null;
        }
    }
}
