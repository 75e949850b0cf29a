using System;
using System.IO;
using System.Security.Cryptography;
using LanviRa.EBICS.Keys;

namespace LanviRa.EBICS
{
    /// <summary>
    /// Verschlüsselung E002: die Auftragsdaten mit einem zufälligen AES-128-Transaktionsschlüssel
    /// (CBC, Startwert null, Auffüllung nach ANSI X9.23), der Transaktionsschlüssel RSA (PKCS#1 v1.5)
    /// mit dem öffentlichen Verschlüsselungsschlüssel des Empfängers
    /// </summary>
    public static class EbicsEncryptionManager
    {
        public const int TransactionKeySize = 16;

        public static byte[] GenerateTransactionKey()
        {
            byte[] key = new byte[TransactionKeySize];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(key);
            return key;
        }

        /// <summary>
        /// Verschlüsselt die Daten mit dem Transaktionsschlüssel; zip: vorher komprimieren
        /// </summary>
        public static byte[] Encrypt(byte[] transactionKey, byte[] data, bool zip)
        {
            if (zip)
                data = CompressionHelper.Compress(data);

            using (var aes = CreateAes(transactionKey, PaddingMode.ANSIX923))
            using (var encryptor = aes.CreateEncryptor())
                return Transform(encryptor, data);
        }

        /// <summary>
        /// Entschlüsselt die Daten mit dem Transaktionsschlüssel; unzip: danach entpacken
        /// </summary>
        public static byte[] Decrypt(byte[] transactionKey, byte[] data, bool unzip)
        {
            if (transactionKey == null)
                throw new ArgumentException("transaction key is null");

            byte[] result;
            // ISO 10126 prüft nur das letzte Byte (Anzahl Füllbytes) und nimmt so auch X9.23 an
            using (var aes = CreateAes(transactionKey, PaddingMode.ISO10126))
            using (var decryptor = aes.CreateDecryptor())
                result = Transform(decryptor, data);

            return unzip ? CompressionHelper.Decompress(result) : result;
        }

        /// <summary>
        /// Verschlüsselt den Transaktionsschlüssel mit dem öffentlichen Schlüssel des Empfängers
        /// </summary>
        public static byte[] Encrypt(EbicsPubKey publicKey, byte[] transactionKey)
        {
            using (var rsa = new RSACryptoServiceProvider())
            {
                rsa.PersistKeyInCsp = false;
                rsa.ImportParameters(new RSAParameters { Exponent = publicKey.Exponent, Modulus = publicKey.Modulus });
                return rsa.Encrypt(transactionKey, false);
            }
        }

        /// <summary>
        /// Entschlüsselt den Transaktionsschlüssel mit dem privaten Verschlüsselungsschlüssel
        /// </summary>
        public static byte[] Decrypt(IKey privateKey, byte[] encryptedTransactionKey)
        {
            return privateKey.Decrypt(encryptedTransactionKey);
        }

        private static Aes CreateAes(byte[] key, PaddingMode padding)
        {
            var aes = Aes.Create();
            aes.KeySize = key.Length * 8;
            aes.Key = key;
            aes.IV = new byte[16];
            aes.Mode = CipherMode.CBC;
            aes.Padding = padding;
            return aes;
        }

        private static byte[] Transform(ICryptoTransform transform, byte[] data)
        {
            using (var output = new MemoryStream())
            {
                using (var crypto = new CryptoStream(output, transform, CryptoStreamMode.Write))
                {
                    crypto.Write(data, 0, data.Length);
                    crypto.FlushFinalBlock();
                }
                return output.ToArray();
            }
        }
    }
}
