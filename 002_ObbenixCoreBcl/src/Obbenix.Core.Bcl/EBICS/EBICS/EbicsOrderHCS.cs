/*
 * Upload order of type "HCS" whose order data is an XML document. The document carries the user's
 * authentication, encryption and signature public keys, plus the partner ID and user ID. The
 * constructor wraps each key with the matching security version from the settings, then builds the
 * document once with GetData and stores it as OrderData.
 */
using System;
using System.Xml;
using LanviRa.EBICS.Keys;

namespace LanviRa.EBICS
{
    public class EbicsOrderHCS : EbicsUploadOrder
    {


        public EbicsOrderHCS(EBICSBankSettings bankSettings, IKey signKey, IKey enctyptionKey, IKey authenticationKey)
            : base("HCS", bankSettings, new EbicsStandartParameters())
        {
            EbicsPubKey psig = new EbicsPubKey(signKey, bankSettings.SignatureVersion);
            EbicsPubKey penc = new EbicsPubKey(enctyptionKey, bankSettings.EncryptionVersion);
            EbicsPubKey pauth = new EbicsPubKey(authenticationKey, bankSettings.AuthenticationVersion);

            // Arguments go in the order authentication, encryption, signature, which matches
            // GetData's parameters, not the constructor's.
            OrderData = new EbicsData(GetData(bankSettings, pauth, penc, psig));
        }

        public XmlDocument GetData(EBICSBankSettings bankSettings, EbicsPubKey authorizationKey, EbicsPubKey encryptionKey, EbicsPubKey signKey)
        {
            // The namespace comes from the EbicsVersionAttribute on the protocol version, and the
            // ds prefix is declared on the root so that child elements can use it.
            string root = Helper.GetAttribute<EbicsVersionAttribute>(bankSettings.Version).Namespace;

            XmlDocument doc = new XmlDocument();
            XmlElement orderData = doc.CreateElement("HCSRequestOrderData", root);
            orderData.SetAttribute("xmlns:ds", "http://www.w3.org/2000/09/xmldsig#");
            doc.AppendChild(orderData);

            // Elements are appended in the order authentication key, encryption key, signature
            // key, PartnerID, UserID, and this order is their order in the output.
            XmlElement authKey = authorizationKey.GeratePublicKeyXML(doc, bankSettings.Version, bankSettings.SendX509Data);
            orderData.AppendChild(authKey);

            XmlElement encryptKey = encryptionKey.GeratePublicKeyXML(doc, bankSettings.Version, bankSettings.SendX509Data);
            orderData.AppendChild(encryptKey);

            XmlElement sigKey = signKey.GeratePublicKeyXML(doc, bankSettings.Version, bankSettings.SendX509Data);
            orderData.AppendChild(sigKey);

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
