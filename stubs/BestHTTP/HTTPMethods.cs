// Stand-in for BestHTTP's HTTPMethods and the request callback delegate (the plug-in can't be had here).
namespace BestHTTP
{
    public enum HTTPMethods
    {
        Get,
        Post,
        Delete,
        Patch
    }

    /// <summary>
    /// Called once a request ends; response is null when no answer came (no connection, timeout).
    /// This version of the plug-in names its callback OnHttpResponseDelegate.
    /// </summary>
    public delegate void OnHttpResponseDelegate(HTTPRequest originalRequest, HTTPResponse response);
}
