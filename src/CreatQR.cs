/*
 * Renders a string as a QR code in a 256×256 texture. ZXing encodes the string into a Color32
 * array sized to the texture. The array is copied in and uploaded with Apply.
 */
using UnityEngine;
using ZXing;
using ZXing.QrCode;

public class CreatQR
{
    public CreatQR()
    {

    }
    public static Texture2D GetTexture(string content)
    {
        Texture2D _qrTexture = new Texture2D(256, 256);//生成二维码图片
        var colors = Encode(content, _qrTexture.width, _qrTexture.height);
        // The array from Encode is sized from the texture's width and height, so it fits
        // SetPixels32.
        _qrTexture.SetPixels32(colors);
        _qrTexture.Apply();
        return _qrTexture;
    }
    private static Color32[] Encode(string textForEncoding, int width, int height)
    {
        var writer = new BarcodeWriter
        {
            Format = BarcodeFormat.QR_CODE,
            Options = new QrCodeEncodingOptions
            {
                Height = height,
                Width = width
            }
        };

        return writer.Write(textForEncoding);
    }
}
