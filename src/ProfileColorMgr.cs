/*
 * Slides a panel in and out on the x axis with a 0.4 second DOTween move. While the panel is open,
 * it turns off orbiting through VirtualCCHelper.TBOribitEnable.
 */
using UnityEngine;
using DG.Tweening;
using Assets.Scripts.Comm;
public class ProfileColorMgr : MonoBehaviour
{
    public GameObject targetObj;

    bool bOpen = false;
    void Start()
    {
        ClosePanel();
        bOpen = false;
    }
    void Update()
    {
    }
    public void ClickBtn()
    {
        // bOpen flips before the orbit flag is set, so orbiting is enabled exactly when the panel
        // ends up closed.
        bOpen = !bOpen;
        VirtualCCHelper.TBOribitEnable = !bOpen;
        if (bOpen)
        {
            OpenPanel();
        }
        else
        {
            ClosePanel();
        }
    }
    private void OpenPanel()
    {
        targetObj.GetComponent<RectTransform>().DOMoveX(-1, 0.4f);
    }

    private void ClosePanel()
    {
         targetObj.GetComponent<RectTransform>().DOMoveX(-800, 0.4f);
    }

    /// <summary>
    /// Closes from any state and resets both the flag and orbiting, unlike ClickBtn, which toggles.
    /// </summary>
    public void DoClosePanel()
    {
        targetObj.GetComponent<RectTransform>().DOMoveX(-800, 0.4f);
        bOpen = false;
        VirtualCCHelper.TBOribitEnable = true;
    }
}
