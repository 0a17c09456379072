/*
 * Copies rendered pixels into readable Texture2D objects and writes them as PNG files.
 * GetTexture2D and TextureToTexture2D read from a RenderTexture made active. CaptureCamera renders
 * the given cameras into a new RenderTexture, reads it back, and restores the cameras. It then
 * saves a quarter-size PNG made by ScaleTexture and returns the full-size capture. SaveTexture
 * blits any Texture into a temporary render texture, reads it back, and writes it to a file.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Utils
{
    class TextureUtil
    {
        public static Texture2D GetTexture2D(RenderTexture renderT)
        {
            if (renderT == null)
            {
                return null;
            }
            int width = renderT.width;
            int height = renderT.height;
            // The target matches the source size, uses ARGB32 and has no mipmaps.
            Texture2D texture2D = new Texture2D(width, height, TextureFormat.ARGB32, false);
            // ReadPixels reads from RenderTexture.active, so it must be set first; this method
            // leaves it pointing at renderT afterwards.
            RenderTexture.active = renderT;
            texture2D.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            texture2D.Apply();
            return texture2D;
        }

        /// <summary>
        /// 截屏
        /// </summary>
        /// <param name="cameras"></param>
        /// <param name="rect"></param>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static Texture2D CaptureCamera(List<Camera> cameras, Rect rect, string filename = null)
        {
            //创建一个RenderTexture对象  

            RenderTexture rt = new RenderTexture((int)rect.width, (int)rect.height, 24);
            //临时设置相关相机的targetTexture为rt, 并手动渲染相关相机  
            foreach (var camera in cameras)
            {
                // Null entries are skipped. Every camera renders into the same rt in list order,
                // so later cameras draw over earlier ones.
                if (camera != null)
                {
                    camera.targetTexture = rt;
                    camera.Render();
                }
            }


            //激活这个rt, 并从中中读取像素。  
            RenderTexture.active = rt;
            Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
            // Reads the area given by rect from the active rt into the texture's bottom-left
            // corner.
            screenShot.ReadPixels(rect, 0, 0);//注：这个时候，它是从RenderTexture.active中读取像素  
            screenShot.Apply();

            //重置相关参数，以使用camera继续在屏幕上显示  
            foreach (var camera in cameras)
            {
                if (camera != null)
                {
                    camera.targetTexture = null;
                }
            }

            RenderTexture.active = null; // added to avoid errors  
            // Destroyed only after every camera has released it and it is no longer active.
            GameObject.Destroy(rt);
            //最后将这些纹理数据，成一个png图片文件  

            Texture2D reduceTS = ScaleTexture(screenShot, (int)(0.25f * rect.width), (int)(0.25f * rect.height));
            // The PNG holds the quarter-size copy, so a 1920x1080 rect is saved as 480x270.
            byte[] bytes = reduceTS.EncodeToPNG();
            if (filename == null)
            {
                // The default path lies under Application.dataPath and is overwritten by each
                // capture without a file name.
                filename = Application.dataPath + "/Screenshot.png";
            }
            System.IO.File.WriteAllBytes(filename, bytes);
            Debug.Log(string.Format("截屏了一张照片: {0}", filename));
            // The caller gets the full-size capture, not the scaled image that was written to
            // disk.
            return screenShot;
        }
        /// <summary>  
        /// 缩放纹理  
        /// </summary>  
        /// <param name="source">原Texture</param>  
        /// <param name="targetWidth">目标宽</param>  
        /// <param name="targetHeight">目标高</param>  
        /// <returns></returns>  
        private static Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
        {
            // Keeps the source format and creates no mipmaps.
            Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, false);
            for (int i = 0; i < result.height; ++i)
            {
                for (int j = 0; j < result.width; ++j)
                {
                    // Samples the source bilinearly at normalized coordinates; with a target width
                    // of 480, column 240 samples u = 0.5.
                    Color newColor = source.GetPixelBilinear((float)j / (float)result.width, (float)i / (float)result.height);
                    result.SetPixel(j, i, newColor);
                }
            }
            result.Apply();
            return result;
        }

        private static Texture2D TextureToTexture2D(Texture texture)
        {
            Texture2D texture2D = new Texture2D(texture.width, texture.height, TextureFormat.RGBA32, false);
            // Saves the active render texture so it can be restored after the read-back.
            RenderTexture currentRT = RenderTexture.active;
            // A pooled temporary texture with a 32-bit depth buffer, returned below by
            // ReleaseTemporary.
            RenderTexture renderTexture = RenderTexture.GetTemporary(texture.width, texture.height, 32);
            // The GPU copy lets pixels be read back even from textures the CPU cannot read
            // directly.
            Graphics.Blit(texture, renderTexture);

            RenderTexture.active = renderTexture;
            texture2D.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
            texture2D.Apply();

            RenderTexture.active = currentRT;
            RenderTexture.ReleaseTemporary(renderTexture);
            return texture2D;
        }
        public static void SaveTexture(Texture texture, string fileName)
        {
            Texture2D texture2D = TextureToTexture2D(texture);
            byte[] bytes = texture2D.EncodeToPNG();
            System.IO.File.WriteAllBytes(fileName, bytes);
        }
    }
}
