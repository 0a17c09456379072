/*
 * Shows a web image in a UGUI Image through one shared component whose coroutines do the work.
 * SetAsyncImage looks for a cached file first. On a hit, LoadLocalImage reads it back. On a miss,
 * DownloadImage fetches the image, writes it as PNG under the cache name and shows it. Both routes
 * end in SetSprite.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 异步加载网络图片到 Image，并缓存到本地：缓存文件名是地址的 GetHashCode，放在 path 目录下。
/// 已缓存的直接从本地读。
/// </summary>
public class AsyncImageDownload : MonoBehaviour
{
    /// <summary>
    /// Created by the first GetInstance call and kept across scene loads, so a coroutine started
    /// here outlives the scene that asked for it.
    /// </summary>
    private static AsyncImageDownload _instance;

    public static AsyncImageDownload GetInstance()
    {
        if (_instance == null)
        {
            GameObject obj = new GameObject("AsyncImageDownload");
            DontDestroyOnLoad(obj);
            _instance = obj.AddComponent<AsyncImageDownload>();
        }
        return _instance;
    }

    /// <summary>
    /// 图片缓存目录
    /// </summary>
    public string path
    {
        get
        {
            string dir = Application.persistentDataPath + "/ImageCache/";
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
            return dir;
        }
    }

    /// <summary>
    /// 本地是否已缓存该地址的图片
    /// </summary>
    public bool CheckImage(string url)
    {
        // The cache name is the URL's hash code as text and may be negative, e.g. a file named
        // -1234567 in the cache folder.
        return File.Exists(path + url.GetHashCode());
    }

    public void SetAsyncImage(string url, Image image)
    {
        if (CheckImage(url))
        {
            StartCoroutine(LoadLocalImage(url, image));
        }
        else
        {
            StartCoroutine(DownloadImage(url, image));
        }
    }

    private IEnumerator DownloadImage(string url, Image image)
    {
        WWW www = new WWW(url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("图片下载失败 " + url + " " + www.error);
            yield break;
        }
        Texture2D texture = www.texture;
        File.WriteAllBytes(path + url.GetHashCode(), texture.EncodeToPNG());
        SetSprite(image, texture);
    }

    private IEnumerator LoadLocalImage(string url, Image image)
    {
        byte[] data = File.ReadAllBytes(path + url.GetHashCode());
        yield return null;
        Texture2D texture = new Texture2D(2, 2);
        texture.LoadImage(data);
        SetSprite(image, texture);
    }

    private static void SetSprite(Image image, Texture2D texture)
    {
        // Unity's null check is also true for a destroyed Image, so an image closed while its load
        // was pending gets no sprite.
        if (image == null)
        {
            return;
        }
        image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }
}
