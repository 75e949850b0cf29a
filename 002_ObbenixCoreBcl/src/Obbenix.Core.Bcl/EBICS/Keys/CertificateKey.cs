using System;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace LanviRa.EBICS.Keys
{
    /// <summary>
    /// Schlüssel eines EBICS-Teilnehmers ab H005: X.509-Zertifikat mit privatem RSA-Schlüssel. Die Bank erhält die
    /// Zertifikatsdaten (ICertificateData) mit dem öffentlichen Schlüssel; NotAfter ist das Ablaufdatum.
    /// </summary>
    public class CertificateKey : IKey, ICertificateData
    {
        private RSACryptoServiceProvider privateKey;

        public CertificateKey(X509Certificate2 certificate)
        {
            Certificate = certificate ?? throw new ArgumentNullException(nameof(certificate));
        }

        public X509Certificate2 Certificate { get; private set; }

        /// <summary>Letzter Tag der Gültigkeit des Zertifikats</summary>
        public DateTime NotAfter { get { return Certificate.NotAfter; } }

        public RSACryptoServiceProvider PrivateKey
        {
            get
            {
                if (privateKey == null)
                {
                    // privater Schlüssel des Zertifikats als exportierbarer CSP-Schlüssel (für Signatur und Entschlüsselung)
                    RSA rsa = Certificate.GetRSAPrivateKey() ?? throw new CryptographicException("certificate has no private key");
                    var key = new RSACryptoServiceProvider { PersistKeyInCsp = false };
                    key.ImportParameters(rsa.ExportParameters(true));
                    privateKey = key;
                }
                return privateKey;
            }
        }

        public byte[] Exponent { get { return Certificate.GetRSAPublicKey().ExportParameters(false).Exponent; } }

        public byte[] Modulus { get { return Certificate.GetRSAPublicKey().ExportParameters(false).Modulus; } }

        public string X509IssuerName { get { return Certificate.IssuerName.Name; } }

        public string X509Subject { get { return Certificate.SubjectName.Name; } }

        // Seriennummer dezimal, wie X509IssuerSerial sie verlangt
        public string X509SerialNumber
        {
            get
            {
                byte[] serial = Certificate.GetSerialNumber(); // little endian
                byte[] positive = new byte[serial.Length + 1];
                Array.Copy(serial, positive, serial.Length);
                return new System.Numerics.BigInteger(positive).ToString();
            }
        }

        public byte[] RawData { get { return Certificate.RawData; } }

        public byte[] Encrypt(byte[] data)
        {
            return Certificate.GetRSAPublicKey().Encrypt(data, RSAEncryptionPadding.Pkcs1);
        }

        public byte[] Decrypt(byte[] data)
        {
            return PrivateKey.Decrypt(data, false);
        }

        public string ToXmlString()
        {
            return PrivateKey.ToXmlString(true);
        }

        /// <summary>Ein Zertifikat wird nicht aus RSA-Parametern gebaut (dafür ist RsaKey da).</summary>
        public void FromXmlString(string xml)
        {
            throw new NotSupportedException("A certificate key is created from its certificate");
        }

        /// <summary>Zertifikat mit privatem Schlüssel als PKCS#12 (PFX), geschützt mit dem Passwort</summary>
        public byte[] Export(string password)
        {
            return Certificate.Export(X509ContentType.Pkcs12, password);
        }
    }
}
