// Stand-in for Hessburg's SunLight component (the plug-in can't be had here).
using UnityEngine;

namespace Hessburg
{
    /// <summary>The sun-position light; the project sets the sky material its calculation uses.</summary>
    public class SunLight : MonoBehaviour
    {
        public SunLightCalculation SunLightCalculation = new SunLightCalculation();
    }

    public class SunLightCalculation
    {
        public Material SkyboxMaterial;
    }
}
