/*
 * Names the form in which a request's result is handed back; nothing shown here gives the values
 * any behaviour.
 */
namespace Zentanex.Unity.Communication.Client
{
    /// <summary>
    /// 请求结果交给哪个回调：字节、字符串、图片、xml、影片纹理或整个响应
    /// </summary>
    public enum HttpResponseTypes
    {
        Bytes,
        String,
        Image,
        xML,
        MovieTexture,
        Response
    }
}
