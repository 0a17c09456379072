/*
 * Lists the two HTTP verbs the client can use, GET and POST.
 */
namespace Zentanex.Unity.Communication.Client
{
    /// <summary>
    /// http请求方式
    /// </summary>
    public enum WebRequestMethods
    {
        Get,
        Post
    }
}
