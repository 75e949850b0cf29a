/*
 * Unsecured upload order of type "INI" that sends the user's signature public key. For security
 * version A004 the payload is a fixed-width byte record built by GetA004Data. For any other
 * version it is a SignaturePubKeyOrderData XML document with the key, partner ID and user ID.
 */
using System;
using System.Xml;

namespace LanviRa.EBICS
{
    public class EbicsOrderINI : EbicsOrderUnsecuredRequest
    {
        public EbicsOrderINI(EBICSBankSettings bankSettings)
            : base(bankSettings)
        {
            EbicsPubKey signatureVersion = new EbicsPubKey(bankSettings.SignKey, bankSettings.SignatureVersion);
            // The version tested here is the settings' SignatureVersion, carried inside the
            // wrapped key.
            if (signatureVersion.Version == SecurityVersion.A004)
            {
                OrderData = GetA004Data(bankSettings, signatureVersion);
            }
            else
            {
                OrderData = new EbicsData(GetData(bankSettings, signatureVersion));
            }
        }

        public override string OrderTypeString
        {
            get { return "INI"; }
        }

        public XmlDocument GetData(EBICSBankSettings bankSettings, EbicsPubKey signatureKey)
        {
            // The namespace comes from EbicsSignatureInfoAttribute, the same lookup that
            // GenerateUserSignatureXml uses.
            string root = Helper.GetAttribute<EbicsSignatureInfoAttribute>(bankSettings.Version).Namespace;

            XmlDocument doc = new XmlDocument();
            XmlElement orderData = doc.CreateElement("SignaturePubKeyOrderData", root);
            orderData.SetAttribute("xmlns:ds", "http://www.w3.org/2000/09/xmldsig#");
            doc.AppendChild(orderData);

            XmlElement sigKey = signatureKey.GeratePublicKeyXML(doc, bankSettings.Version, bankSettings.SendX509Data);
            orderData.AppendChild(sigKey);

            XmlElement partnerID = doc.CreateElement("PartnerID", root);
            partnerID.InnerText = bankSettings.PartnerID;
            orderData.AppendChild(partnerID);

            XmlElement userID = doc.CreateElement("UserID", root);
            userID.InnerText = bankSettings.UserID;
            orderData.AppendChild(userID);

            return doc;
        }

        private EbicsData GetA004Data(EBICSBankSettings bankSettings, EbicsPubKey signatureKey)
        {
            EbicsData data = new EbicsData();
            data.AddString("A004");
            // A user ID longer than 8 characters throws after "A004" has been added to the local
            // record, which is then discarded.
            if (bankSettings.UserID.Length > 8)
                throw new ArgumentException("UserID must not be longer than 8");

            // Filler before the user ID makes its field 8 bytes wide, so "ABC" gets 5 filler bytes
            // followed by its three characters.
            data.FillBytes(32, 8 - bankSettings.UserID.Length);
            data.AddString(bankSettings.UserID);
            data.AddString("1024");
            // The exponent and the modulus are each left-padded with zero bytes to 128 bytes, so a
            // 3-byte exponent is preceded by 125 zeros.
            data.FillBytes(0, 128 - signatureKey.Exponent.Length);
            data.AddBytes(signatureKey.Exponent);
            data.AddString("1024");
            data.FillBytes(0, 128 - signatureKey.Modulus.Length);
            data.AddBytes(signatureKey.Modulus);
            // The record ends with 236 filler bytes.
            data.FillBytes(32, 236);

            return data;
        }
    }
}
