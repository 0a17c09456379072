/*
 * Lets the user pick a photo from the device album and shows the cropped result on a UI Image. On
 * Android, Start gets a Java plugin instance and passes it this GameObject's name and the crop
 * size, aspect and quality constants. On iOS the native openPhoto function gets the name instead.
 * The cropped picture comes back to AfterPictureCut as a Base64 string, which is decoded into a
 * texture and set as the sprite of imageGameObject.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;
using UnityEngine.UI;

public class AvatarSample : MonoBehaviour
{
    public GameObject imageGameObject;
    private Texture m_texture;

    #region 请求的参数

    private const int CROP_X = 128, CROP_Y = 128;   // 头像尺寸
    private const int ASPECT_X = 1, ASPECT_Y = 1;   // 头像宽高比
    private const int QUALITY = 30;                 // 压缩品质

    #endregion

    private AndroidJavaObject jo;

    #region IOS调用
    [DllImport("__Internal")]
    private static extern void openPhoto(string gameObjectName);

    #endregion


    private string _openPhotoFunctionName = "startPicCut";
    private string _fileName;

    void Start()
    {
        // jo is only created on Android, so on any other platform it stays null.
        if (Application.platform == RuntimePlatform.Android && jo == null)
        {

            AndroidJavaClass androiJC = new AndroidJavaClass("com.zenravan.androidhelper.PluginPicCut");

            jo = androiJC.CallStatic<AndroidJavaObject>("getInstance", gameObject.name, CROP_X, CROP_Y, ASPECT_X, ASPECT_Y, QUALITY);
        }
    }

    public void OpenPhoto(string vName)
    {
        // 调起系统相册
        _fileName = $"{vName}.png";
        // Every platform other than iPhone goes through jo, so this call needs Start to have run
        // on Android first.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
            openPhoto(gameObject.name);
        else
            jo.Call(_openPhotoFunctionName);
    }


    public Texture2D Base64StrToTex(string base64)
    {
        // The 4x4 size is only a placeholder, because LoadImage resizes the texture to the decoded
        // image. If decoding throws, the error is logged and the blank 4x4 texture is returned.
        Texture2D tex = new Texture2D(4, 4);
        try
        {

            byte[] bytes = System.Convert.FromBase64String(base64);
            tex.LoadImage(bytes);

        }
        catch (Exception e)
        {

            Debug.LogError(e.Message);
        }

        return tex;
    }


    // 调用此函数后，待Java那边完成截取，此函数将传回处理结果
    public void AfterPictureCut(string result)
    {
        Texture2D texture = Base64StrToTex(result);
        m_texture = texture;

        // The rect covers the whole texture and the pivot is its centre, so a 128x128 result gives
        // a 128x128 sprite.
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        imageGameObject.GetComponent<Image>().sprite = sprite;
    }

    void Update()
    {

    }

    public void getImage()
    {
        OpenPhoto("image.png");
    }
}
