using System;
using System.Security.Cryptography;
using LanviRa.EBICS.Keys;

namespace Obbenix.Core.Bcl.EBICS.Keys
{
    /// <summary>
    /// RSA-Schlüsselpaar eines EBICS-Teilnehmers (Signatur, Authentifikation oder Verschlüsselung)
    /// </summary>
    public class RsaKey : IKey
    {
        public RsaKey(RSACryptoServiceProvider key)
        {
            PrivateKey = key ?? throw new ArgumentNullException(nameof(key));
        }

        public RSACryptoServiceProvider PrivateKey { get; private set; }

        public byte[] Exponent { get { return PrivateKey.ExportParameters(false).Exponent; } }

        public byte[] Modulus { get { return PrivateKey.ExportParameters(false).Modulus; } }

        /// <summary>
        /// RSA-Verschlüsselung (PKCS#1 v1.5) mit dem Schlüssel
        /// </summary>
        public byte[] Encrypt(byte[] data)
        {
            return PrivateKey.Encrypt(data, false);
        }

        /// <summary>
        /// RSA-Entschlüsselung (PKCS#1 v1.5) mit dem privaten Schlüssel
        /// </summary>
        public byte[] Decrypt(byte[] data)
        {
            return PrivateKey.Decrypt(data, false);
        }

        public string ToXmlString()
        {
            return PrivateKey.ToXmlString(true);
        }

        public void FromXmlString(string xml)
        {
            var key = new RSACryptoServiceProvider { PersistKeyInCsp = false };
            key.FromXmlString(xml);
            PrivateKey = key;
        }
    }
}
