/*
 * Uploads local files to one fixed Aliyun OSS endpoint and bucket, through a lazily created shared
 * instance whose constructor builds the client and creates the bucket if it is absent. UploadFile
 * puts an object synchronously and returns the public URL made from the bucket prefix and the key,
 * or error text. AsyncPutObject starts an asynchronous put and then blocks on a static
 * AutoResetEvent. PutObjectCallback ends the put, records success, raises PutObjectCallbackEvent
 * and sets that event. After CloseOSS drops the client, UploadFile returns "NetError" and
 * AsyncPutObject returns false.
 */
using Aliyun.OSS;
using Aliyun.OSS.Common;
using System;
using System.Threading;
using UnityEngine;

namespace Assets.Scripts.Comm
{
    public class OssApi
    {
        private const string accessKeyId = "<OSS_ACCESS_KEY_ID>";
        private const string accessKeySecret = "<OSS_ACCESS_KEY_SECRET>";
        private const string endpoint = "oss-cn-qingdao.aliyuncs.com";

        private OssClient client;
        private string Bucket { get { return "example-bucket"; } }
        /// <summary>
        /// The public URL is this prefix, a slash and the object key; for example, key "img/a.png"
        /// ends the URL with "/img/a.png".
        /// </summary>
        private string FileUrlPrefix { get { return "http://"+Bucket+".oss-cn-qingdao.aliyuncs.com"; } }

        private static OssApi instance;
        public OssApi()
        {
            if (client == null)
            {
                client = new OssClient("http://" + endpoint, accessKeyId, accessKeySecret);
                // A failed existence check or bucket creation is only written to the console, and
                // the client stays assigned.
                try
                {
                    if (!client.DoesBucketExist(Bucket))
                    {
                        client.CreateBucket(Bucket);
                    }
                }
                catch (System.Exception ex)
                {
                    Console.WriteLine("Check object Exist failed. {0}", ex.Message);
                }
            }
        }

        /// <summary>
        /// The first call constructs the client and runs the bucket check, and later calls reuse
        /// that instance.
        /// </summary>
        public static OssApi GetInstance()
        {
            if (instance == null)
            {
                instance = new OssApi();
            }
            return instance;
        }

        /// <summary>
        /// 文件名   文件路径  返回文件的URL地址
        /// </summary>
        /// <param name="file">文件路径</param>
        /// <param name="key">文件名称</param>
        /// <returns></returns>
        public string UploadFile(string file, string key,out string exception,out string errorCode)
        {
            try
            {
                // The URL is built from the fixed prefix before the put rather than taken from the
                // put result, and it is returned only when PutObject does not throw.
                string path= FileUrlPrefix + "/" + key;
                Debug.Log("OSS   Path:"+path);
                Debug.Log("oss is null ?: " + (client == null));
                // The third argument is the local path of the file, whose contents become the
                // object stored under the key.
                var result = client.PutObject(Bucket, key, file);
                exception = string.Empty;
                errorCode = string.Empty;
                return path;
            }
            catch (OssException ex)
            {
                // On a service error the return value is the exception's full text and not a URL,
                // so callers should detect failure through errorCode or exception rather than
                // through the returned string.
                exception = ex.Message;
                errorCode = ex.ErrorCode;
                Debug.Log("Check object Exist failed. " + ex.Message);
                return ex.ToString();
            }
            catch (Exception ex)
            {
                // Any other failure, including a null client after CloseOSS, reports "NetError" in
                // all three outputs.
                exception = "NetError";
                errorCode = "NetError";
                Debug.Log(ex.Message);
                return "NetError";
            }
        }

        /// <summary>
        /// The event is static, so every instance shares it; it starts unsignaled and resets itself
        /// after releasing one waiter, so each WaitOne consumes exactly one Set from the callback.
        /// </summary>
        static AutoResetEvent _event = new AutoResetEvent(false);
        /// <summary>
        /// Set by PutObjectCallback once EndPutObject has ended without error; AsyncPutObject returns it.
        /// </summary>
        static bool _putSucceeded;

        /// <summary>
        /// 上传OSS 委托  
        /// </summary>
        /// <param name="param">参数</param>
        public delegate void EventHandler(string param);
        /// <summary>
        /// 上传OSS委托实例化
        /// </summary>
        public event EventHandler PutObjectCallbackEvent;

        /// <summary>
        /// 上传文件 异步
        /// </summary>
        /// <param name="file"></param>
        /// <param name="key"></param>
        /// <param name="i"></param>
        /// <returns>whether the upload succeeded</returns>
        public bool AsyncPutObject(string file, string key, string i)
        {
            try
            {
                var metadata = new ObjectMetadata();
                metadata.CacheControl = "No-Cache";
                metadata.ContentType = "text/html";
                // This is reset before each put so that the result of an earlier put is not
                // returned.
                _putSucceeded = false;

                // i travels as the async state, comes back as ar.AsyncState in the callback and is
                // passed on to the event's subscribers.
                IAsyncResult result = client.BeginPutObject(Bucket, key, file, metadata, new AsyncCallback(PutObjectCallback), i);

                // Blocks the caller until the callback sets the event; if BeginPutObject throws,
                // the catch skips this wait.
                _event.WaitOne();
                return _putSucceeded;
            }
            catch (Exception ex)
            {
                Console.WriteLine("Put object failed, {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// EndPutObject rethrows any failure of the put, so _putSucceeded turns true only when it
        /// returns normally.
        /// </summary>
        private void PutObjectCallback(IAsyncResult ar)
        {
            try
            {
                // End the operation. 
                var result = client.EndPutObject(ar);
                _putSucceeded = true;
                Debug.Log("User Parameter:" + ar.AsyncState);
                Debug.Log("Put object succeeded"); 
                //调用委托回调
                if (PutObjectCallbackEvent!=null)
                {
                    
                    // The state is cast with "as", so a state that is not a string reaches
                    // subscribers as null.
                    PutObjectCallbackEvent.Invoke(ar.AsyncState as string);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Put object failed, {0}", ex.Message);
            }
            finally
            {
                // The event is set in finally so the waiting AsyncPutObject is released on failure
                // as well; without it that caller would block forever.
                _event.Set();
            }
        }

        #region 关闭OOS服务
        public void CloseOSS()
        {
            // Only the client is cleared, and GetInstance keeps returning this same instance.
            client = null;
        }

        #endregion
    }
}
