// Stand-in for UnityEngine's textures (the engine can't be had here): Texture2D keeps a real pixel array; render textures and the web camera are plain.
using System;

namespace UnityEngine
{
    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
    }

    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1,
        Mirror = 2,
        MirrorOnce = 3,
    }

    public class Texture : Object
    {
        protected int m_Width;
        protected int m_Height;

        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }

        public TextureWrapMode wrapMode { get; set; }

        /// <summary>The pixels the texture holds (bottom row first), or null if it has none here.</summary>
        internal virtual Color32[] PixelData { get { return null; } }
    }

    public sealed class Texture2D : Texture
    {
        Color32[] m_Pixels;
        TextureFormat m_Format;
        // The bytes LoadImage was given, handed back by EncodeToJPG while the pixels are unchanged.
        byte[] m_Loaded;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Format = textureFormat;
            Allocate(width, height);
        }

        public TextureFormat format { get { return m_Format; } }

        internal override Color32[] PixelData { get { return m_Pixels; } }

        void Allocate(int w, int h)
        {
            m_Width = Math.Max(w, 0);
            m_Height = Math.Max(h, 0);
            m_Pixels = new Color32[m_Width * m_Height];
            byte a = HasAlpha ? (byte)0 : (byte)255;
            for (int i = 0; i < m_Pixels.Length; i++) m_Pixels[i] = new Color32(0, 0, 0, a);
            m_Loaded = null;
        }

        bool HasAlpha { get { return m_Format != TextureFormat.RGB24; } }

        Color32 Store(Color32 c)
        {
            if (!HasAlpha) c.a = 255;
            return c;
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (m_Width == 0 || m_Height == 0) return;
            x = Wrap(x, m_Width);
            y = Wrap(y, m_Height);
            m_Pixels[y * m_Width + x] = Store(color);
            m_Loaded = null;
        }

        Color GetPixel(int x, int y)
        {
            if (m_Width == 0 || m_Height == 0) return new Color(0f, 0f, 0f, 0f);
            return m_Pixels[Wrap(y, m_Height) * m_Width + Wrap(x, m_Width)];
        }

        /// <summary>Bilinear sample at normalised (u, v), texel centres at (i + 0.5) / size, wrapping by wrapMode.</summary>
        public Color GetPixelBilinear(float u, float v)
        {
            if (m_Width == 0 || m_Height == 0) return new Color(0f, 0f, 0f, 0f);
            float fx = u * m_Width - 0.5f, fy = v * m_Height - 0.5f;
            int x0 = Mathf.FloorToInt(fx), y0 = Mathf.FloorToInt(fy);
            float tx = fx - x0, ty = fy - y0;
            Color c00 = GetPixel(x0, y0), c10 = GetPixel(x0 + 1, y0);
            Color c01 = GetPixel(x0, y0 + 1), c11 = GetPixel(x0 + 1, y0 + 1);
            return Color.Lerp(Color.Lerp(c00, c10, tx), Color.Lerp(c01, c11, tx), ty);
        }

        public void SetPixels32(Color32[] colors)
        {
            if (colors == null || colors.Length != m_Pixels.Length)
            {
                Debug.LogError("Texture2D.SetPixels32: size of data to be filled was larger than array.");
                return;
            }
            for (int i = 0; i < colors.Length; i++) m_Pixels[i] = Store(colors[i]);
            m_Loaded = null;
        }

        /// <summary>Nothing to upload here: the pixels are already what reads see.</summary>
        public void Apply() { }

        /// <summary>
        /// Copies a rectangle of the active render texture into the texture at (destX, destY). Nothing is rendered
        /// here, so reading the screen (no active render texture) gives blank opaque pixels.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            RenderTexture rt = RenderTexture.active;
            Color32[] src = rt != null ? rt.PixelData : null;
            int sw = rt != null ? rt.width : 0, sh = rt != null ? rt.height : 0;
            int x0 = (int)source.x, y0 = (int)source.y, w = (int)source.width, h = (int)source.height;
            for (int y = 0; y < h; y++)
            {
                int ty = destY + y;
                if (ty < 0 || ty >= m_Height) continue;
                for (int x = 0; x < w; x++)
                {
                    int tx = destX + x;
                    if (tx < 0 || tx >= m_Width) continue;
                    int sx = x0 + x, sy = y0 + y;
                    Color32 c = new Color32(0, 0, 0, 255);
                    if (src != null && sx >= 0 && sy >= 0 && sx < sw && sy < sh) c = src[sy * sw + sx];
                    m_Pixels[ty * m_Width + tx] = Store(c);
                }
            }
            m_Loaded = null;
        }

        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            ReadPixels(source, destX, destY);
        }

        /// <summary>
        /// Loads a PNG (pixels and size) or a JPEG (its size; the pixels stay blank, no JPEG decoder here).
        /// False, and the texture unchanged, for anything else.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            Color32[] pixels;
            int w, h;
            if (ImageCodec.TryDecodePng(data, out pixels, out w, out h))
            {
                m_Format = TextureFormat.RGBA32;
                m_Width = w;
                m_Height = h;
                m_Pixels = pixels;
                m_Loaded = (byte[])data.Clone();
                return true;
            }
            if (ImageCodec.TryJpegSize(data, out w, out h))
            {
                m_Format = TextureFormat.RGB24;
                Allocate(w, h);
                m_Loaded = (byte[])data.Clone();
                return true;
            }
            return false;
        }

        public byte[] EncodeToPNG()
        {
            return ImageCodec.EncodePng(m_Pixels, m_Width, m_Height, HasAlpha);
        }

        /// <summary>The loaded JPEG's bytes while the pixels are unchanged; otherwise a PNG of the pixels (no JPEG encoder here).</summary>
        public byte[] EncodeToJPG(int quality)
        {
            if (m_Loaded != null && !ImageCodec.IsPng(m_Loaded)) return (byte[])m_Loaded.Clone();
            return EncodeToPNG();
        }

        int Wrap(int i, int size)
        {
            switch (wrapMode)
            {
                case TextureWrapMode.Repeat:
                    i %= size;
                    return i < 0 ? i + size : i;
                case TextureWrapMode.Mirror:
                    {
                        int period = size * 2;
                        int m = i % period;
                        if (m < 0) m += period;
                        return m < size ? m : period - 1 - m;
                    }
                default:
                    return i < 0 ? 0 : (i >= size ? size - 1 : i);
            }
        }
    }

    public class RenderTexture : Texture
    {
        Color32[] m_Pixels;

        public RenderTexture(int width, int height, int depth)
        {
            m_Width = width;
            m_Height = height;
            this.depth = depth;
        }

        /// <summary>The render target ReadPixels reads from; null is the screen.</summary>
        public static RenderTexture active { get; set; }

        public int depth { get; set; }

        internal override Color32[] PixelData
        {
            get
            {
                if (m_Pixels == null || m_Pixels.Length != m_Width * m_Height) m_Pixels = new Color32[Math.Max(m_Width, 0) * Math.Max(m_Height, 0)];
                return m_Pixels;
            }
        }

        public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture(width, height, 0); }
        public static RenderTexture GetTemporary(int width, int height, int depthBuffer) { return new RenderTexture(width, height, depthBuffer); }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp != null) temp.Release();
        }

        public bool Create() { return true; }

        public void Release() { m_Pixels = null; }
    }

    public struct WebCamDevice
    {
        public string name { get; internal set; }
        public bool isFrontFacing { get; internal set; }
    }

    /// <summary>No camera devices here: the list is empty and playing shows nothing.</summary>
    public sealed class WebCamTexture : Texture
    {
        public WebCamTexture(string deviceName, int requestedWidth, int requestedHeight, int requestedFPS)
        {
            m_Width = requestedWidth;
            m_Height = requestedHeight;
        }

        public static WebCamDevice[] devices { get { return new WebCamDevice[0]; } }

        public bool isPlaying { get; private set; }
        public bool videoVerticallyMirrored { get { return false; } }
        public int videoRotationAngle { get { return 0; } }

        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
    }
}
