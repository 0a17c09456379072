/*
 * Implemented by messages that serialize themselves into bytes for sending.
 */
namespace Zentanex.Unity.Communication.Client.Contracts
{
    /// <summary>
    /// 可以发送的消息：转换为用于网络通信的字节数组
    /// </summary>
    public interface IMessage
    {
        byte[] ToArray();
    }
}
