/*
 * Keeps a bounded list of reusable HttpRequest objects, handing out an idle one or creating a new
 * one up to the pool size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zentanex.Unity.Communication.Client.Models;
using UnityEngine;
using Zentanex.Unity.Communication.Client.Contracts;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace Zentanex.Unity.Communication.Client.Internals
{
	/// <summary>
	/// 对HttpWebClient的封装，提供连接池功能，以实现对Http连接的最大控制数
	/// </summary>
	public class HttpConnectionPool
	{
		/// <summary>
		/// 最大连接池数
		/// </summary>
		private int maxPoolSize;

		private List<HttpRequest> httpRequests = new List<HttpRequest>();

		public HttpConnectionPool (int maxPoolSize)
		{
			this.maxPoolSize = maxPoolSize;
		}


        /// <summary>
        /// Lowering the size never removes requests already in the list; it only stops new ones
        /// from being created.
        /// </summary>
        public int MaxPoolSize
        {
            get
            {
                return maxPoolSize;
            }
            set
            {
                maxPoolSize = value;
            }
        }

        /// <summary>
        /// Returns the first request whose IsSendingMessage is false, with its Url replaced.
        /// Otherwise it adds a new request if fewer than maxPoolSize exist, or returns null; with a
        /// size of 2 and both requests busy, the caller gets null.
        /// </summary>
        public HttpRequest GetRequest(string url)
        {
            HttpRequest requestObj = null;
            requestObj = httpRequests.FirstOrDefault(r => !r.IsSendingMessage);
            if (requestObj != null)
            {
                requestObj.Url = url;
                return requestObj;
            }
            else
            {

                if (httpRequests.Count < maxPoolSize)
                {
                    requestObj = new HttpRequest { Url = url };
                    httpRequests.Add(requestObj);
                    return requestObj;
                }
                else
                {
                    return null;
                }
            }
        }
  }
}
