// Stand-in for BestHTTP's HTTPManager and its update delegator (the plug-in can't be had here).
using System;
using System.Collections.Concurrent;
using System.Net.Http;
using UnityEngine;

namespace BestHTTP
{
    /// <summary>
    /// Holds the shared HttpClient and the finished requests whose callbacks wait for the main
    /// thread. OnUpdate runs them; an HTTPUpdateDelegator object made on the first Send calls it
    /// every frame, as the plug-in does.
    /// </summary>
    public static class HTTPManager
    {
        private static readonly ConcurrentQueue<Action> finished = new ConcurrentQueue<Action>();
        private static HttpClient client;
        private static System.Net.IWebProxy clientProxy;
        private static GameObject updater;

        internal static HttpClient Client
        {
            get
            {
                // A new client when the process's proxy setting changes, since a client keeps the proxy it began with.
                if (client == null || clientProxy != HttpClient.DefaultProxy)
                {
                    clientProxy = HttpClient.DefaultProxy;
                    SocketsHttpHandler handler = new SocketsHttpHandler
                    {
                        ConnectTimeout = TimeSpan.FromSeconds(20),
                        UseCookies = false,
                        Proxy = clientProxy,
                    };
                    client = new HttpClient(handler) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };
                }
                return client;
            }
        }

        internal static void Enqueue(Action callback)
        {
            finished.Enqueue(callback);
        }

        internal static void EnsureUpdater()
        {
            if (updater == null)
            {
                updater = new GameObject("HTTP Update Delegator");
                updater.AddComponent<HTTPUpdateDelegator>();
                UnityEngine.Object.DontDestroyOnLoad(updater);
            }
        }

        /// <summary>Runs the callbacks of the requests that have ended since the last call.</summary>
        public static void OnUpdate()
        {
            Action callback;
            while (finished.TryDequeue(out callback))
            {
                try
                {
                    callback();
                }
                catch (Exception ex)
                {
                    Debug.LogError(ex.ToString());
                }
            }
        }
    }

    public class HTTPUpdateDelegator : MonoBehaviour
    {
        private void Update()
        {
            HTTPManager.OnUpdate();
        }
    }
}
