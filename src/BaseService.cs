/*
 * Holds the shared API roots and client credentials as public statics, read by subclasses and
 * other code. Subclasses send requests through the Post and Get helpers, which pass them on to
 * HttpManager, and use AppendPar to build query strings.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using Newtonsoft.Json;
using Assets.House.Scripts.App.Service;

public class BaseService
{
    public static string BaseUrl = "http://test/api/sunroom/";
    public static string UCenterApiWeb = "https://ucenter.example";
    public static string ErpApiWeb = "http://erp.example";

    public static string AccessToken_ID = "YOUR_APP_ID";
    public static string AccessToken_Secret = "YOUR_APP_SECRET";

    protected Dictionary<string, string> DefaultHead()
    {
        return new Dictionary<string, string>
        {
            {"Content-Type", "application/json; charset=UTF-8"}
        };
    }

    protected void Post(string url, Dictionary<string, string> head, string data, Action<string> action = null)
    {
        HttpManager.instance.DoPost(url, head, data, action);
    }

    protected void Get(string url,Dictionary<string,string> head,Action<string> action=null)
    {
        HttpManager.instance.DoGet(url, head, action);
    }

    /// <summary>
    /// Example: "u/template" with {access_token:t, app_id:x} becomes
    /// "u/template?access_token=t&amp;app_id=x". Values are not URL-encoded, and an empty
    /// dictionary leaves a trailing "?".
    /// </summary>
    protected string AppendPar(string url, Dictionary<string, string> par)
    {
        url += "?";
        bool first = true;
        foreach (var item in par)
        {
            if (!first) { url += "&"; }
            first = false;
            url += item.Key + "=" + item.Value ;
        }

        return url;
    }
}
