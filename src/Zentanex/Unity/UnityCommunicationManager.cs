/*
 * A single lazily created component drives communication. CreateInstance caches it on a GameObject
 * that persists across scenes, and its Update passes it to CommunicationManager every frame.
 */
using UnityEngine;
using Zentanex.Unity.Communication.Client;

/// <summary>
/// 通信管理器在 Unity 中的宿主：第一次 CreateInstance 时建一个跨场景保留的对象，每帧驱动 CommunicationManager，
/// GetHttpClient 返回 UnityHttpClient（能处理图片响应）。
/// </summary>
public class UnityCommunicationManager : MonoBehaviour
{
    private static UnityCommunicationManager instance;

    public static UnityCommunicationManager CreateInstance()
    {
        // Unity's overloaded null check also treats a destroyed component as null, so in that case
        // a new host is built.
        if (instance == null)
        {
            GameObject go = new GameObject("UnityCommunicationManager");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<UnityCommunicationManager>();
        }
        return instance;
    }

    public HttpClient GetHttpClient()
    {
        return UnityHttpClient.CreateInstance();
    }

    private void Update()
    {
        CommunicationManager.Update(this);
    }
}
