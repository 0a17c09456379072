/*
 * Entity change states, stored as a byte and numbered 0 to 3 in order.
 */
namespace Zentanex.Unity.Communication.Client.DataClient
{
    /// <summary>
    /// 实体的状态（序列化为一个字节）
    /// </summary>
    public enum EntityState : byte
    {
        Unchanged,
        Added,
        Changed,
        Deleted
    }
}
