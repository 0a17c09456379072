/*
 * Runs a signature pad. Strokes drawn by a DrawLine component live as children of TargetGroup.
 * Saving renders CaptureCamera to an 800 by 600 image, writes it to disk as PNG data and returns
 * to the main and confirmation screens. Awake registers this object as
 * VirtualCCHelper.SignatureGUI and hides it, and each time the pad is shown again old strokes are
 * removed and drawing is turned on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Comm;

public class WriteGUIMgr : MonoBehaviour
{
    public Camera CaptureCamera;

    public GameObject TargetGroup;

    private DrawLine drawLine;

    private AsyncImageDownload asyncImageDownload;

    void Awake()
    {
        if (asyncImageDownload == null)
        {
            asyncImageDownload = AsyncImageDownload.GetInstance();
        }

        drawLine = TargetGroup.GetComponent<DrawLine>();
        drawLine.enableDraw = false;
        VirtualCCHelper.SignatureGUI = gameObject;
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        // Strokes left from the previous signature are removed before drawing is enabled again.
        for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(TargetGroup.transform.GetChild(i).gameObject);
        }

        drawLine.enableDraw = true;
    }

    public void DoClean()
    {
        for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(TargetGroup.transform.GetChild(i).gameObject);
        }
    }

    public void DoSave()
    {
        StartCoroutine(CaptureTexture());
    }

    /// <summary>
    /// 截取画板生成签名
    /// </summary>
    /// <returns></returns>
    IEnumerator CaptureTexture()
    {
        // Waiting for the end of the frame lets the capture run after the frame has been rendered.
        yield return new WaitForEndOfFrame();
        Camera mCamera = CaptureCamera;

        Rect mRect = new Rect(0, 0, 800, 600);
        RenderTexture mRender = new RenderTexture((int)mRect.width, (int)mRect.height, 32);
        mCamera.targetTexture = mRender;
        mCamera.Render();
        RenderTexture.active = mRender;

        Texture2D mTexture = new Texture2D((int)mRect.width, (int)mRect.height, TextureFormat.RGBA32, false);
        // ReadPixels copies from RenderTexture.active, which is why mRender is made active first.
        mTexture.ReadPixels(mRect, 0, 0);
        mTexture.Apply();
        mCamera.targetTexture = null;
        RenderTexture.active = null;
        GameObject.Destroy(mRender);
        // Yielding the texture just waits one frame before saving.
        yield return mTexture;

        ConfirmationsMgr ConfirmationsMgr = VirtualCCHelper.ConfirmGUI.GetComponent<ConfirmationsMgr>();

        byte[] pngData = mTexture.EncodeToPNG();
        // The file path is the download path followed by the hash code of the confirmation
        // component's object name, with no extension.
        System.IO.File.WriteAllBytes(asyncImageDownload.path + ConfirmationsMgr.name.GetHashCode(), pngData);

        mTexture = null;
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        for (int i = TargetGroup.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(TargetGroup.transform.GetChild(i).gameObject);
        }

        drawLine.enableDraw = false;
        VirtualCCHelper.SignatureGUI.SetActive(false);
        VirtualCCHelper.MainGUI.SetActive(true);
        VirtualCCHelper.ConfirmGUI.SetActive(true);

        yield return null;
    }

}
