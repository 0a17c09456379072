/*
 * Event data for HttpClient.Error, carrying the non-200 HTTP status code and the response body
 * text.
 */
using System;

namespace Zentanex.Unity.Communication.Client
{
    public class HttpRequestErrorEventArgs:EventArgs
    {
        public int Status
        {
            get;
            set;
        }

        public string ResponseText
        {
            get;
            set;
        }
    }
}
