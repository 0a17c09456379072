/*
 * Holds the state of a small WebSocket test client. OpenWebSocket connects to Address, and the
 * callbacks append a readable log to Text. Each text message is parsed from JSON into DataInfo and
 * pushed onto MsgQueue for a consumer to drain. Closing or an error sets the WebSocket field to
 * null, so null means there is no live connection.
 */
using System;
using System.Collections.Generic;
using BestHTTP.WebSocket;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    /// <summary>
    /// WebSocket 调试客户端（WebSocketSimple）的数据：连接地址、要发送的消息、日志文本，
    /// 以及收到的消息（DataInfo 的 JSON）队列。WebSocket 在 OpenWebSocket 之前和关闭之后为 null。
    /// </summary>
    public class WebData
    {
        /// <summary>
        /// 当前连接
        /// </summary>
        public WebSocket WebSocket;

        /// <summary>
        /// 收到的数据，由使用者在主线程逐帧取出
        /// </summary>
        public Queue<DataInfo> MsgQueue = new Queue<DataInfo>();

        /// <summary>
        /// 本机服务地址
        /// </summary>
        public string Address = "ws://127.0.0.1/";

        public string MsgToSend = "Hello World!";

        public string Text = string.Empty;

        /// <summary>
        /// 连接 Address；收到的每条文本消息按 DataInfo 解析后入队
        /// </summary>
        public void OpenWebSocket()
        {
            // Each call creates a new socket and replaces the field; new Uri throws if Address is
            // not a valid absolute URI.
            WebSocket = new WebSocket(new Uri(Address));
            WebSocket.OnOpen += (ws) =>
            {
                Text += "WebSocket Open!\n";
            };
            WebSocket.OnMessage += (ws, message) =>
            {
                Text += string.Format("Message received: {0}\n", message);
                // The log line is written before parsing, so a message that fails to parse still
                // shows in Text.
                MsgQueue.Enqueue(JsonUtility.FromJson<DataInfo>(message));
            };
            WebSocket.OnClosed += (ws, code, message) =>
            {
                Text += string.Format("WebSocket closed! Code: {0} Message: {1}\n", code, message);
                WebSocket = null;
            };
            WebSocket.OnError += (ws, ex) =>
            {
                Text += string.Format("An error occured: {0}\n", ex != null ? ex.Message : "Unknown Error");
                WebSocket = null;
            };
            WebSocket.Open();
        }
    }
}
