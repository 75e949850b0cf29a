using System;
using System.Collections.Generic;
using System.IO;

namespace Obbenix.Core.Bcl.EBICS.Keys
{
    /// <summary>
    /// Das Nötigste an DER (ASN.1) für RSA-Schlüssel nach PKCS#1: SEQUENCE aus INTEGER
    /// </summary>
    internal static class Asn1
    {
        public static byte[] EncodeIntegerSequence(IEnumerable<byte[]> values)
        {
            using (var content = new MemoryStream())
            {
                foreach (var value in values)
                {
                    byte[] integer = TrimUnsigned(value);
                    // positives Vorzeichen: führendes Null-Byte, wenn das höchste Bit gesetzt ist
                    if ((integer[0] & 0x80) != 0)
                    {
                        var padded = new byte[integer.Length + 1];
                        Buffer.BlockCopy(integer, 0, padded, 1, integer.Length);
                        integer = padded;
                    }
                    WriteTlv(content, 0x02, integer);
                }
                using (var result = new MemoryStream())
                {
                    WriteTlv(result, 0x30, content.ToArray());
                    return result.ToArray();
                }
            }
        }

        public static List<byte[]> DecodeIntegerSequence(byte[] der)
        {
            int pos = 0;
            if (der[pos++] != 0x30)
                throw new FormatException("ASN.1 SEQUENCE expected");
            int end = ReadLength(der, ref pos) + pos;
            var result = new List<byte[]>();
            while (pos < end)
            {
                if (der[pos++] != 0x02)
                    throw new FormatException("ASN.1 INTEGER expected");
                int length = ReadLength(der, ref pos);
                var value = new byte[length];
                Buffer.BlockCopy(der, pos, value, 0, length);
                pos += length;
                result.Add(TrimUnsigned(value));
            }
            return result;
        }

        /// <summary>
        /// Ganzzahl ohne führende Null-Bytes (mindestens ein Byte)
        /// </summary>
        public static byte[] TrimUnsigned(byte[] value)
        {
            int start = 0;
            while (start < value.Length - 1 && value[start] == 0)
                start++;
            var result = new byte[value.Length - start];
            Buffer.BlockCopy(value, start, result, 0, result.Length);
            return result;
        }

        /// <summary>
        /// Ganzzahl links mit Nullen auf length Bytes aufgefüllt (für RSAParameters)
        /// </summary>
        public static byte[] PadLeft(byte[] value, int length)
        {
            value = TrimUnsigned(value);
            if (value.Length >= length)
                return value;
            var result = new byte[length];
            Buffer.BlockCopy(value, 0, result, length - value.Length, value.Length);
            return result;
        }

        private static void WriteTlv(Stream stream, byte tag, byte[] value)
        {
            stream.WriteByte(tag);
            int length = value.Length;
            if (length < 0x80)
            {
                stream.WriteByte((byte)length);
            }
            else
            {
                var bytes = new List<byte>();
                while (length > 0)
                {
                    bytes.Insert(0, (byte)(length & 0xFF));
                    length >>= 8;
                }
                stream.WriteByte((byte)(0x80 | bytes.Count));
                foreach (byte b in bytes)
                    stream.WriteByte(b);
            }
            stream.Write(value, 0, value.Length);
        }

        private static int ReadLength(byte[] der, ref int pos)
        {
            int first = der[pos++];
            if (first < 0x80)
                return first;
            int count = first & 0x7F, length = 0;
            for (int i = 0; i < count; i++)
                length = (length << 8) | der[pos++];
            return length;
        }
    }
}
