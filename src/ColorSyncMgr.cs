/*
 * Downloads the ERP colour list and its swatch images into VirtualCCHelper. Awake asks for the
 * domain id using the access token, and that callback stores the id and requests the colour list.
 * The list callback saves the list, calls SyncData, and queues each swatch URL on the shared
 * HttpAsyn loader, whose OnLoaded callback turns each cached file into a texture. Each step runs
 * only if the previous request succeeded; a failure ends the chain without a log.
 */
using Assets.Scripts.Comm;
using BestHTTP;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// 颜色同步管理类
/// </summary>
public class ColorSyncMgr : MonoBehaviour
{
    /// <summary>
    /// 颜色下载器
    /// </summary>
    private HttpAsyn httpAsyn;
    /// <summary>
    /// 当前颜色数量
    /// </summary>
    private int currentColorCount;
    /// <summary>
    /// 总颜色数量
    /// </summary>
    private int totalColorCount;

    void Awake()
    {
        if (httpAsyn == null)
        {
            httpAsyn = HttpAsyn.GetInstance();
        }
        // With an empty token no request is sent, so no colours are fetched in this run.
        if (VirtualCCHelper.Access_token != string.Empty)
        {
            string url = string.Format(VirtualCCHelper.GetDomainID, VirtualCCHelper.Access_token);
            //开始请求域名
            HTTPRequest _request = new HTTPRequest(new Uri(url), OnRequestDomainIDFinished);
            _request.Timeout = TimeSpan.FromSeconds(5);
            _request.Send();
        }
    }

    private void OnRequestDomainIDFinished(HTTPRequest originalRequest, HTTPResponse response)
    {
        //根据返回结果填写需要的域名
        if (response.IsSuccess)
        {
            string jsonResult = System.Text.Encoding.UTF8.GetString(response.Data);
            UcenterDomain result = JsonConvert.DeserializeObject<UcenterDomain>(jsonResult);
            // Only the key of the first entry returned is kept as the domain id.
            VirtualCCHelper.DomainID = result.data.FirstOrDefault().Key;
            string url = string.Format(VirtualCCHelper.GetColor, VirtualCCHelper.Access_token, VirtualCCHelper.AppID, VirtualCCHelper.DomainID);
            //开始请求颜色
            HTTPRequest _request = new HTTPRequest(new Uri(url), OnRequestColorFinished);
            _request.Timeout = TimeSpan.FromSeconds(5);
            _request.Send();
        }
    }

    private void OnRequestColorFinished(HTTPRequest originalRequest, HTTPResponse response)
    {
        if (response.IsSuccess)//是否请求成功
        {
            string jsonResult = System.Text.Encoding.UTF8.GetString(response.Data);

            JsonERPColor colorInfo = JsonConvert.DeserializeObject<JsonERPColor>(jsonResult);

            if (colorInfo != null)
            {
                VirtualCCHelper.CurrentERPColorData = colorInfo;
                VirtualCCHelper.CurrentERPColorData.SyncData();
                totalColorCount = colorInfo.dataList.Count;
                // The counters are reset for each list, so completion is measured against this
                // list's size.
                currentColorCount = 0;
                colorInfo.dataList.ForEach(item =>
                {
                    HttpPackage package = new HttpPackage(item.url, OnLoaded);
                    httpAsyn.EnterLoadingQueue(package);
                });
            }
        }
    }

    private void OnLoaded(string _url, string _path)
    {
        currentColorCount++;
        // The swatch is kept as a texture under its colour's index in the list, the key ColorSetMgr reads.
        Texture2D texture = new Texture2D(2, 2);
        // LoadImage replaces the 2x2 placeholder with the decoded image's size.
        texture.LoadImage(File.ReadAllBytes(_path));
        // Every entry with this URL gets the same texture, so duplicate URLs share one image.
        for (int i = 0; i < VirtualCCHelper.CurrentERPColorData.dataList.Count; i++)
        {
            if (VirtualCCHelper.CurrentERPColorData.dataList[i].url == _url)
                VirtualCCHelper.TextureDicDB[i] = texture;
        }
        // Completion is counted by callbacks, including those served from the cache.
        if (currentColorCount >= totalColorCount)
        {
            Debug.Log("DownLoad Success");
        }
    }
}
