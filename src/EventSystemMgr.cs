/*
 * Publishes this object's EventSystem to VirtualSunHouseHelper.UIEventSystem during Awake.
 */
using UnityEngine;

public class EventSystemMgr : MonoBehaviour
{
    void Awake()
    {
        Assets.Scripts.Comm.VirtualSunHouseHelper.UIEventSystem = this.GetComponent<UnityEngine.EventSystems.EventSystem>();
    }
}
