/*
 * Queues HTTP requests and sends them in batches from a per-update callback, capping how many are
 * in flight at once. The Begin methods only enqueue an HttpRequest tagged with a response type and
 * a callback. On each CommunicationManager.SceneUpdate the handler retires finished requests, then
 * sends queued ones while ThreadManager.CurrentThreadCount is below ThreadManager.MaxThreadCount.
 * Each response is routed by its response type to the matching callback, or reported through the
 * Error event when the status is not 200.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Linq;
using System.Xml;
using System.Net;
using Zentanex.Unity.Communication.Client.Models;
using UnityEngine;
using Zentanex.Unity.Communication.Client.Contracts;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Zentanex.Unity.Communication.Client.Internals;

namespace Zentanex.Unity.Communication.Client
{
    public partial class HttpClient
    {
        /// <summary>
        /// Backing field for the lazily created shared instance that CreateInstance returns.
        /// </summary>
        protected static HttpClient currentHttpClient;
		protected static HttpConnectionPool connectionPool;
        //用于发送http请求的表，实际http的请求可能还未发送
        protected List<HttpRequest> requests = new List<HttpRequest>();
        /// <summary>
        /// Holds requests not yet sent; the requests list holds sent ones until they finish and are
        /// disposed.
        /// </summary>
        protected Queue requestQueue = new Queue();

        

        /// <summary>
        /// Every instance subscribes itself to SceneUpdate, so each constructed client pumps its
        /// own queue while sharing ThreadManager's counters.
        /// </summary>
        protected HttpClient()
        {
            CommunicationManager.SceneUpdate += new EventHandler(CommunicationManager_SceneUpdate);
            
        }

		static HttpClient()
		{            
            // The pool is sized from this value only once, here; changing MaxThreadCount later
            // does not resize the existing pool.
            MaxThreadCount = 30;
			connectionPool = new HttpConnectionPool (MaxThreadCount);
		}   

        //最多同时发送的http请求数
        


		public static int MaxThreadCount{
			get;
			set;
		}      
        public static HttpClient CreateInstance()
        {
            if (currentHttpClient == null)
            {
                currentHttpClient = new HttpClient();
            }
            return currentHttpClient;
        }


        /// <summary>
        /// Runs once per scene update. Finished requests are removed, disposed and subtracted from
        /// the counter first, which frees slots before new requests are dequeued. With a limit of
        /// 20 and 18 counted as running, two queued requests are sent this tick and the rest wait.
        /// </summary>
        void CommunicationManager_SceneUpdate(object sender, EventArgs e)
        {
            // ToList takes a snapshot of the finished requests so that the requests list can be
            // modified inside the loop.
            var finishedRequest = requests.Where(request => request.Finished).ToList();

            for (int i = 0; i < finishedRequest.Count; i++)
            {
                HttpRequest req = finishedRequest[i];
                requests.Remove(req);
				req.Dispose();
				ThreadManager.CurrentThreadCount--;
            }

            while (ThreadManager.CurrentThreadCount < ThreadManager.MaxThreadCount && requestQueue.Count != 0)
            {
                HttpRequest httpRequest = requestQueue.Dequeue() as HttpRequest;
				httpRequest.SendRequestAsync(result => {
					// On a non-200 status only String requests still get a callback, which
					// receives the response body; Bytes, XML, Image and other types get only the
					// Error event.
					if (result.Status != 200) {
						RaiseRequestError (result.Status,result.StringContent);
						if (result.Request.ResponseType == HttpResponseTypes.String) {
							result.Request.StringCallBack (result.StringContent);
						}

					}else{
						
                        switch (result.Request.ResponseType)
						{
							case HttpResponseTypes.Bytes:
                                result.Request.BytesCallBack(result.Data);
								break;
							case HttpResponseTypes.Image:
								ProcessImageResponse (result);
								break;
							case HttpResponseTypes.String:
								result.Request.StringCallBack(result.StringContent);
								break;
							case HttpResponseTypes.xML:
								XmlDocument xd= new XmlDocument();
								MemoryStream ms = new MemoryStream(result.Data);
								xd.Load(ms);
                                    ms.Close();
								result.Request.xMLCallBack(xd);
								break;
                                case HttpResponseTypes.MovieTexture:
                                    ProcessMovieTexture(result);
                                    break;
                                case HttpResponseTypes.Response:
                                    result.Request.ResponseCallback(result);
                                    break;
							default:
								break;
						}
					}
				});
                requests.Add(httpRequest);                
				ThreadManager.CurrentThreadCount++;
            }

        }

        /// <summary>
        /// Raised from the response callback for each non-200 status, carrying the status code and
        /// the body text.
        /// </summary>
        public event EventHandler<HttpRequestErrorEventArgs> Error;

        protected virtual void RaiseRequestError(int status,string responseText){
            if (Error != null) {
				Error (this,new HttpRequestErrorEventArgs(){ Status = status,ResponseText = responseText });
            }
        }
       
        public void BeginGetHttpContent(string url, Action<byte[]> callBack)
        {
            requestQueue.Enqueue(new HttpRequest { Url = url, BytesCallBack = callBack, ResponseType = HttpResponseTypes.Bytes, Method = WebRequestMethods.Get });


        }

        public void BeginGetHttpContent(string url, Action<string> callBack)
        {
            requestQueue.Enqueue(new HttpRequest { Url = url, StringCallBack = callBack, ResponseType = HttpResponseTypes.String, Method = WebRequestMethods.Get });
        }

        public void BeginGetHttpContent(string url, Action<XmlDocument> callBack)
        {
            requestQueue.Enqueue(new HttpRequest { Url = url, xMLCallBack = callBack, ResponseType = HttpResponseTypes.xML, Method = WebRequestMethods.Get });

        }



        public void BeginPostHttpContent(string url, byte[] buffer, Action<byte[]> callBack)
        {
            requestQueue.Enqueue(new HttpRequest { Url = url, BytesCallBack = callBack, ResponseType = HttpResponseTypes.Bytes, Method = WebRequestMethods.Post, Data = buffer });
        }

        public void BeginPostHttpContent(string url, byte[] buffer, Action<string> callBack)
        {
            requestQueue.Enqueue(new HttpRequest { Url = url, StringCallBack = callBack, ResponseType = HttpResponseTypes.String, Method = WebRequestMethods.Post, Data = buffer });   
        }

        public void BeginPostHttpContent(string url, byte[] buffer, Action<XmlDocument> callBack)
        {
            requestQueue.Enqueue(new HttpRequest { Url = url, xMLCallBack = callBack, ResponseType = HttpResponseTypes.xML, Method = WebRequestMethods.Post, Data = buffer });
        }

        public void BeginPost(string url, byte[] buffer, Action<HttpResponse> responseCallback)
        {
            // Only BeginPost enforces a size limit: more than 3 × 1024 × 1024 = 3,145,728 bytes
            // throws, and a null buffer throws NullReferenceException on the Length access.
            if (buffer.Length > 1024 * 1024 * 3)
            {
                throw new Exception("http post content length cannot longer than 3M");
            }
            requestQueue.Enqueue(new HttpRequest { Url = url, ResponseCallback = responseCallback, ResponseType = HttpResponseTypes.Response, Method = WebRequestMethods.Post, Data = buffer });
        }

        public void BeginPost(string url, IMessage message, Action<HttpResponse> responseCallback)
        {
            BeginPost(url, message.ToArray(), responseCallback);
        }
    }
}
