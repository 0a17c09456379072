// Stand-in for UnityEngine's Graphics, GL and Gizmos (the engine can't be had here): immediate drawing does nothing; Blit copies pixels.
namespace UnityEngine
{
    public static class Graphics
    {
        /// <summary>Copies (scaled, bilinear) the source's pixels into the destination render texture; to the screen it does nothing.</summary>
        public static void Blit(Texture source, RenderTexture dest)
        {
            if (source == null || dest == null) return;
            Color32[] dst = dest.PixelData;
            int w = dest.width, h = dest.height;
            Texture2D t2 = source as Texture2D;
            Color32[] src = source.PixelData;
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    float u = (x + 0.5f) / w, v = (y + 0.5f) / h;
                    if (t2 != null) dst[y * w + x] = t2.GetPixelBilinear(u, v);
                    else if (src != null && source.width > 0 && source.height > 0)
                        dst[y * w + x] = src[Mathf.Min((int)(v * source.height), source.height - 1) * source.width + Mathf.Min((int)(u * source.width), source.width - 1)];
                }
        }
    }

    public static class GL
    {
        public const int LINES = 1;
        public const int LINE_STRIP = 2;

        public static bool wireframe { get; set; }

        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void MultMatrix(Matrix4x4 m) { }
        public static void Begin(int mode) { }
        public static void End() { }
        public static void Color(Color c) { }
        public static void Vertex(Vector3 v) { }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public static class DynamicGI
    {
        public static void UpdateEnvironment() { }
    }
}
