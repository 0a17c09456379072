using UnityEngine;

namespace cn.sharesdk.unity3d.sdkporter
{
    /// <summary>
    /// This is an empty component, so attaching it adds no behaviour.
    /// </summary>
    public class ManagePlatforms : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
        }
    }
}
