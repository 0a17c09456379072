/*
 * Downloads a remote file into a subfolder of the shared DXF path and builds timestamped file
 * names. Requests go through a WebClient subclass that applies a configurable timeout to each
 * request. DownloadFile returns the file name on success and an empty string on any exception, so
 * callers test for empty to detect failure.
 */
using System;
using UnityEngine;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

using System.IO;
using System.Net;

public static class FileHandler
{
    private static string _directory;
    public static string DownloadFile(string url, string flodName, string fileName)
    {
        try
        {
            _directory = Assets.Comm.Scripts.SunHouseHelper.DXFPath + flodName;
            if (!Directory.Exists(_directory))
            {
                Directory.CreateDirectory(_directory);
            }

            // Ten-second timeout, which GetWebRequest below applies to the request before it is
            // sent.
            WebClientEx webClient = new WebClientEx(10000);
            webClient.DownloadFile(url, _directory + fileName);

            Debug.Log("downLoadPath:" + (_directory + fileName));
            return fileName;
        }
        catch
        {
            return string.Empty;
        }
    }

    public static string CreateFileName(string url)
    {
        string result = string.Empty;

        // The extension is taken from the last dot, e.g. "x/Plan.DXF" gives ".dxf"; with no dot,
        // LastIndexOf returns -1 and Substring throws.
        string ext = url.Substring(url.LastIndexOf(".")).Trim().ToLower();
        System.Random random = new System.Random();
        // The name is a millisecond timestamp, then a number from 10 to 98 (Next excludes its
        // upper bound), then the extension, e.g. 17 digits + "57" + ".dxf".
        result = System.DateTime.Now.ToString("yyyyMMddHHmmssfff")
            + random.Next(10, 99)
            + ext;

        return result;
    }
}

public class WebClientEx : WebClient
{
    private int _timeout;

    public WebClientEx()
    {
        this._timeout = 60000; //默认时长60秒
    }

    public WebClientEx(int timeout)
    {
        this._timeout = timeout;
    }

    public int Timeout
    {
        get { return this._timeout; }
        set { this._timeout = value; }
    }

    /// <summary>
    /// Every request this client creates gets the stored timeout before use.
    /// </summary>
    protected override WebRequest GetWebRequest(Uri address)
    {
        WebRequest request = base.GetWebRequest(address);
        request.Timeout = this._timeout;
        return request;
    }
}
