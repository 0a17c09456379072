/*
 * Default handling of image and movie responses for HttpClient; both methods are virtual so a
 * subclass can replace them.
 */
using UnityEngine;

namespace Zentanex.Unity.Communication.Client
{
    public partial class HttpClient
    {
        /// <summary>
        /// 图片响应。这里没有纹理，只把字节交给 BytesCallBack；UnityHttpClient 重写它生成 Texture2D。
        /// </summary>
        protected virtual void ProcessImageResponse(HttpResponse result)
        {
            // With no byte callback set, the image data is dropped.
            if (result.Request.BytesCallBack != null)
            {
                result.Request.BytesCallBack(result.Data);
            }
        }

        /// <summary>
        /// 影片纹理不支持，只记错误
        /// </summary>
        protected virtual void ProcessMovieTexture(HttpResponse result)
        {
            Debug.LogError("MovieTexture response is not supported: " + result.Request.Url);
        }
    }
}
