// Adapter for ZXing.Net (the package has only BarcodeWriter<T> on .NET): the non-generic BarcodeWriter of ZXing's Unity build, writing Color32[] pixels.
using UnityEngine;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing
{
    /// <summary>
    /// Encodes text as a barcode image of Options.Width x Options.Height pixels, given as Color32
    /// in Texture2D.SetPixels32 order (rows from the bottom of the image up): black modules on white.
    /// </summary>
    public class BarcodeWriter : BarcodeWriter<Color32[]>
    {
        public BarcodeWriter()
        {
            Renderer = new Color32Renderer();
        }

        private sealed class Color32Renderer : IBarcodeRenderer<Color32[]>
        {
            private static readonly Color32 Dark = new Color32(0, 0, 0, 255);
            private static readonly Color32 Light = new Color32(255, 255, 255, 255);

            public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content)
            {
                return Render(matrix, format, content, null);
            }

            public Color32[] Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
            {
                int width = matrix.Width;
                int height = matrix.Height;
                Color32[] pixels = new Color32[width * height];
                for (int y = 0; y < height; y++)
                {
                    int row = (height - 1 - y) * width;
                    for (int x = 0; x < width; x++)
                    {
                        pixels[row + x] = matrix[x, y] ? Dark : Light;
                    }
                }
                return pixels;
            }
        }
    }
}
