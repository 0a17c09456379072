// Stand-in for the Aliyun OSS SDK's client (OssClient, ObjectMetadata, PutObjectResult, OssException) (the SDK can't be had here).
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Aliyun.OSS.Common;

namespace Aliyun.OSS
{
    public class ObjectMetadata
    {
        public string CacheControl { get; set; }
        public string ContentType { get; set; }
    }

    public class PutObjectResult
    {
    }

    /// <summary>
    /// Does no cloud storage itself: each call is a plain HTTP request to the endpoint the caller
    /// names, in the bucket's virtual-host form (http://bucket.endpoint/key), through HttpClient
    /// and so through the HTTP_PROXY the environment gives. A file host that keeps what is put
    /// (such as the backend stand-in) answers; anything else ends in an OssException. No request
    /// is signed.
    /// </summary>
    public class OssClient
    {
        private static readonly HttpClient http = new HttpClient(new SocketsHttpHandler { Proxy = new CurrentProxy() }) { Timeout = TimeSpan.FromSeconds(30) };

        /// <summary>The process's proxy setting as it is at each request (a client otherwise keeps the one it began with).</summary>
        private sealed class CurrentProxy : IWebProxy
        {
            public ICredentials Credentials { get; set; }

            public Uri GetProxy(Uri destination)
            {
                return HttpClient.DefaultProxy.GetProxy(destination);
            }

            public bool IsBypassed(Uri host)
            {
                return HttpClient.DefaultProxy.IsBypassed(host);
            }
        }
        private readonly Uri endpoint;

        public OssClient(string endpoint, string accessKeyId, string accessKeySecret)
        {
            this.endpoint = new Uri(endpoint.Contains("://") ? endpoint : "http://" + endpoint);
        }

        /// <summary>True when the bucket's address answers a HEAD with success, false on 404.</summary>
        public bool DoesBucketExist(string bucketName)
        {
            using (HttpResponseMessage answer = Send(HttpMethod.Head, BucketUri(bucketName, null), null, null))
            {
                if (answer.StatusCode == HttpStatusCode.NotFound)
                {
                    return false;
                }
                Check(answer);
                return true;
            }
        }

        public void CreateBucket(string bucketName)
        {
            using (HttpResponseMessage answer = Send(HttpMethod.Put, BucketUri(bucketName, null), new byte[0], null))
            {
                Check(answer);
            }
        }

        /// <summary>PUTs the file's bytes to http://bucket.endpoint/key.</summary>
        public PutObjectResult PutObject(string bucketName, string key, string fileToUpload)
        {
            return PutObject(bucketName, key, fileToUpload, null);
        }

        private PutObjectResult PutObject(string bucketName, string key, string fileToUpload, ObjectMetadata metadata)
        {
            byte[] data = File.ReadAllBytes(fileToUpload);
            using (HttpResponseMessage answer = Send(HttpMethod.Put, BucketUri(bucketName, key), data, metadata))
            {
                Check(answer);
                return new PutObjectResult();
            }
        }

        /// <summary>PutObject on a worker; callback runs there when it ends (EndPutObject gives the result or throws).</summary>
        public IAsyncResult BeginPutObject(string bucketName, string key, string fileToUpload, ObjectMetadata metadata, AsyncCallback callback, object state)
        {
            Task<PutObjectResult> task = Task.Factory.StartNew(s => PutObject(bucketName, key, fileToUpload, metadata), state);
            if (callback != null)
            {
                task.ContinueWith(t => callback(t));
            }
            return task;
        }

        public PutObjectResult EndPutObject(IAsyncResult asyncResult)
        {
            return ((Task<PutObjectResult>)asyncResult).GetAwaiter().GetResult();
        }

        private Uri BucketUri(string bucketName, string key)
        {
            UriBuilder builder = new UriBuilder(endpoint);
            builder.Host = bucketName + "." + endpoint.Host;
            builder.Path = key == null ? "/" : "/" + key.TrimStart('/');
            return builder.Uri;
        }

        private static HttpResponseMessage Send(HttpMethod method, Uri uri, byte[] body, ObjectMetadata metadata)
        {
            HttpRequestMessage request = new HttpRequestMessage(method, uri);
            if (body != null)
            {
                request.Content = new ByteArrayContent(body);
                if (metadata != null && metadata.ContentType != null)
                {
                    request.Content.Headers.TryAddWithoutValidation("Content-Type", metadata.ContentType);
                }
            }
            if (metadata != null && metadata.CacheControl != null)
            {
                request.Headers.TryAddWithoutValidation("Cache-Control", metadata.CacheControl);
            }
            try
            {
                return http.Send(request);
            }
            catch (Exception ex)
            {
                throw new OssException("NetError", ex.Message, ex);
            }
        }

        private static void Check(HttpResponseMessage answer)
        {
            if (!answer.IsSuccessStatusCode)
            {
                throw new OssException(((int)answer.StatusCode).ToString(), "OSS request failed: " + (int)answer.StatusCode + " " + answer.ReasonPhrase, null);
            }
        }
    }
}

namespace Aliyun.OSS.Common
{
    public class OssException : Exception
    {
        public OssException(string errorCode, string message, Exception innerException)
            : base(message, innerException)
        {
            ErrorCode = errorCode;
        }

        public string ErrorCode { get; private set; }
    }
}
