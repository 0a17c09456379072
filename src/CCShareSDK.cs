/*
 * Shares an image through the ShareSDK component on the same GameObject. Start hides the logo,
 * looks up the ShareSDK component and registers OnShareResultHandler as the share callback.
 * shareContentWithPlatformList then opens a platform picker for a fixed image on Android or iOS
 * only. Each result handler prints the outcome of its operation for the success, fail and cancel
 * states, and prints nothing for any other state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using cn.sharesdk.unity3d;
public class CCShareSDK : MonoBehaviour {

    /// <summary>
    /// Assigned in Start, so the sharing methods depend on Start having run.
    /// </summary>
    private ShareSDK ssdk;
    public GameObject XGELogo;

    // Use this for initialization
    void Start ()
    {
        // The logo starts hidden; SetLogo does nothing when XGELogo is unassigned.
        SetLogo(false);
        ssdk = this.gameObject.GetComponent<ShareSDK>();
        ssdk.shareHandler = OnShareResultHandler;
    }
    /// <summary>
    /// 分享屏幕截图给指定的平台
    /// </summary>
    public void shareContentWithPlatformList()
    {
        // On any other platform this call does nothing.
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            StartCoroutine(ShareScrrenPic());
        }
    }

    /// <summary>
    /// The picker opens on the coroutine's first step, and the single yield only ends the coroutine
    /// one frame later.
    /// </summary>
    IEnumerator ShareScrrenPic()
    {
        ShareContent shareContent = new ShareContent();
        shareContent.SetImagePath("client_d3BheS5weg==.png");
        shareContent.SetShareType(ContentType.Image);
        PlatformType[] pfs;
        // The picker offers exactly these four platforms, in this order.
        pfs = new PlatformType[] { PlatformType.WeChat, PlatformType.WeChatMoments, PlatformType.QQ, PlatformType.QZone};
        ssdk.ShowPlatformList(pfs, shareContent, 600, 400);
        yield return null;
    }

    void SetLogo(bool _value)
    {
        if(XGELogo != null)
        {
            XGELogo.SetActive(_value);
        }
    }

    /// <summary>
    /// 认证返回结果处理
    /// </summary>
    /// <param name="reqID"></param>
    /// <param name="state"></param>
    /// <param name="type"></param>
    /// <param name="result"></param>
    void OnAuthResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            // A successful authorization may return no data, so the payload is printed only when
            // the table has entries.
            if (result != null && result.Count > 0)
            {
                print("authorize success !Platform :" + type + "result:" + MiniJSON.jsonEncode(result));
            }
            else
            {
                print("authorize success !Platform :" + type);
            }
        }
        else if (state == ResponseState.Fail)
        {
            // The fail branch indexes result directly, so it needs a non-null table. Hashtable
            // returns null for a missing key, which prints as empty text.
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }
    /// <summary>
    /// 用户信息处理
    /// </summary>
    /// <param name="reqID"></param>
    /// <param name="state"></param>
    /// <param name="type"></param>
    /// <param name="result"></param>
    void OnGetUserInfoResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        if (state == ResponseState.Success)
        {
            print("get user info result :");
            print(MiniJSON.jsonEncode(result));
            // This always prints the QQ auth info, whatever platform the result came from.
            print("AuthInfo:" + MiniJSON.jsonEncode(ssdk.GetAuthInfo(PlatformType.QQ)));
            print("Get userInfo success !Platform :" + type);
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }



    /// <summary>
    /// 分享结果处理
    /// </summary>
    /// <param name="reqID"></param>
    /// <param name="state"></param>
    /// <param name="type"></param>
    /// <param name="result"></param>
    void OnShareResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        // This is the only handler Start assigns to ssdk, through shareHandler.
        if (state == ResponseState.Success)
        {
            print("share successfully - share result :");
            print(MiniJSON.jsonEncode(result));
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }
    /// <summary>
    /// 获取好友处理
    /// </summary>
    /// <param name="reqID"></param>
    /// <param name="state"></param>
    /// <param name="type"></param>
    /// <param name="result"></param>
    void OnGetFriendsResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        // The friend list is printed only as encoded JSON, and nothing else is done with it.
        if (state == ResponseState.Success)
        {
            print("get friend list result :");
            print(MiniJSON.jsonEncode(result));
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }
    /// <summary>
    /// 关注用户处理
    /// </summary>
    /// <param name="reqID"></param>
    /// <param name="state"></param>
    /// <param name="type"></param>
    /// <param name="result"></param>
    void OnFollowFriendResultHandler(int reqID, ResponseState state, PlatformType type, Hashtable result)
    {
        //关注用户不像其他接口一样回调用户信息，所以走此回调时只能知道关注是否成功，而不知道哪个用户被关注了
        if (state == ResponseState.Success)
        {
            print("Follow friend successfully !");
        }
        else if (state == ResponseState.Fail)
        {
            print("fail! throwable stack = " + result["stack"] + "; error msg = " + result["msg"]);
        }
        else if (state == ResponseState.Cancel)
        {
            print("cancel !");
        }
    }
}
