/*
 * Extends the HTTP request with a Texture2D callback for image results.
 */
using System;
using UnityEngine;

namespace Zentanex.Unity.Communication.Client
{
    /// <summary>
    /// 可以返回图片的请求，见 UnityHttpClient.ProcessImageResponse
    /// </summary>
    public class UnityHttpRequest : HttpRequest
    {
        public Action<Texture2D> ImageCallBack { get; set; }

        public override void Dispose()
        {
            // The callback is cleared before the base cleanup, so the request no longer holds the
            // delegate or its target.
            ImageCallBack = null;
            base.Dispose();
        }
    }
}
