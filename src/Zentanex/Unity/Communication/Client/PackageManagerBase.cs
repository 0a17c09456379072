/*
 * Subclasses add received bytes to the shared queue and take complete packages out of it in
 * ProcessQueueToPackage.
 */
using System.Collections.Generic;

namespace Zentanex.Unity.Communication.Client
{
    /// <summary>
    /// 收到的字节先放进队列，由子类拆成完整的包（解决粘包问题）
    /// </summary>
    public abstract class PackageManagerBase
    {
        protected Queue<byte> messageQueue = new Queue<byte>();

        protected abstract object[] ProcessQueueToPackage();
    }
}
