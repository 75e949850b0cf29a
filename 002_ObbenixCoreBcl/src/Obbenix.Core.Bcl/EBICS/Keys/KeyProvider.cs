using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Obbenix.Core.Bcl.EBICS.Keys;

namespace LanviRa.EBICS.Keys
{
    /// <summary>
    /// Liest RSA-Schlüssel aus den Dateien, die KeyWriter schreibt (PEM, PKCS#1, wahlweise mit Kennwort)
    /// </summary>
    public static class KeyProvider
    {
        public static IKey GetKeyFromBytes(byte[] keyBytes, string password)
        {
            string text = Encoding.ASCII.GetString(keyBytes).Replace("\r", string.Empty);
            int start = text.IndexOf(KeyWriter.PrivateKeyHeader, StringComparison.Ordinal);
            int end = text.IndexOf(KeyWriter.PrivateKeyFooter, StringComparison.Ordinal);
            if (start < 0 || end < start)
                throw new FormatException("No RSA private key found");

            string[] lines = text.Substring(start + KeyWriter.PrivateKeyHeader.Length, end - start - KeyWriter.PrivateKeyHeader.Length).Split('\n');
            var base64 = new StringBuilder();
            string dekInfo = null;
            foreach (string line in lines)
            {
                if (line.StartsWith("DEK-Info:", StringComparison.Ordinal))
                    dekInfo = line.Substring(9).Trim();
                else if (line.IndexOf(':') < 0)
                    base64.Append(line.Trim());
            }

            byte[] der = Convert.FromBase64String(base64.ToString());
            if (dekInfo != null)
            {
                string[] parts = dekInfo.Split(',');
                if (parts[0] != "AES-128-CBC")
                    throw new NotSupportedException("Unsupported key encryption " + parts[0]);
                if (string.IsNullOrEmpty(password))
                    throw new CryptographicException("The key file needs a password");
                try
                {
                    der = PemCrypto.Transform(der, password, PemCrypto.FromHex(parts[1]), false);
                }
                catch (CryptographicException)
                {
                    throw new CantReadPrivateKeyExeption("Wrong password for the key file");
                }
            }

            List<byte[]> v = Asn1.DecodeIntegerSequence(der);
            if (v.Count < 9)
                throw new FormatException("Invalid RSA private key");

            int size = v[1].Length, half = (size + 1) / 2;
            var parameters = new RSAParameters
            {
                Modulus = v[1],
                Exponent = v[2],
                D = Asn1.PadLeft(v[3], size),
                P = Asn1.PadLeft(v[4], half),
                Q = Asn1.PadLeft(v[5], half),
                DP = Asn1.PadLeft(v[6], half),
                DQ = Asn1.PadLeft(v[7], half),
                InverseQ = Asn1.PadLeft(v[8], half),
            };
            var rsa = new RSACryptoServiceProvider { PersistKeyInCsp = false };
            rsa.ImportParameters(parameters);
            return new RsaKey(rsa);
        }
    }

    /// <summary>
    /// Der private Schlüssel einer Schlüsseldatei lässt sich mit dem Passwort nicht lesen (EBICSManagerSettingsControl.GetKey)
    /// </summary>
    public class CantReadPrivateKeyExeption : CryptographicException
    {
        public CantReadPrivateKeyExeption(string message) : base(message)
        {
        }
    }
}
