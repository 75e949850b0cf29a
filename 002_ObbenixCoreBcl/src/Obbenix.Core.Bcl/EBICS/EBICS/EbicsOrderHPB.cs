/*
 * Key-management download of type "HPB". It sends an ebicsNoPubKeyDigestsRequest without a receipt
 * phase and reads the bank's authentication and encryption public keys from the response into the
 * bank settings. Its DZHNN attribute makes IsZipped and IsEncrypted true and IsSigned false.
 */
using System;
using System.Text;
using System.Xml;
using LanviRa.BCLogger;

namespace LanviRa.EBICS
{
    public class EbicsOrderHPB : EbicsOrderKeyManagement
    {
        public EbicsOrderHPB(EBICSBankSettings bankSettings)
            : base(bankSettings)
        {
            OrderParameters = null;
        }

        public override OrderAttributeType OrderAttribute
        {
            get { return OrderAttributeType.DZHNN; }
        }

        public override string OrderTypeString
        {
            get { return "HPB"; }
        }

        public override bool IsUpload
        {
            get { return false; }
        }

        public override string RequestRootElementName
        {
            get { return "ebicsNoPubKeyDigestsRequest"; }
        }

        public override bool HasReceipt
        {
            get { return false; }
        }

        public override void ParseResponseData(EbicsData responseData)
        {
            Logger.LogInfo("Parsing HPB order response");

            base.ParseResponseData(responseData);

            // With a null response the method returns and leaves the settings unchanged.
            if (responseData == null)
                return;

            XmlDocument responseDoc = new XmlDocument();
            string responseString = null;
            try
            {
                responseString = responseData.GetString(0, -1);
                responseDoc.LoadXml(XmlHelper.RemovePrefixes(responseString));

                EbicsPubKey authPubKey = new EbicsPubKey();
                // These lookups use bare element names directly under the root; a missing element
                // passes null to ParsePublicKeyXML.
                authPubKey.ParsePublicKeyXML(responseDoc.DocumentElement["AuthenticationPubKeyInfo"]);

                EbicsPubKey encPubKey = new EbicsPubKey();
                encPubKey.ParsePublicKeyXML(responseDoc.DocumentElement["EncryptionPubKeyInfo"]);

                // Both keys are parsed before either one is stored, so an exception while parsing
                // leaves both settings untouched.
                BankSettings.AuthenticationPubKey = authPubKey;
                BankSettings.EncryptionPubKey = encPubKey;

                Logger.LogInfo("Parsed");
            }
            catch (Exception exc)
            {
                // The raw response string is logged with the exception, and it is null if
                // GetString itself failed; the exception is then rethrown.
                Logger.LogException(exc, new LogMessage("response string", responseString));
                throw exc;
            }
        }
    }
}
