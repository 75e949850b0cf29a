using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using LanviRa.EBICS.Keys;

namespace LanviRa.EBICS
{
    /// <summary>
    /// Authentifikationssignatur X002 einer EBICS-Anfrage: SHA-256 über die kanonisierten (C14N) Elemente
    /// mit authenticate="true", SignedInfo mit RSA PKCS#1 v1.5 und SHA-256 unterschrieben
    /// </summary>
    public static class EbicsAuthSignature
    {
        public const string ReferenceUri = "#xpointer(//*[@authenticate='true'])";
        private const string C14N = "http://www.w3.org/TR/2001/REC-xml-c14n-20010315";
        private const string RsaSha256 = "http://www.w3.org/2001/04/xmldsig-more#rsa-sha256";
        private const string Sha256 = "http://www.w3.org/2001/04/xmlenc#sha256";

        /// <summary>
        /// Fügt das Element AuthSignature nach dem header ein
        /// </summary>
        public static void Sign(XmlDocument document, IKey authenticationKey)
        {
            string ns = document.DocumentElement.NamespaceURI;
            string ds = EbicsPubKey.XmlDsigNamespace;

            XmlElement authSignature = document.CreateElement("AuthSignature", ns);
            XmlElement signedInfo = document.CreateElement("ds", "SignedInfo", ds);
            authSignature.AppendChild(signedInfo);
            AddAlgorithm(document, signedInfo, "CanonicalizationMethod", C14N);
            AddAlgorithm(document, signedInfo, "SignatureMethod", RsaSha256);

            XmlElement reference = document.CreateElement("ds", "Reference", ds);
            reference.SetAttribute("URI", ReferenceUri);
            XmlElement transforms = document.CreateElement("ds", "Transforms", ds);
            AddAlgorithm(document, transforms, "Transform", C14N);
            reference.AppendChild(transforms);
            AddAlgorithm(document, reference, "DigestMethod", Sha256);
            XmlElement digestValue = document.CreateElement("ds", "DigestValue", ds);
            reference.AppendChild(digestValue);
            signedInfo.AppendChild(reference);

            XmlElement signatureValue = document.CreateElement("ds", "SignatureValue", ds);
            authSignature.AppendChild(signatureValue);

            XmlElement header = document.DocumentElement["header"];
            document.DocumentElement.InsertAfter(authSignature, header);

            using (var sha = SHA256.Create())
            {
                digestValue.InnerText = Convert.ToBase64String(sha.ComputeHash(Canonicalize(document, "ancestor-or-self::*[@authenticate='true']")));
                byte[] hash = sha.ComputeHash(Canonicalize(document, "ancestor-or-self::ds:SignedInfo"));
                signatureValue.InnerText = Convert.ToBase64String(authenticationKey.PrivateKey.SignHash(hash, CryptoConfig.MapNameToOID("SHA256")));
            }
        }

        /// <summary>
        /// Prüft Digest und Signatur einer Nachricht mit dem öffentlichen Schlüssel des Absenders
        /// </summary>
        public static bool Verify(XmlDocument document, EbicsPubKey publicKey)
        {
            var nsManager = new XmlNamespaceManager(document.NameTable);
            nsManager.AddNamespace("ds", EbicsPubKey.XmlDsigNamespace);
            XmlNode digest = document.SelectSingleNode("//ds:SignedInfo/ds:Reference/ds:DigestValue", nsManager);
            XmlNode signature = document.SelectSingleNode("//ds:SignatureValue", nsManager);
            if (digest == null || signature == null)
                return false;

            using (var sha = SHA256.Create())
            using (var rsa = new RSACryptoServiceProvider { PersistKeyInCsp = false })
            {
                byte[] actual = sha.ComputeHash(Canonicalize(document, "ancestor-or-self::*[@authenticate='true']"));
                if (Convert.ToBase64String(actual) != digest.InnerText.Trim())
                    return false;

                rsa.ImportParameters(new RSAParameters { Exponent = publicKey.Exponent, Modulus = publicKey.Modulus });
                byte[] hash = sha.ComputeHash(Canonicalize(document, "ancestor-or-self::ds:SignedInfo"));
                return rsa.VerifyHash(hash, CryptoConfig.MapNameToOID("SHA256"), Convert.FromBase64String(signature.InnerText.Trim()));
            }
        }

        /// <summary>
        /// Inklusive Kanonisierung der Knotenmenge, die der XPath-Filter auswählt
        /// </summary>
        public static byte[] Canonicalize(XmlDocument document, string xpath)
        {
            var xpathDoc = new XmlDocument();
            xpathDoc.LoadXml("<XPath xmlns:ds=\"" + EbicsPubKey.XmlDsigNamespace + "\">" + xpath + "</XPath>");
            var filter = new XmlDsigXPathTransform();
            filter.LoadInnerXml(xpathDoc.ChildNodes);

            var copy = new XmlDocument { PreserveWhitespace = true };
            copy.LoadXml(document.OuterXml);
            filter.LoadInput(copy);
            var nodes = (XmlNodeList)filter.GetOutput(typeof(XmlNodeList));

            var c14n = new XmlDsigC14NTransform();
            c14n.LoadInput(nodes);
            using (var stream = (Stream)c14n.GetOutput(typeof(Stream)))
            using (var result = new MemoryStream())
            {
                stream.CopyTo(result);
                return result.ToArray();
            }
        }

        private static void AddAlgorithm(XmlDocument document, XmlElement parent, string name, string algorithm)
        {
            XmlElement element = document.CreateElement("ds", name, EbicsPubKey.XmlDsigNamespace);
            element.SetAttribute("Algorithm", algorithm);
            parent.AppendChild(element);
        }
    }
}
