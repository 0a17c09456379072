/*
 * Loads Texture2D images from local files or remote URLs and caches them by file path for the life
 * of this singleton. LoadTextureByUrl maps a URL to a file name under localPath and downloads the
 * file through DownloadManager only when it is missing. It then hands the path to LoadTexture,
 * which returns the cached texture or reads the file into a new texture and caches it.
 */
using UnityEngine;
using FileMode = System.IO.FileMode;
using FileStream = System.IO.FileStream;
using Path = System.IO.Path;
using File = System.IO.File;
using Assets.House.Scripts.Net;
using System;

/// <summary>
/// 资源加载工具类
/// </summary>
public class ResouceUtil : SingletonBehaviour<ResouceUtil>
{
    //声明缓存的Dictionary字典
    private System.Collections.Generic.Dictionary<string, Texture2D> _textureDic = new System.Collections.Generic.Dictionary<string, Texture2D>();

    protected override void Awake()
    {
        base.Awake();
    }



    public static ResouceUtil Instance()
    {
        return instance;
    }

    public void LoadTextureByUrl(string url, string localPath, Action<Texture2D> action)
    {
        var url2 = url;
        // Split always returns at least one element, so split[0] is the text before the first '?':
        // "a/b/img.png?v=2" gives "img.png".
        var split = url.Split(new char[] { '?' });
        if (split != null && split.Length > 0)
        {
            url2 = split[0];
        }
        var fullName = Path.GetFileName(url2);
        // localPath is joined by plain concatenation, so it must end with a separator.
        var path = localPath + fullName;
        if (File.Exists(path))
        {
            LoadTexture(path, texture =>
           {
               action(texture);
           });
        }
        else
        {
            // The full URL, including any query, is downloaded. On failure the error is only
            // logged and action is never called.
            DownloadManager.Download(url,path, null, (msg, e) =>
            {
                Debug.LogError("资源下载出错" + msg);
            }, (data) =>
            {
                LoadTexture(path, texture =>
                {
                    action(texture);
                });
            });
        }
    }
    public void LoadTexture(string path, Action<Texture2D> action)
    {
        //如果缓存里存在
        Texture2D cacheTexture = null;
        // On a cache hit, action runs and the non-null cacheTexture skips the file load below.
        if (_textureDic.ContainsKey(path))
        {
            //从缓存里取出对象
            cacheTexture = _textureDic[path];
            action(cacheTexture);
        }
        //如果缓存没有
        if (cacheTexture == null)
        {
            // The callback runs synchronously inside LoadTextureByFileStream, so the cache entry
            // exists before LoadTexture returns.
            LoadTextureByFileStream(path, texture =>
            {
                cacheTexture = texture;
                cacheTexture.name = Path.GetFileNameWithoutExtension(path);
                //保存到缓存字典里面
                _textureDic.Add(path, cacheTexture);
                action(texture);
            });
        }
    }

    private void LoadTextureByFileStream(string path, Action<Texture2D> action)
    {
        FileStream fileStream = new FileStream(path, FileMode.Open, System.IO.FileAccess.Read);
        fileStream.Seek(0, System.IO.SeekOrigin.Begin);
        byte[] bytes = new byte[fileStream.Length];
        fileStream.Read(bytes, 0, (int)fileStream.Length);
        fileStream.Close();
        fileStream.Dispose();
        fileStream = null;
        // This placeholder size is replaced because LoadImage resizes the texture to the decoded
        // image.
        int width = 800;
        int height = 640;
        //创建Texture
        Texture2D texture = new Texture2D(width, height);
        //将图片字段写入Texture2d的字段
        texture.LoadImage(bytes);
        action(texture);
    }
}
