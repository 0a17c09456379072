/*
 * Holds the state for one asynchronous HttpWebRequest download: the request, its response and
 * stream, and a read buffer.
 */
using System.Net;
using System.IO;
namespace Assets.Scripts.Views
{
    public class RequestState
    {
        // 这是用Stream.Read异步读一块的大小
        public const int BUFFER_SIZE = 1024;
        // 读取当前请求的数据，以字节数组形式分块存储
        public byte[] BufferRead;

        // 需要异步下载的HttpWebRequest
        public HttpWebRequest request;
        // 下载文件的HttpWebResponse
        public HttpWebResponse response;
        // 响应的Stream读取流
        public Stream responseStream;
    }
}
