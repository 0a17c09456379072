/*
 * Queues image downloads and caches each result as a PNG file, named by the URL's hash code, in
 * the ColorCache folder. HttpAsyn is a lazily created singleton on a GameObject that survives
 * scene loads. Each frame, Update pulls at most one package and either serves it from the cache
 * file or starts a coroutine, with at most five downloads in flight. Each finished or cached
 * package hands its URL and cache path to the package's Downloaded callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;
using UnityEngine.Networking;
using Assets.Scripts.Comm;

/// <summary>
/// Http名包数据模型
/// </summary>
public class HttpPackage
{
    public string url;
    public Action<string, string> Downloaded;

    public HttpPackage(string url,Action<string,string> callBack)
    {
        this.url = url;
        this.Downloaded = callBack;
    }
}

public class HttpAsyn : MonoBehaviour
{
    private static HttpAsyn _instance;
    public static HttpAsyn GetInstance()
    {
        return Instance;
    }
    public static HttpAsyn Instance
    {
        get
        {
            // The first access creates the host object, keeps it across scenes and makes sure the
            // cache folder exists.
            if (_instance == null)
            {
                GameObject go = new GameObject("HttpAsynGameObject");
                _instance = go.AddComponent<HttpAsyn>();
                DontDestroyOnLoad(go);
                _instance.Init();
            }
            return _instance;
        }
    }

    public string DBPath
    {
        get
        {
            return VirtualCCHelper.JsonFolderPath + "ColorCache/";
        }
    }

    void Init()
    {
        if (!Directory.Exists(VirtualCCHelper.JsonFolderPath + "ColorCache/"))
        {
            Directory.CreateDirectory(VirtualCCHelper.JsonFolderPath + "ColorCache/");
        }
    }

    /// <summary>
    /// 进入排队Http下载队列
    /// </summary>
    /// <param name="package"></param>
    public void EnterLoadingQueue(HttpPackage package)
    {
        // Contains compares package objects by reference, so a new package for the same URL is
        // still queued.
        if (!listPackage.Contains(package))
        {
            listPackage.Enqueue(package);
        }
    }
    /// <summary>
    /// 进入排队Http下载队列
    /// </summary>
    /// <param name="package"></param>
    public void EnterLoadingQueue(HttpPackage[] package)
    {
        for (int i = 0; i < package.Length; i++)
        {
            if (listPackage.Contains(package[i])) continue;
            listPackage.Enqueue(package[i]);
        }
    }

    /// <summary>
    /// 下载队列
    /// </summary>
    Queue<HttpPackage> listPackage = new Queue<HttpPackage>();
    /// <summary>
    /// 当前发起的请求
    /// </summary>
    private int coroutineCount = 0;
    /// <summary>
    /// 限制单次发起最大请求数
    /// </summary>
    private int limitCoroutineCount = 5;

    public void OnUpdate()
    {
        if (listPackage.Count > 0 && coroutineCount < limitCoroutineCount)
        {
            HttpPackage package = listPackage.Dequeue();
            // Any exception here is swallowed, and the dequeued package is dropped.
            try
            {
                // A cached file skips the network and does not count toward the five-download
                // limit.
                if (!File.Exists(DBPath + package.url.GetHashCode()))//本地没有数据则请求
                    StartCoroutine(AsynLoadingData(package));
                else//否则调用回调方法
                    package.Downloaded(package.url, DBPath + package.url.GetHashCode());
            }
            catch (Exception)
            {
            }
        }
    }

    public IEnumerator AsynLoadingData(HttpPackage package)
    {
        coroutineCount++;
        using (WWW www = new WWW(package.url))
        {
            yield return www;
            if (www.error != null)
            {
                Debug.LogError(this.name + ".AsynLoadingData（）下载失败url:" + package.url);
                // A failed download is put back at the end of the queue, so it is tried again
                // later.
                EnterLoadingQueue(package);
            }
            else if (package.Downloaded != null)
            {
                if (string.IsNullOrEmpty(www.text))
                {
                    Debug.LogError(this.name + ".AsynLoadingData() 获取的 www.text 为空 ");
                }
                else
                {
                    // The downloaded image is re-encoded as PNG before caching, whatever its
                    // original format.
                    Texture2D texture = www.texture;
                    byte[] bytes = texture.EncodeToPNG();
                    File.WriteAllBytes(DBPath + package.url.GetHashCode(), bytes);

                    package.Downloaded(package.url, DBPath + package.url.GetHashCode());
                }
            }

            // Decremented on every path, including failures and empty responses, which frees a
            // slot for OnUpdate.
            coroutineCount--;
        }
    }

    public void OnRemovePackage()
    {
        if (Instance != null)
        {
            // Stops running downloads and clears the queue; the counter is reset because stopped
            // coroutines never reach their decrement.
            StopAllCoroutines();
            listPackage.Clear();
            coroutineCount = 0;
        }
    }

    private void Update()
    {
        OnUpdate();
    }
}
