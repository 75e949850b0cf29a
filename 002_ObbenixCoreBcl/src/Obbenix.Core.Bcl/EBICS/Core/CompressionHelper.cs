using System;
using System.IO;
using System.IO.Compression;

namespace LanviRa.EBICS
{
    /// <summary>
    /// ZLIB-Kompression (RFC 1950) der Auftragsdaten, wie EBICS sie verlangt:
    /// 2 Bytes Kopf, Deflate-Daten, Adler-32-Prüfsumme
    /// </summary>
    public static class CompressionHelper
    {
        public static byte[] Compress(byte[] data)
        {
            using (var output = new MemoryStream())
            {
                // Kopf: Deflate, 32K-Fenster, Standard-Kompression
                output.WriteByte(0x78);
                output.WriteByte(0x9C);
                using (var deflate = new DeflateStream(output, CompressionMode.Compress, true))
                {
                    deflate.Write(data, 0, data.Length);
                }

                uint adler = Adler32(data);
                output.WriteByte((byte)(adler >> 24));
                output.WriteByte((byte)(adler >> 16));
                output.WriteByte((byte)(adler >> 8));
                output.WriteByte((byte)adler);
                return output.ToArray();
            }
        }

        public static byte[] Decompress(byte[] data)
        {
            if (data == null || data.Length < 6)
                throw new InvalidDataException("ZLIB data too short");
            if ((data[0] & 0x0F) != 8 || ((data[0] << 8) | data[1]) % 31 != 0)
                throw new InvalidDataException("Invalid ZLIB header");

            byte[] result;
            using (var input = new MemoryStream(data, 2, data.Length - 6))
            using (var deflate = new DeflateStream(input, CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                deflate.CopyTo(output);
                result = output.ToArray();
            }

            uint expected = ((uint)data[data.Length - 4] << 24) | ((uint)data[data.Length - 3] << 16) | ((uint)data[data.Length - 2] << 8) | data[data.Length - 1];
            if (expected != Adler32(result))
                throw new InvalidDataException("ZLIB checksum mismatch");
            return result;
        }

        private static uint Adler32(byte[] data)
        {
            uint a = 1, b = 0;
            foreach (byte d in data)
            {
                a = (a + d) % 65521;
                b = (b + a) % 65521;
            }
            return (b << 16) | a;
        }
    }
}
