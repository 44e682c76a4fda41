// Stand-in for Unity's PNG encoder (Texture2D.EncodeToPNG, Application.CaptureScreenshot): writes a real PNG.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    internal static class PngWriter
    {
        // pixels: RGBA, 4 bytes a pixel, row 0 at the bottom (as Unity stores them).
        internal static byte[] Encode(int width, int height, byte[] pixels, bool alpha)
        {
            width = Math.Max(width, 1); height = Math.Max(height, 1);
            int bpp = alpha ? 4 : 3;
            var raw = new MemoryStream();
            for (int row = height - 1; row >= 0; row--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    int i = (row * width + x) * 4;
                    for (int c = 0; c < bpp; c++)
                        raw.WriteByte(pixels != null && i + c < pixels.Length ? pixels[i + c] : (byte)0);
                }
            }
            var z = new MemoryStream();
            using (var zs = new ZLibStream(z, CompressionLevel.Optimal, true))
                raw.WriteTo(zs);

            var png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            var ihdr = new byte[13];
            WriteBE(ihdr, 0, (uint)width);
            WriteBE(ihdr, 4, (uint)height);
            ihdr[8] = 8;                       // bit depth
            ihdr[9] = (byte)(alpha ? 6 : 2);   // colour type: RGBA or RGB
            Chunk(png, "IHDR", ihdr);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        private static void Chunk(Stream s, string type, byte[] data)
        {
            var len = new byte[4];
            WriteBE(len, 0, (uint)data.Length);
            s.Write(len);
            var td = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type).CopyTo(td, 0);
            data.CopyTo(td, 4);
            s.Write(td);
            var crc = new byte[4];
            WriteBE(crc, 0, Crc32(td));
            s.Write(crc);
        }

        private static void WriteBE(byte[] b, int o, uint v)
        {
            b[o] = (byte)(v >> 24); b[o + 1] = (byte)(v >> 16); b[o + 2] = (byte)(v >> 8); b[o + 3] = (byte)v;
        }

        private static uint[] s_Table;

        private static uint Crc32(byte[] data)
        {
            if (s_Table == null)
            {
                var t = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    t[n] = c;
                }
                s_Table = t;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in data) crc = s_Table[(crc ^ b) & 0xFF] ^ (crc >> 8);
            return crc ^ 0xFFFFFFFFu;
        }
    }
}
