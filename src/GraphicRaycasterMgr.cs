/*
 * Publishes this object's GraphicRaycaster to VirtualSunHouseHelper.UIGraphicRaycaster during
 * Awake.
 */
using UnityEngine;

public class GraphicRaycasterMgr : MonoBehaviour
{
    void Awake()
    {
        Assets.Scripts.Comm.VirtualSunHouseHelper.UIGraphicRaycaster = this.GetComponent<UnityEngine.UI.GraphicRaycaster>();
    }

    // Use this for initialization
    void Start()
    {
    }
}
