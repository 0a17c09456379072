/*
 * Compresses and decompresses byte arrays with GZip entirely in memory, and Unzip reverses Zip.
 */
using System.IO;
using System.IO.Compression;

namespace Zentanex.Unity.Communication.Client.DbClient
{
    /// <summary>
    /// 请求内容的压缩与解压（GZip）
    /// </summary>
    public static class CommonExtensions
    {
        public static byte[] Zip(byte[] buffer)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // The GZip stream is disposed before ToArray, which writes its final block and
                // trailer into ms; reading earlier would give truncated data.
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Compress))
                {
                    zip.Write(buffer, 0, buffer.Length);
                }
                return ms.ToArray();
            }
        }

        public static byte[] Unzip(byte[] buffer)
        {
            using (MemoryStream input = new MemoryStream(buffer))
            using (GZipStream zip = new GZipStream(input, CompressionMode.Decompress))
            using (MemoryStream output = new MemoryStream())
            {
                // Reads to the end of the compressed stream, so output holds the whole
                // decompressed content.
                zip.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
