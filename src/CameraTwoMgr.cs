/*
 * Publishes this object's Camera to VirtualSunHouseHelper.CameraTwo during Awake.
 */
using UnityEngine;

public class CameraTwoMgr : MonoBehaviour
{
    void Awake()
    {
        Assets.Scripts.Comm.VirtualSunHouseHelper.CameraTwo = this.GetComponent<Camera>();
    }
}
