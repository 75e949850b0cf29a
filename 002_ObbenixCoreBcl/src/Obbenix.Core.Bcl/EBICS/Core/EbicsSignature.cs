using System;
using System.Numerics;
using System.Security.Cryptography;
using System.Xml;
using LanviRa.EBICS.Keys;

namespace LanviRa.EBICS
{
    /// <summary>
    /// Elektronische Unterschrift (EU) der Auftragsdaten: A005 (RSA PKCS#1 v1.5, SHA-256) oder
    /// A006 (RSASSA-PSS, SHA-256, MGF1 mit SHA-256, 32 Bytes Salz), als OrderSignatureData
    /// </summary>
    public class EbicsSignature
    {
        private readonly EbicsOrder _order;

        public EbicsSignature(EbicsOrder order)
        {
            _order = order;
        }

        public XmlElement GenerateXml(XmlDocument document, EbicsVersion version)
        {
            EBICSBankSettings settings = _order.BankSettings;
            string nameSpace = Helper.GetAttribute<EbicsSignatureInfoAttribute>(version).Namespace;

            XmlElement signatureData = document.CreateElement("OrderSignatureData", nameSpace);
            Add(document, signatureData, nameSpace, "SignatureVersion", settings.SignatureVersion.ToString());
            Add(document, signatureData, nameSpace, "SignatureValue", Convert.ToBase64String(Sign(settings.SignKey, settings.SignatureVersion, _order.OrderData.Data)));
            Add(document, signatureData, nameSpace, "PartnerID", settings.PartnerID);
            Add(document, signatureData, nameSpace, "UserID", settings.UserID);
            return signatureData;
        }

        /// <summary>
        /// Unterschrift der Daten in der Version
        /// </summary>
        public static byte[] Sign(IKey key, SecurityVersion version, byte[] data)
        {
            byte[] hash;
            using (var sha = SHA256.Create())
                hash = sha.ComputeHash(data);

            switch (version)
            {
                case SecurityVersion.A005:
                    return key.PrivateKey.SignHash(hash, CryptoConfig.MapNameToOID("SHA256"));
                case SecurityVersion.A006:
                    return SignPss(key.PrivateKey.ExportParameters(true), hash);
                default:
                    throw new NotSupportedException("Signature version " + version + " is not supported");
            }
        }

        // RSASSA-PSS nach RFC 8017 (9.1.1 und 8.1.1); Mono kennt PSS nicht, darum hier selbst gerechnet
        private static byte[] SignPss(RSAParameters key, byte[] mHash)
        {
            const int saltLength = 32;
            BigInteger n = ToInteger(key.Modulus);
            int modBits = key.Modulus.Length * 8;
            for (int top = key.Modulus[0]; top < 0x80 && modBits > 0; top <<= 1)
                modBits--;
            int emBits = modBits - 1;
            int emLen = (emBits + 7) / 8;

            byte[] salt = new byte[saltLength];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(salt);

            byte[] mPrime = new byte[8 + mHash.Length + saltLength];
            Buffer.BlockCopy(mHash, 0, mPrime, 8, mHash.Length);
            Buffer.BlockCopy(salt, 0, mPrime, 8 + mHash.Length, saltLength);
            byte[] h;
            using (var sha = SHA256.Create())
                h = sha.ComputeHash(mPrime);

            int dbLen = emLen - h.Length - 1;
            byte[] db = new byte[dbLen];
            db[dbLen - saltLength - 1] = 0x01;
            Buffer.BlockCopy(salt, 0, db, dbLen - saltLength, saltLength);
            byte[] mask = Mgf1(h, dbLen);
            for (int i = 0; i < dbLen; i++)
                db[i] ^= mask[i];
            db[0] &= (byte)(0xFF >> (8 * emLen - emBits));

            byte[] em = new byte[emLen];
            Buffer.BlockCopy(db, 0, em, 0, dbLen);
            Buffer.BlockCopy(h, 0, em, dbLen, h.Length);
            em[emLen - 1] = 0xBC;

            BigInteger s = BigInteger.ModPow(ToInteger(em), ToInteger(key.D), n);
            return ToBytes(s, key.Modulus.Length);
        }

        private static byte[] Mgf1(byte[] seed, int length)
        {
            byte[] result = new byte[length];
            using (var sha = SHA256.Create())
            {
                for (int counter = 0, pos = 0; pos < length; counter++)
                {
                    byte[] input = new byte[seed.Length + 4];
                    Buffer.BlockCopy(seed, 0, input, 0, seed.Length);
                    input[seed.Length] = (byte)(counter >> 24);
                    input[seed.Length + 1] = (byte)(counter >> 16);
                    input[seed.Length + 2] = (byte)(counter >> 8);
                    input[seed.Length + 3] = (byte)counter;
                    byte[] hash = sha.ComputeHash(input);
                    int count = Math.Min(hash.Length, length - pos);
                    Buffer.BlockCopy(hash, 0, result, pos, count);
                    pos += count;
                }
            }
            return result;
        }

        private static BigInteger ToInteger(byte[] bigEndian)
        {
            byte[] little = new byte[bigEndian.Length + 1];
            for (int i = 0; i < bigEndian.Length; i++)
                little[i] = bigEndian[bigEndian.Length - 1 - i];
            return new BigInteger(little);
        }

        private static byte[] ToBytes(BigInteger value, int length)
        {
            byte[] little = value.ToByteArray();
            byte[] result = new byte[length];
            for (int i = 0; i < length && i < little.Length; i++)
                result[length - 1 - i] = little[i];
            return result;
        }

        private static void Add(XmlDocument document, XmlElement parent, string nameSpace, string name, string text)
        {
            XmlElement element = document.CreateElement(name, nameSpace);
            element.InnerText = text;
            parent.AppendChild(element);
        }
    }
}
