/*
 * A lock-protected static queue lets any thread Post work, and Update, called on the main thread,
 * runs that work before raising SceneUpdate.
 */
using System;
using System.Collections.Generic;

namespace Zentanex.Unity.Communication.Client
{
    /// <summary>
    /// 通信的主线程驱动：宿主每帧调用 Update，先执行线程池里完成的请求排进来的回调，再触发 SceneUpdate
    /// （HttpClient 在其中回收完成的请求并发出排队的请求）。
    /// </summary>
    public class CommunicationManager
    {
        private static readonly object locker = new object();
        private static readonly Queue<Action> mainThreadActions = new Queue<Action>();

        public static event EventHandler SceneUpdate;

        /// <summary>
        /// 排进主线程，下一次 Update 执行
        /// </summary>
        public static void Post(Action action)
        {
            lock (locker)
            {
                mainThreadActions.Enqueue(action);
            }
        }

        public static void Update(object sender)
        {
            while (true)
            {
                Action action;
                // The lock covers only the dequeue, so an action may Post more work, which this
                // same loop runs before it returns.
                lock (locker)
                {
                    if (mainThreadActions.Count == 0)
                    {
                        break;
                    }
                    action = mainThreadActions.Dequeue();
                }
                action();
            }
            if (SceneUpdate != null)
            {
                // Raised on every Update, even when no queued action ran.
                SceneUpdate(sender, EventArgs.Empty);
            }
        }
    }
}
