/*
 * On iPhone players, asks a native plugin for the device name. It stores the name in
 * VirtualCCHelper and sets isIphoneX when the name contains "iPhone X".
 */
using Assets.Scripts.Comm;
using System.Runtime.InteropServices;
using UnityEngine;

public class CCGetDeviceInfo : MonoBehaviour
{
    /// <summary>
    /// "__Internal" binds to a function linked into the iOS player itself.
    /// </summary>
    [DllImport("__Internal", EntryPoint = "getDeviceInfo")]
    private static extern string getDeviceInfo();

    private void Start()
    {
        // Only iPhone players call the native function, so other platforms keep the existing
        // helper values.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            VirtualCCHelper.deviceName = getDeviceInfo();

            if (VirtualCCHelper.deviceName.Contains("iPhone X"))
            {
                VirtualCCHelper.isIphoneX = true;
            }
            else
            {
                VirtualCCHelper.isIphoneX = false;
            }
        }
    }

    void Update()
    {

    }
}
