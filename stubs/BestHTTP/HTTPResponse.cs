// Stand-in for BestHTTP's HTTPResponse (the plug-in can't be had here).
using System.Text;

namespace BestHTTP
{
    public class HTTPResponse
    {
        private string dataAsText;

        internal HTTPResponse(int statusCode, string message, byte[] data)
        {
            StatusCode = statusCode;
            Message = message ?? string.Empty;
            Data = data ?? new byte[0];
        }

        public int StatusCode { get; private set; }

        /// <summary>The reason phrase of the status line.</summary>
        public string Message { get; private set; }

        public byte[] Data { get; private set; }

        /// <summary>A 2xx answer, or 304 (not modified).</summary>
        public bool IsSuccess
        {
            get { return (StatusCode >= 200 && StatusCode < 300) || StatusCode == 304; }
        }

        /// <summary>The body read as UTF-8.</summary>
        public string DataAsText
        {
            get
            {
                if (dataAsText == null)
                {
                    dataAsText = Encoding.UTF8.GetString(Data);
                }
                return dataAsText;
            }
        }
    }
}
