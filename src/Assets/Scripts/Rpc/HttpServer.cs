/*
 * Runs a local HTTP endpoint and turns its requests into events for Unity's main thread. Awake
 * opens a TCP listener on the loopback address and starts a background thread in listen. That
 * thread gives each accepted client to an HttpProcessor on its own thread, and GET and POST
 * requests are routed to the abstract OnGet and OnPost of a subclass. Those worker threads put
 * events into the shared _events queue. The Timer coroutine on the main thread takes them out and
 * raises AddFrameEvent. OnApplicationQuit stops the listener and waits for the accept thread to
 * end.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using System;

namespace Assets.Scripts.Rpc
{
    abstract public class HttpServer : SingletonBehaviour<HttpServer>
    {
        protected int port;
        private TcpListener listener;
        private Thread _thread;
        /// <summary>
        /// Loop flag read by the accept thread; it is only cleared on quit.
        /// </summary>
        private bool is_active = true;
        /// <summary>
        /// Shared by the request threads, which enqueue, and the main-thread coroutine, which
        /// dequeues; every access locks on the queue object itself.
        /// </summary>
        protected Queue<BaseEvent> _events;
        public static class ExtensionFile
        {
            public static string FBX = ".fbx";
            public static string OBJ = ".obj";
            public static string INFO = ".info";
        }
        public enum RetCode
        {
            SUC = 0,
            NonExistentPath = 1,
            FrameData = 2,
        }
        /// <summary>
        /// 可开启HttpServer的lesten方法，并监听HttpProcessor对象（HttpProcessor对象就是http请求的处理类）。
        /// </summary>
        public void listen()
        {
            // Each accepted client gets its own thread, so a slow request does not block later
            // accepts.
            while (is_active)
            {
                TcpClient s;
                try
                {
                    s = listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    // AcceptTcpClient throws once listener.Stop runs during quit, which ends this
                    // thread and lets the Join return.
                    return;
                }
                HttpProcessor processor = new HttpProcessor(s, this);
                Thread thread = new Thread(new ThreadStart(processor.process));
                thread.Start();
                Thread.Sleep(1);
            }
        }
        public abstract void OnGet(HttpProcessor p);
        public abstract void OnPost(HttpProcessor p, StreamReader inputData);
        /// <summary>
        /// HttpServer处理HttpProcessor中传过来的GET请求
        /// </summary>
        /// <param name="p"></param>
        public void handleGETRequest(HttpProcessor p)
        {
            OnGet(p);
        }

        /// <summary>
        /// HttpServer处理HttpProcessor中传过来的POST请求
        /// </summary>
        /// <param name="p"></param>
        /// <param name="inputData"></param>
        public void handlePOSTRequest(HttpProcessor p, StreamReader inputData)
        {
            OnPost(p, inputData);
        }
        protected override void Awake()
        {
            base.Awake();
            // The queue is created before the listener thread starts, so a request handler never
            // finds _events null.
            _events = new Queue<BaseEvent>();
            StartCoroutine(Timer());

            // The port is fixed and bound to loopback only, so only clients on the same machine
            // can connect.
            port = 15730;
            Debug.Log(IPAddress.Loopback);
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();

            _thread = new Thread(new ThreadStart(listen));
            _thread.Start();
        }

        private void OnApplicationQuit()
        {
            Debug.Log("stop httpserver");
            // The flag is cleared first, then Stop unblocks AcceptTcpClient, then the thread is
            // joined.
            is_active = false;
            listener.Stop();
            _thread.Join();
        }
        //事件委托
        public delegate void EventHandler(string param);
        //事件实体
        public event HttpServer.EventHandler AddFrameEvent;

        //间隔0.02s去更新主线程中的UI
        IEnumerator Timer()
        {
            while (true)
            {
                yield return new WaitForSeconds(0.02f);

                // At most one event is taken per 0.02 s tick, so a burst of 50 queued events takes
                // about one second to drain.
                lock (_events)
                {
                    if (_events.Count > 0)
                    {
                        var @evt = _events.Dequeue();
                        Debug.Log("Event:" + @evt);
                        // Events with any other type string are dequeued, logged and dropped.
                        switch (evt.type)
                        {
                            case "FrameEvent":
                                var frameEvt = evt as FrameEvent;
                                if (frameEvt != null)
                                {
                                    Debug.Log("data:" + frameEvt.data);

                                    // Subscribers run on the main thread but inside the lock, so a
                                    // long handler stalls request threads waiting to enqueue.
                                    if (this.AddFrameEvent != null)
                                        this.AddFrameEvent(frameEvt.data);
                                }
                                break;
                        }
                    }
                }
            }
        }
    }
}
