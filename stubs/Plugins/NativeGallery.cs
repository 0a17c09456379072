// Stand-in for the NativeGallery plug-in (the phone's picture gallery) (the plug-in can't be had here).
using System.IO;
using UnityEngine;

/// <summary>
/// There is no phone gallery here: picking a picture is denied, saving writes the PNG to
/// persistentDataPath/album/filename, and loading reads an image file into a texture.
/// </summary>
public static class NativeGallery
{
    public enum Permission
    {
        Denied = 0,
        Granted = 1
    }

    public delegate void MediaPickCallback(string path);

    public static Permission GetImageFromGallery(MediaPickCallback callback, string title = "", string mime = "image/*", int maxSize = -1)
    {
        return Permission.Denied;
    }

    public static Permission SaveImageToGallery(Texture2D image, string album, string filename)
    {
        string folder = Path.Combine(Application.persistentDataPath, album);
        Directory.CreateDirectory(folder);
        File.WriteAllBytes(Path.Combine(folder, filename), image.EncodeToPNG());
        return Permission.Granted;
    }

    public static Texture2D LoadImageAtPath(string imagePath, int maxSize = -1, bool markTextureNonReadable = true,
        bool generateMipmaps = true, bool linearColorSpace = false)
    {
        if (!File.Exists(imagePath))
        {
            return null;
        }
        Texture2D texture = new Texture2D(2, 2);
        if (!texture.LoadImage(File.ReadAllBytes(imagePath)))
        {
            return null;
        }
        return texture;
    }
}
