// Stand-in for ShareSDK for Unity (ShareSDK, ShareContent, PlatformType, ContentType, ResponseState, MiniJSON) (the SDK and its service can't be had here).
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        QZone = 6,
        WeChat = 22,
        WeChatMoments = 23,
        QQ = 24
    }

    public enum ContentType
    {
        Image = 2
    }

    public enum ResponseState
    {
        Success = 1,
        Fail = 2,
        Cancel = 3
    }

    public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

    public class ShareContent
    {
        private string imagePath;
        private ContentType shareType;

        public void SetImagePath(string imagePath)
        {
            this.imagePath = imagePath;
        }

        public void SetShareType(ContentType shareType)
        {
            this.shareType = shareType;
        }
    }

    /// <summary>
    /// The SDK's component. There is no sharing service here: showing the platform list answers
    /// at once through shareHandler with ResponseState.Fail and an error text.
    /// </summary>
    public class ShareSDK : MonoBehaviour
    {
        public EventHandler shareHandler;
        private int nextRequestId;

        public int ShowPlatformList(PlatformType[] platforms, ShareContent content, int x, int y)
        {
            int requestId = ++nextRequestId;
            if (shareHandler != null)
            {
                Hashtable error = new Hashtable();
                error["error_msg"] = "Sharing is not available in this build.";
                shareHandler(requestId, ResponseState.Fail, platforms != null && platforms.Length > 0 ? platforms[0] : PlatformType.WeChat, error);
            }
            return requestId;
        }

        /// <summary>No platform is ever authorised here, so the info is empty.</summary>
        public Hashtable GetAuthInfo(PlatformType platform)
        {
            return new Hashtable();
        }
    }

    public static class MiniJSON
    {
        public static string jsonEncode(object json)
        {
            return JsonConvert.SerializeObject(json);
        }
    }
}
