using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using LanviRa.EBICS.Keys;

namespace Obbenix.Core.Bcl.EBICS.Keys
{
    /// <summary>
    /// Schreibt RSA-Schlüssel als PEM-Datei (PKCS#1 "RSA PRIVATE KEY", mit Kennwort AES-128-CBC-verschlüsselt
    /// wie OpenSSL) und öffentliche Schlüssel im OpenSSH-Format ("ssh-rsa ...")
    /// </summary>
    public class KeyWriter
    {
        public const string PrivateKeyHeader = "-----BEGIN RSA PRIVATE KEY-----";
        public const string PrivateKeyFooter = "-----END RSA PRIVATE KEY-----";

        public string ExportPrivateKey(IKey key, string password, byte[] salt = null)
        {
            return ExportPrivateKey(key.PrivateKey, password, salt);
        }

        /// <summary>
        /// Privater Schlüssel als PEM-Text; ohne Kennwort unverschlüsselt; salt: Startwert der Verschlüsselung
        /// (16 Bytes, null: zufällig)
        /// </summary>
        public string ExportPrivateKey(RSACryptoServiceProvider key, string password, byte[] salt)
        {
            RSAParameters p = key.ExportParameters(true);
            byte[] der = Asn1.EncodeIntegerSequence(new[] { new byte[] { 0 }, p.Modulus, p.Exponent, p.D, p.P, p.Q, p.DP, p.DQ, p.InverseQ });

            var text = new StringBuilder();
            text.Append(PrivateKeyHeader).Append('\n');
            if (!string.IsNullOrEmpty(password))
            {
                byte[] iv = salt ?? new byte[16];
                if (salt == null)
                {
                    using (var rng = RandomNumberGenerator.Create())
                        rng.GetBytes(iv);
                }

                der = PemCrypto.Transform(der, password, iv, true);
                text.Append("Proc-Type: 4,ENCRYPTED\n");
                text.Append("DEK-Info: AES-128-CBC,").Append(PemCrypto.ToHex(iv)).Append("\n\n");
            }
            AppendBase64Lines(text, der);
            text.Append(PrivateKeyFooter).Append('\n');
            return text.ToString();
        }

        public string ExportPublicKey(IKey key)
        {
            return ExportPublicKey(key.PrivateKey);
        }

        /// <summary>
        /// Öffentlicher Schlüssel als Zeile für authorized_keys
        /// </summary>
        public string ExportPublicKey(RSACryptoServiceProvider key)
        {
            RSAParameters p = key.ExportParameters(false);
            using (var blob = new MemoryStream())
            {
                WriteSshString(blob, Encoding.ASCII.GetBytes("ssh-rsa"));
                WriteSshMpint(blob, p.Exponent);
                WriteSshMpint(blob, p.Modulus);
                return "ssh-rsa " + Convert.ToBase64String(blob.ToArray()) + " obbenix\n";
            }
        }

        private static void AppendBase64Lines(StringBuilder text, byte[] data)
        {
            string base64 = Convert.ToBase64String(data);
            for (int i = 0; i < base64.Length; i += 64)
                text.Append(base64, i, Math.Min(64, base64.Length - i)).Append('\n');
        }

        private static void WriteSshString(Stream stream, byte[] value)
        {
            stream.WriteByte((byte)(value.Length >> 24));
            stream.WriteByte((byte)(value.Length >> 16));
            stream.WriteByte((byte)(value.Length >> 8));
            stream.WriteByte((byte)value.Length);
            stream.Write(value, 0, value.Length);
        }

        private static void WriteSshMpint(Stream stream, byte[] value)
        {
            value = Asn1.TrimUnsigned(value);
            if ((value[0] & 0x80) != 0)
            {
                var padded = new byte[value.Length + 1];
                Buffer.BlockCopy(value, 0, padded, 1, value.Length);
                value = padded;
            }
            WriteSshString(stream, value);
        }
    }

    /// <summary>
    /// Kennwort-Verschlüsselung der PEM-Dateien wie OpenSSL (EVP_BytesToKey mit MD5, Salz = erste 8 Bytes des IV)
    /// </summary>
    internal static class PemCrypto
    {
        public static byte[] Transform(byte[] data, string password, byte[] iv, bool encrypt)
        {
            byte[] key = DeriveKey(Encoding.UTF8.GetBytes(password), iv, 16);
            using (var aes = Aes.Create())
            {
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                aes.Key = key;
                aes.IV = iv;
                using (var transform = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
                    return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }

        private static byte[] DeriveKey(byte[] password, byte[] iv, int length)
        {
            var result = new byte[length];
            byte[] previous = new byte[0];
            int filled = 0;
            using (var md5 = MD5.Create())
            {
                while (filled < length)
                {
                    var input = new byte[previous.Length + password.Length + 8];
                    Buffer.BlockCopy(previous, 0, input, 0, previous.Length);
                    Buffer.BlockCopy(password, 0, input, previous.Length, password.Length);
                    Buffer.BlockCopy(iv, 0, input, previous.Length + password.Length, 8);
                    previous = md5.ComputeHash(input);
                    int count = Math.Min(previous.Length, length - filled);
                    Buffer.BlockCopy(previous, 0, result, filled, count);
                    filled += count;
                }
            }
            return result;
        }

        public static string ToHex(byte[] data)
        {
            var text = new StringBuilder();
            foreach (byte b in data)
                text.Append(b.ToString("X2"));
            return text.ToString();
        }

        public static byte[] FromHex(string hex)
        {
            var result = new byte[hex.Length / 2];
            for (int i = 0; i < result.Length; i++)
                result[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return result;
        }
    }
}
