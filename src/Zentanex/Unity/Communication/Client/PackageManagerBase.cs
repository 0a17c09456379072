using System.Collections.Generic;

namespace Zentanex.Unity.Communication.Client
{
    /// <summary>
    /// 收到的字节先放进队列，由子类拆成完整的包（解决粘包问题）
    /// </summary>
    public abstract class PackageManagerBase
    {
        protected Queue<byte> messageQueue = new Queue<byte>();

        /// <summary>
        /// 加入收到的字节，返回已经完整的包
        /// </summary>
        public object[] Receive(byte[] buffer)
        {
            foreach (var b in buffer)
            {
                messageQueue.Enqueue(b);
            }
            return ProcessQueueToPackage();
        }

        protected abstract object[] ProcessQueueToPackage();
    }
}
