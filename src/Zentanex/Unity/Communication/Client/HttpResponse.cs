/*
 * Holds one HTTP reply: the status code and response line as public fields, plus headers, raw body
 * bytes and the request that produced it. StringContent decodes the body as UTF-8, and GetData
 * passes the bytes to the FillData method of a newly constructed message object.
 */
using System.Collections.Generic;
using System.Text;
using Zentanex.Unity.Communication.Client.Contracts;

namespace Zentanex.Unity.Communication.Client
{
    /// <summary>
    /// http响应：状态、响应行、头（小写名）、内容和发出它的请求
    /// </summary>
    public class HttpResponse
    {
        public int status;
        public string responseLine;

        public Dictionary<string, string> Headers { get; set; }

        public byte[] Data { get; set; }

        public HttpRequest Request { get; set; }

        public int Status
        {
            get { return status; }
        }

        /// <summary>
        /// 内容按UTF8解码
        /// </summary>
        public string StringContent
        {
            // A null body gives an empty string instead of a decoding error.
            get { return Data == null ? string.Empty : Encoding.UTF8.GetString(Data); }
        }

        /// <summary>
        /// 由内容构造一个响应消息
        /// </summary>
        public T GetData<T>() where T : IResponseMessage, new()
        {
            T result = new T();
            result.FillData(Data);
            return result;
        }
    }
}
