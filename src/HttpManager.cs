using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Sends the services' JSON requests (BaseService) as coroutines on the boot object and hands the
/// answer text to the action on the main thread. A failed request logs and passes null.
/// </summary>
public class HttpManager : SingletonBehaviour<HttpManager>
{
    /// <summary>
    /// POSTs data (UTF-8) with the given headers.
    /// </summary>
    public void DoPost(string url, Dictionary<string, string> head, string data, Action<string> action = null)
    {
        byte[] body = Encoding.UTF8.GetBytes(data ?? string.Empty);
        StartCoroutine(Send(new WWW(url, body, head ?? new Dictionary<string, string>()), action));
    }

    public void DoGet(string url, Dictionary<string, string> head, Action<string> action = null)
    {
        StartCoroutine(Send(new WWW(url, null, head ?? new Dictionary<string, string>()), action));
    }

    private IEnumerator Send(WWW www, Action<string> action)
    {
        yield return www;
        string text = null;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError("http error " + www.url + " " + www.error);
        }
        else
        {
            text = www.text;
        }
        www.Dispose();
        if (action != null)
        {
            action(text);
        }
    }
}
