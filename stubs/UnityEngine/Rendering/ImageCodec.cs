// Part of the UnityEngine stand-in (the engine can't be had here): PNG writing and reading, JPEG size, for Texture2D's EncodeToPNG/LoadImage.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    internal static class ImageCodec
    {
        static uint[] s_CrcTable;

        /// <summary>An 8-bit RGBA (or RGB) PNG of the pixels; rows bottom-up in the texture become top-down in the file.</summary>
        public static byte[] EncodePng(Color32[] pixels, int width, int height, bool alpha)
        {
            int bpp = alpha ? 4 : 3;
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * bpp];
                for (int y = height - 1; y >= 0; y--)
                {
                    row[0] = 0;
                    for (int x = 0; x < width; x++)
                    {
                        Color32 c = pixels[y * width + x];
                        int o = 1 + x * bpp;
                        row[o] = c.r; row[o + 1] = c.g; row[o + 2] = c.b;
                        if (alpha) row[o + 3] = c.a;
                    }
                    z.Write(row, 0, row.Length);
                }
            }
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] ihdr = new byte[13];
            WriteBE(ihdr, 0, (uint)width);
            WriteBE(ihdr, 4, (uint)height);
            ihdr[8] = 8;
            ihdr[9] = (byte)(alpha ? 6 : 2);
            WriteChunk(png, "IHDR", ihdr);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>Reads a non-interlaced 8-bit PNG (grey, grey+alpha, RGB, RGBA, palette) into bottom-up pixels; false if it can't.</summary>
        public static bool TryDecodePng(byte[] data, out Color32[] pixels, out int width, out int height)
        {
            pixels = null; width = 0; height = 0;
            if (!IsPng(data)) return false;
            try
            {
                int pos = 8, colorType = 0, bitDepth = 0, interlace = 0;
                byte[] palette = null, trns = null;
                MemoryStream idat = new MemoryStream();
                while (pos + 8 <= data.Length)
                {
                    int len = (int)ReadBE(data, pos);
                    string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
                    int start = pos + 8;
                    if (type == "IHDR")
                    {
                        width = (int)ReadBE(data, start);
                        height = (int)ReadBE(data, start + 4);
                        bitDepth = data[start + 8];
                        colorType = data[start + 9];
                        interlace = data[start + 12];
                    }
                    else if (type == "PLTE") { palette = new byte[len]; Array.Copy(data, start, palette, 0, len); }
                    else if (type == "tRNS") { trns = new byte[len]; Array.Copy(data, start, trns, 0, len); }
                    else if (type == "IDAT") idat.Write(data, start, len);
                    else if (type == "IEND") break;
                    pos = start + len + 4;
                }
                if (bitDepth != 8 || interlace != 0 || width <= 0 || height <= 0) return false;
                int channels;
                switch (colorType)
                {
                    case 0: channels = 1; break;
                    case 2: channels = 3; break;
                    case 3: channels = 1; if (palette == null) return false; break;
                    case 4: channels = 2; break;
                    case 6: channels = 4; break;
                    default: return false;
                }
                idat.Position = 0;
                MemoryStream inflated = new MemoryStream();
                using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(inflated);
                byte[] raw = inflated.ToArray();
                int stride = width * channels;
                if (raw.Length < (stride + 1) * height) return false;
                byte[] prev = new byte[stride], cur = new byte[stride];
                pixels = new Color32[width * height];
                for (int y = 0; y < height; y++)
                {
                    int rowStart = y * (stride + 1);
                    byte filter = raw[rowStart];
                    for (int i = 0; i < stride; i++)
                    {
                        int x = raw[rowStart + 1 + i];
                        int a = i >= channels ? cur[i - channels] : 0;
                        int b = prev[i];
                        int c = i >= channels ? prev[i - channels] : 0;
                        switch (filter)
                        {
                            case 1: x += a; break;
                            case 2: x += b; break;
                            case 3: x += (a + b) / 2; break;
                            case 4: x += Paeth(a, b, c); break;
                        }
                        cur[i] = (byte)x;
                    }
                    int outRow = (height - 1 - y) * width;
                    for (int px = 0; px < width; px++)
                    {
                        int o = px * channels;
                        Color32 col;
                        switch (colorType)
                        {
                            case 0: col = new Color32(cur[o], cur[o], cur[o], 255); break;
                            case 2: col = new Color32(cur[o], cur[o + 1], cur[o + 2], 255); break;
                            case 3:
                                int idx = cur[o];
                                col = new Color32(palette[idx * 3], palette[idx * 3 + 1], palette[idx * 3 + 2],
                                    trns != null && idx < trns.Length ? trns[idx] : (byte)255);
                                break;
                            case 4: col = new Color32(cur[o], cur[o], cur[o], cur[o + 1]); break;
                            default: col = new Color32(cur[o], cur[o + 1], cur[o + 2], cur[o + 3]); break;
                        }
                        pixels[outRow + px] = col;
                    }
                    byte[] t = prev; prev = cur; cur = t;
                }
                return true;
            }
            catch (Exception)
            {
                pixels = null;
                return false;
            }
        }

        public static bool IsPng(byte[] data)
        {
            return data != null && data.Length > 24 && data[0] == 137 && data[1] == 80 && data[2] == 78 && data[3] == 71;
        }

        /// <summary>The size from a JPEG's frame header (SOF0..SOF15 except DHT/JPG/DAC); false if none is found.</summary>
        public static bool TryJpegSize(byte[] data, out int width, out int height)
        {
            width = 0; height = 0;
            if (data == null || data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8) return false;
            int pos = 2;
            while (pos + 4 <= data.Length)
            {
                if (data[pos] != 0xFF) { pos++; continue; }
                byte marker = data[pos + 1];
                if (marker == 0xFF) { pos++; continue; }
                if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7)) { pos += 2; continue; }
                int len = (data[pos + 2] << 8) | data[pos + 3];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                {
                    if (pos + 9 > data.Length) return false;
                    height = (data[pos + 5] << 8) | data[pos + 6];
                    width = (data[pos + 7] << 8) | data[pos + 8];
                    return width > 0 && height > 0;
                }
                pos += 2 + len;
            }
            return false;
        }

        static int Paeth(int a, int b, int c)
        {
            int p = a + b - c;
            int pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            if (pa <= pb && pa <= pc) return a;
            return pb <= pc ? b : c;
        }

        static void WriteChunk(Stream s, string type, byte[] body)
        {
            byte[] head = new byte[8];
            WriteBE(head, 0, (uint)body.Length);
            for (int i = 0; i < 4; i++) head[4 + i] = (byte)type[i];
            s.Write(head, 0, 8);
            s.Write(body, 0, body.Length);
            uint crc = Crc(head, 4, 4, 0xFFFFFFFFu);
            crc = Crc(body, 0, body.Length, crc) ^ 0xFFFFFFFFu;
            byte[] tail = new byte[4];
            WriteBE(tail, 0, crc);
            s.Write(tail, 0, 4);
        }

        static uint Crc(byte[] buf, int offset, int count, uint crc)
        {
            if (s_CrcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                s_CrcTable = table;
            }
            for (int i = 0; i < count; i++) crc = s_CrcTable[(crc ^ buf[offset + i]) & 0xFF] ^ (crc >> 8);
            return crc;
        }

        static void WriteBE(byte[] b, int o, uint v)
        {
            b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v;
        }

        static uint ReadBE(byte[] b, int o)
        {
            return ((uint)b[o] << 24) | ((uint)b[o + 1] << 16) | ((uint)b[o + 2] << 8) | b[o + 3];
        }
    }
}
