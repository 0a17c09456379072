/*
 * Holds process-wide counters that throttle HTTP sending. HttpClient increments CurrentThreadCount
 * for each request it sends, decrements it when one finishes, and sends only while the count is
 * below MaxThreadCount, which starts at 20. BeginGetWWW queues a callback in waitForWWWQueue.
 */
using System;
using System.Collections.Generic;
using Zentanex.Unity.Communication.Client.Models;
using UnityEngine;
using System.Threading;
using System.Runtime.Serialization.Formatters.Binary;


namespace Zentanex.Unity.Communication.Client.Internals
{
	internal static class ThreadManager
	{
		private static int maxThreadCount;
		private static int currentThreadCount;
		private static Queue<Action> waitForWWWQueue;
		static ThreadManager(){
			waitForWWWQueue = new Queue<Action> ();
			//最多同时发送的http请求数
			MaxThreadCount = 20;
			//当前正在运行的http请求数
			CurrentThreadCount = 0;
		}

		public static int MaxThreadCount{
			get{
				return maxThreadCount;
			}
			set{
				maxThreadCount = value;
			}
		}

		public static int CurrentThreadCount{
			get{
				return currentThreadCount;
			}
			set{
				currentThreadCount = value;
			}
		}

		/// <summary>
		/// 开始获取WWW，该操作在进入线程池前是放置在一个集中控制器中，方便协同控制
		/// </summary>
		private static void BeginGetWWW (Action callback)
		{
			waitForWWWQueue.Enqueue (callback);
		}

		public static void WaiteThread(){
			ManualResetEvent waitEvent = new ManualResetEvent (true);
		}
	}
}
