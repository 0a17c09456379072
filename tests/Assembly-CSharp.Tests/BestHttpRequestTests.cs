using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Assets.Comm.Scripts;
using BestHTTP;
using UnityEngine;
using Xunit;

namespace SunHouse.Tests
{
    /// <summary>
    /// A request the program builds with SunHouseHelper.Request reaches an HTTP server with the
    /// project's headers, and its callback gets the server's answer on the thread that runs the
    /// frames.
    /// </summary>
    public class BestHttpRequestTests
    {
        [Fact]
        public void RequestReachesServerAndCallbackGetsAnswer()
        {
            int port = FreePort();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            string seenPath = null;
            string seenAuthorization = null;
            string seenRequestedWith = null;
            Thread server = new Thread(() =>
            {
                HttpListenerContext context = listener.GetContext();
                seenPath = context.Request.Url.AbsolutePath;
                seenAuthorization = context.Request.Headers["Authorization"];
                seenRequestedWith = context.Request.Headers["X-Requested-With"];
                byte[] body = Encoding.UTF8.GetBytes("{\"now\":\"2026-01-01 00:00:00\"}");
                context.Response.StatusCode = 200;
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
            server.IsBackground = true;
            server.Start();

            try
            {
                EngineLoop.Reset();
                SunHouseHelper.Access_token = "token-1";
                int mainThread = Thread.CurrentThread.ManagedThreadId;
                HTTPResponse answer = null;
                int callbackThread = -1;
                bool called = false;
                SunHouseHelper.Request("http://127.0.0.1:" + port + "/api/now", (req, resp) =>
                {
                    answer = resp;
                    callbackThread = Thread.CurrentThread.ManagedThreadId;
                    called = true;
                }, HTTPMethods.Get).Send();

                // The answer is handed over in a frame, as in the running program.
                DateTime until = DateTime.UtcNow.AddSeconds(10);
                while (!called && DateTime.UtcNow < until)
                {
                    EngineLoop.Tick();
                    Thread.Sleep(10);
                }

                Assert.True(called);
                Assert.Equal(mainThread, callbackThread);
                Assert.NotNull(answer);
                Assert.True(answer.IsSuccess);
                Assert.Equal(200, answer.StatusCode);
                Assert.Equal("{\"now\":\"2026-01-01 00:00:00\"}", answer.DataAsText);
                Assert.Equal("/api/now", seenPath);
                Assert.Equal("Bearer token-1", seenAuthorization);
                Assert.Equal("XMLHttpRequest", seenRequestedWith);
            }
            finally
            {
                listener.Stop();
            }
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }
    }
}
