using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using LanviRa.EBICS.Keys;

namespace LanviRa.EBICS
{
    /// <summary>
    /// Öffentlicher RSA-Schlüssel mit seiner Version (A00x, X00x, E00x): XML der Schlüsselübermittlung
    /// (INI, HIA, HPB) und Hashwert für BankPubKeyDigests
    /// </summary>
    public class EbicsPubKey
    {
        public const string XmlDsigNamespace = "http://www.w3.org/2000/09/xmldsig#";

        public EbicsPubKey()
        {
        }

        public EbicsPubKey(IKey key, SecurityVersion version)
        {
            Key = key;
            Version = version;
            Exponent = key.Exponent;
            Modulus = key.Modulus;
        }

        public SecurityVersion Version { get; set; }
        public byte[] Exponent { get; set; }
        public byte[] Modulus { get; set; }

        /// <summary>
        /// Eigener Schlüssel, aus dem der öffentliche Teil stammt (null bei Schlüsseln der Bank)
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public IKey Key { get; private set; }

        /// <summary>
        /// X.509-Zertifikat (DER) eines Bankschlüssels, wie es die Bank in X509Data mitsendet (ab H005), sonst null
        /// </summary>
        public byte[] CertificateData { get; set; }

        /// <summary>
        /// Der Schlüssel ist ein Zertifikat (eigener Zertifikatsschlüssel oder Bankschlüssel mit X509Data)
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsCertificate
        {
            get { return GetCertificateData() != null; }
        }

        /// <summary>
        /// Die Zertifikatsdaten des Schlüssels, null wenn er kein Zertifikat hat
        /// </summary>
        public ICertificateData GetCertificateData()
        {
            if (Key is ICertificateData own)
                return own;
            if (CertificateData != null)
                return new CertificateKey(new System.Security.Cryptography.X509Certificates.X509Certificate2(CertificateData));
            return null;
        }

        /// <summary>
        /// SHA-256 über das Zertifikat (DER), der Hashwert eines Zertifikats im Initialisierungsbrief und in BankPubKeyDigests (H005)
        /// </summary>
        public byte[] GetCertificateDigest()
        {
            ICertificateData certificate = GetCertificateData();
            if (certificate == null)
                throw new InvalidOperationException("Key has no certificate");
            using (var sha = SHA256.Create())
                return sha.ComputeHash(certificate.RawData);
        }

        /// <summary>
        /// Hash-Algorithmus der Version (URI), null wenn die Version keinen angibt
        /// </summary>
        public string GetAlgorithm()
        {
            var attribute = Helper.GetAttribute<AlgorithmAttribute>(Version);
            return attribute == null ? null : attribute.Name;
        }

        /// <summary>
        /// SHA-256 über "Exponent Modulus" (hexadezimal, klein, ohne führende Nullen)
        /// </summary>
        public byte[] GetDigest()
        {
            string text = ToHex(Exponent) + " " + ToHex(Modulus);
            using (var sha = SHA256.Create())
                return sha.ComputeHash(Encoding.ASCII.GetBytes(text));
        }

        public string GetDigestString()
        {
            return Convert.ToBase64String(GetDigest());
        }

        public bool CheckDigest(string digest, EBICSBankSettings settings)
        {
            if (string.IsNullOrWhiteSpace(digest))
                return false;
            return Convert.FromBase64String(digest.Trim()).SequenceEqual(GetDigest());
        }

