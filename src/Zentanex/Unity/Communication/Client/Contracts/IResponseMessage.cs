/*
 * Implemented by messages that are populated from a response's raw bytes.
 */
namespace Zentanex.Unity.Communication.Client.Contracts
{
    /// <summary>
    /// 可以由响应内容构造的消息，见 HttpResponse.GetData
    /// </summary>
    public interface IResponseMessage
    {
        void FillData(byte[] buffer);
    }
}
