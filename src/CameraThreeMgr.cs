/*
 * Publishes this object's Camera and GameObject to VirtualSunHouseHelper during Awake.
 */
using UnityEngine;

public class CameraThreeMgr : MonoBehaviour
{
    void Awake()
    {
        Assets.Scripts.Comm.VirtualSunHouseHelper.CameraThree = this.GetComponent<Camera>();
        Assets.Scripts.Comm.VirtualSunHouseHelper.CameraThreeObject = this.gameObject;
    }
}
