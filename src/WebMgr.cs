using Assets.Scripts.Comm;
using UnityEngine;

public class WebMgr : MonoBehaviour
{
    // Use this for initialization
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {

    }

    /// <summary>
    /// 打开组合软件
    /// </summary>
    public void OpenZC()
    {
        // Opens the configured address through the platform's URL handler, once per call.
        Application.OpenURL(VirtualCCHelper.WebZC);
    }

    /// <summary>
    /// 打开分析软件
    /// </summary>
    public void OpenFX()
    {
        Application.OpenURL(VirtualCCHelper.WebFX);
    }
}
