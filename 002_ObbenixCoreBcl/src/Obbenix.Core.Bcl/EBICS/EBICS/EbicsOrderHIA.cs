/*
 * Unsecured upload order of type "HIA". Its payload is an HIARequestOrderData XML document holding
 * the authentication and encryption public keys from the bank settings, followed by the partner ID
 * and user ID. The document is built once in the constructor and stored as OrderData.
 */
using System;
using System.Xml;

namespace LanviRa.EBICS
{
    public class EbicsOrderHIA : EbicsOrderUnsecuredRequest
    {
        public EbicsOrderHIA(EBICSBankSettings bankSettings)
            : base(bankSettings)
        {
            EbicsPubKey authenticationPubKey = new EbicsPubKey(bankSettings.AuthenticationKey, bankSettings.AuthenticationVersion);
            EbicsPubKey encryptionPubKey = new EbicsPubKey(bankSettings.EncryptionKey, bankSettings.EncryptionVersion);

            OrderData = new EbicsData(GetData(bankSettings, authenticationPubKey, encryptionPubKey));
            OrderParameters = null;
        }

        public override string OrderTypeString
        {
            get { return "HIA"; }
        }

        public XmlDocument GetData(EBICSBankSettings bankSettings, EbicsPubKey authorizationKey, EbicsPubKey encryptionKey)
        {
            // The namespace comes from EbicsVersionAttribute, while INI's signature document uses
            // EbicsSignatureInfoAttribute.
            string root = Helper.GetAttribute<EbicsVersionAttribute>(bankSettings.Version).Namespace;

            XmlDocument doc = new XmlDocument();
            XmlElement orderData = doc.CreateElement("HIARequestOrderData", root);
            orderData.SetAttribute("xmlns:ds", "http://www.w3.org/2000/09/xmldsig#");
            doc.AppendChild(orderData);

            // The children are appended as authentication key, encryption key, PartnerID, UserID,
            // and that appending order is the element order in the document.
            XmlElement authKey = authorizationKey.GeratePublicKeyXML(doc, bankSettings.Version, bankSettings.SendX509Data);
            orderData.AppendChild(authKey);

            XmlElement encryptKey = encryptionKey.GeratePublicKeyXML(doc, bankSettings.Version, bankSettings.SendX509Data);
            orderData.AppendChild(encryptKey);

            XmlElement partnerID = doc.CreateElement("PartnerID", root);
            partnerID.InnerText = bankSettings.PartnerID;
            orderData.AppendChild(partnerID);

            XmlElement userID = doc.CreateElement("UserID", root);
            userID.InnerText = bankSettings.UserID;
            orderData.AppendChild(userID);

            return doc;
        }
    }
}
