// Stand-in for BestHTTP's WebSocket client, working through .NET's ClientWebSocket (the plug-in can't be had here).
using System;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP.WebSocket
{
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);

    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);

    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, UInt16 code, string message);

    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, Exception ex);

    /// <summary>
    /// A WebSocket connection. Open connects on a worker and keeps receiving; OnOpen, OnMessage
    /// (text messages), OnClosed and OnError are called on the main thread from HTTPManager.OnUpdate,
    /// which the frame loop calls every frame, as with the requests' callbacks. Sends go out one after
    /// another in the order they were made. Close sends the closing handshake; OnClosed follows when the
    /// other side answers it.
    /// </summary>
    public class WebSocket
    {
        private readonly Uri uri;
        private readonly ClientWebSocket socket = new ClientWebSocket();
        private readonly object sendLock = new object();
        private Task sending = Task.CompletedTask;
        private bool closeSent;

        public OnWebSocketOpenDelegate OnOpen;
        public OnWebSocketMessageDelegate OnMessage;
        public OnWebSocketClosedDelegate OnClosed;
        public OnWebSocketErrorDelegate OnError;

        public WebSocket(Uri uri)
        {
            this.uri = uri;
        }

        public bool IsOpen
        {
            get { return socket.State == WebSocketState.Open; }
        }

        public void Open()
        {
            HTTPManager.EnsureUpdater();
            Task.Run(Run);
        }

        /// <summary>Sends a text message.</summary>
        public void Send(string message)
        {
            byte[] data = Encoding.UTF8.GetBytes(message);
            Queue(() => socket.SendAsync(new ArraySegment<byte>(data), WebSocketMessageType.Text, true, CancellationToken.None));
        }

        /// <summary>Closes with the normal closure code (1000).</summary>
        public void Close()
        {
            Close(1000, string.Empty);
        }

        public void Close(UInt16 code, string message)
        {
            lock (sendLock)
            {
                if (closeSent || socket.State != WebSocketState.Open)
                {
                    return;
                }
                closeSent = true;
            }
            Queue(() => socket.CloseOutputAsync((WebSocketCloseStatus)code, message, CancellationToken.None));
        }

        private void Queue(Func<Task> send)
        {
            lock (sendLock)
            {
                sending = sending.ContinueWith(_ => send(), TaskScheduler.Default).Unwrap().ContinueWith(t =>
                {
                    if (t.IsFaulted)
                    {
                        Deliver(() => { if (OnError != null) OnError(this, t.Exception.GetBaseException()); });
                    }
                }, TaskScheduler.Default);
            }
        }

        private async Task Run()
        {
            try
            {
                await socket.ConnectAsync(uri, CancellationToken.None).ConfigureAwait(false);
                Deliver(() => { if (OnOpen != null) OnOpen(this); });

                byte[] buffer = new byte[8192];
                MemoryStream message = new MemoryStream();
                while (true)
                {
                    WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None).ConfigureAwait(false);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        UInt16 code = (UInt16)(result.CloseStatus ?? WebSocketCloseStatus.Empty);
                        string reason = result.CloseStatusDescription ?? string.Empty;
                        if (socket.State == WebSocketState.CloseReceived)
                        {
                            // The other side began the closing handshake: it is answered.
                            await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None).ConfigureAwait(false);
                        }
                        Deliver(() => { if (OnClosed != null) OnClosed(this, code, reason); });
                        return;
                    }
                    message.Write(buffer, 0, result.Count);
                    if (result.EndOfMessage)
                    {
                        string text = result.MessageType == WebSocketMessageType.Text ? Encoding.UTF8.GetString(message.ToArray()) : null;
                        message.SetLength(0);
                        if (text != null)
                        {
                            Deliver(() => { if (OnMessage != null) OnMessage(this, text); });
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Deliver(() => { if (OnError != null) OnError(this, ex); });
            }
        }

        private static void Deliver(Action callback)
        {
            HTTPManager.Enqueue(callback);
        }
    }
}