        /// <summary>
        /// SignaturePubKeyInfo (A00x, Namensraum der Signaturdaten), AuthenticationPubKeyInfo (X00x)
        /// oder EncryptionPubKeyInfo (E00x) mit dem öffentlichen Schlüssel
        /// </summary>
        public XmlElement GeratePublicKeyXML(XmlDocument doc, EbicsVersion version, bool sendX509Data)
        {
            string versionName = Version.ToString();
            string nameSpace;
            string infoName, versionElement;
            switch (versionName[0])
            {
                case 'A':
                    nameSpace = Helper.GetAttribute<EbicsSignatureInfoAttribute>(version).Namespace;
                    infoName = "SignaturePubKeyInfo";
                    versionElement = "SignatureVersion";
                    break;
                case 'X':
                    nameSpace = Helper.GetAttribute<EbicsVersionAttribute>(version).Namespace;
                    infoName = "AuthenticationPubKeyInfo";
                    versionElement = "AuthenticationVersion";
                    break;
                default:
                    nameSpace = Helper.GetAttribute<EbicsVersionAttribute>(version).Namespace;
                    infoName = "EncryptionPubKeyInfo";
                    versionElement = "EncryptionVersion";
                    break;
            }

            XmlElement info = doc.CreateElement(infoName, nameSpace);

            var certificate = Key as ICertificateData;
            if (sendX509Data && certificate != null)
            {
                XmlElement x509 = doc.CreateElement("ds", "X509Data", XmlDsigNamespace);
                XmlElement issuerSerial = doc.CreateElement("ds", "X509IssuerSerial", XmlDsigNamespace);
                AddText(doc, issuerSerial, "ds", "X509IssuerName", XmlDsigNamespace, certificate.X509IssuerName);
                AddText(doc, issuerSerial, "ds", "X509SerialNumber", XmlDsigNamespace, certificate.X509SerialNumber);
                x509.AppendChild(issuerSerial);
                AddText(doc, x509, "ds", "X509SubjectName", XmlDsigNamespace, certificate.X509Subject);
                AddText(doc, x509, "ds", "X509Certificate", XmlDsigNamespace, Convert.ToBase64String(certificate.RawData));
                info.AppendChild(x509);
            }

            XmlElement pubKeyValue = doc.CreateElement("PubKeyValue", nameSpace);
            XmlElement rsaKeyValue = doc.CreateElement("ds", "RSAKeyValue", XmlDsigNamespace);
            AddText(doc, rsaKeyValue, "ds", "Modulus", XmlDsigNamespace, Convert.ToBase64String(Modulus));
            AddText(doc, rsaKeyValue, "ds", "Exponent", XmlDsigNamespace, Convert.ToBase64String(Exponent));
            pubKeyValue.AppendChild(rsaKeyValue);
            AddText(doc, pubKeyValue, null, "TimeStamp", nameSpace, DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"));
            info.AppendChild(pubKeyValue);

            AddText(doc, info, null, versionElement, nameSpace, versionName);
            return info;
        }

        /// <summary>
        /// Liest Schlüssel und Version aus einem ...PubKeyInfo-Element (Präfixe entfernt)
        /// </summary>
        public void ParsePublicKeyXML(XmlElement info)
        {
            if (info == null)
                throw new ArgumentNullException(nameof(info));

            XmlElement rsaKeyValue = info["PubKeyValue"]?["RSAKeyValue"];
            if (rsaKeyValue == null)
                throw new FormatException("PubKeyValue missing in " + info.Name);

            Modulus = Convert.FromBase64String(rsaKeyValue["Modulus"].InnerText.Trim());
            Exponent = Convert.FromBase64String(rsaKeyValue["Exponent"].InnerText.Trim());

            XmlElement x509Certificate = info["X509Data", XmlDsigNamespace]?["X509Certificate", XmlDsigNamespace];
            CertificateData = x509Certificate == null ? null : Convert.FromBase64String(x509Certificate.InnerText.Trim());

            XmlElement version = info["AuthenticationVersion"] ?? info["EncryptionVersion"] ?? info["SignatureVersion"];
            if (version == null)
                throw new FormatException("Key version missing in " + info.Name);
            Version = Helper.GetEnumFromName<SecurityVersion>(version.InnerText.Trim());
        }

        private static void AddText(XmlDocument doc, XmlElement parent, string prefix, string name, string nameSpace, string text)
        {
            XmlElement element = prefix == null ? doc.CreateElement(name, nameSpace) : doc.CreateElement(prefix, name, nameSpace);
            element.InnerText = text;
            parent.AppendChild(element);
        }

        private static string ToHex(byte[] value)
        {
            var text = new StringBuilder();
            foreach (byte b in value)
                text.Append(b.ToString("x2"));
            string hex = text.ToString().TrimStart('0');
            return hex.Length == 0 ? "0" : hex;
        }
    }
}
