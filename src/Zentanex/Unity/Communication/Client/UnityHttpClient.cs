/*
 * Extends HttpClient with Unity texture downloads: image requests are queued as UnityHttpRequest
 * and their response bytes are decoded into a Texture2D. Its own static field gives it a shared
 * instance separate from the one HttpClient.CreateInstance returns, and each instance is
 * subscribed to the same update event.
 */
using System;
using Zentanex.Unity.Communication.Client.Models;
using UnityEngine;

namespace Zentanex.Unity.Communication.Client
{
	public class UnityHttpClient : HttpClient
	{
		protected static UnityHttpClient currentHttpClient;

		public static new UnityHttpClient CreateInstance ()
		{
			if (currentHttpClient == null) {
				currentHttpClient = new UnityHttpClient ();
			}
			return currentHttpClient;
        }



        private UnityHttpClient()
        {
        }

        protected override void ProcessImageResponse(HttpResponse result)
        {
            // The 100 by 100 size is only a starting point; LoadImage replaces it with the decoded
            // image's dimensions.
            Texture2D texture = new Texture2D(100, 100);            

            texture.LoadImage(result.Data);
            ((UnityHttpRequest)result.Request).ImageCallBack(texture);


        }
        public void BeginGetHttpContent(string url, Action<Texture2D> callBack)
        {
            requestQueue.Enqueue(new UnityHttpRequest { Url = url, ImageCallBack = callBack, ResponseType =  HttpResponseTypes.Image,Method = WebRequestMethods.Get });
        }

        public void BeginPostHttpContent(string url, byte[] buffer, Action<Texture2D> callBack)
        {
            requestQueue.Enqueue(new UnityHttpRequest { Url = url, ImageCallBack = callBack, ResponseType = HttpResponseTypes.Image, Method = WebRequestMethods.Post, Data = buffer });
        }


    }
}
