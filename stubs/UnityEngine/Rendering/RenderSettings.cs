// Stand-in for UnityEngine's RenderSettings (the engine can't be had here): the scene's lighting settings, kept.
using UnityEngine.Rendering;

namespace UnityEngine
{
    /// <summary>
    /// These settings are kept across scene loads here, whereas Unity takes them from the active
    /// scene.
    /// </summary>
    public static class RenderSettings
    {
        public static Material skybox { get; set; }
        public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f, 1f);
        public static AmbientMode ambientMode { get; set; } = AmbientMode.Skybox;
        public static float reflectionIntensity { get; set; } = 1f;
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off = 0,
        On = 1,
        TwoSided = 2,
        ShadowsOnly = 3,
    }

    public enum BlendMode
    {
        Zero = 0,
        One = 1,
        DstColor = 2,
        SrcColor = 3,
        OneMinusDstColor = 4,
        SrcAlpha = 5,
        OneMinusSrcColor = 6,
        DstAlpha = 7,
        OneMinusDstAlpha = 8,
        SrcAlphaSaturate = 9,
        OneMinusSrcAlpha = 10,
    }

    public enum AmbientMode
    {
        Skybox = 0,
        Trilight = 1,
        Flat = 3,
        Custom = 4,
    }

    public enum CullMode
    {
        Off = 0,
        Front = 1,
        Back = 2,
    }
}
