using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace LanviRa.EBICS
{
    /// <summary>
    /// Ein Schritt einer EBICS-Transaktion (Initialisierung, Datentransfer eines Segments oder Quittung)
    /// und das XML seiner Anfrage
    /// </summary>
    public class EbicsTransaction
    {
        public EbicsTransaction(EbicsOrder order, TransactionPhaseType phase, string transactionID, int segmentNumber, int segmentCount, byte[] segmentData)
        {
            Order = order;
            Phase = phase;
            TransactionID = transactionID;
            SegmentNumber = segmentNumber;
            SegmentCount = segmentCount;
            SegmentData = segmentData;
        }

        public EbicsOrder Order { get; private set; }
        public TransactionPhaseType Phase { get; private set; }
        public string TransactionID { get; private set; }
        public int SegmentNumber { get; private set; }
        public int SegmentCount { get; private set; }
        public byte[] SegmentData { get; private set; }

        /// <summary>
        /// Positive (0) oder negative (1) Quittung im Quittungsschritt
        /// </summary>
        public int ReceiptCode { get; set; }

        public string GenerateXml()
        {
            EBICSBankSettings settings = Order.BankSettings;
            EbicsVersion version = settings.Version;
            string ns = Helper.GetAttribute<EbicsVersionAttribute>(version).Namespace;

            var doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
            XmlElement root = doc.CreateElement(Order.RequestRootElementName, ns);
            root.SetAttribute("xmlns:ds", EbicsPubKey.XmlDsigNamespace);
            root.SetAttribute("Version", version.ToString());
            root.SetAttribute("Revision", "1");
            doc.AppendChild(root);

            XmlElement header = Add(root, "header");
            header.SetAttribute("authenticate", "true");
            XmlElement staticHeader = Add(header, "static");
            Add(staticHeader, "HostID", settings.HostID);

            if (Phase == TransactionPhaseType.Initialisation)
                AppendInitialisationHeader(staticHeader, settings, version);
            else
                Add(staticHeader, "TransactionID", TransactionID);

            XmlElement mutable = Add(header, "mutable");
            if (Order.HasTransactionPhase)
                Add(mutable, "TransactionPhase", Phase.ToString());
            if (Phase == TransactionPhaseType.Transfer)
            {
                XmlElement segment = Add(mutable, "SegmentNumber", SegmentNumber.ToString());
                segment.SetAttribute("lastSegment", SegmentNumber == SegmentCount ? "true" : "false");
            }

            XmlElement body = Add(root, "body");
            AppendBody(body, settings);

            if (Order.HasAuthSignature)
                EbicsAuthSignature.Sign(doc, settings.AuthenticationKey);

            return doc.OuterXml;
        }

        private void AppendInitialisationHeader(XmlElement staticHeader, EBICSBankSettings settings, EbicsVersion version)
        {
            if (Order.HasNonce)
                Add(staticHeader, "Nonce", CreateNonce());
            if (Order.HasTimestamp)
                Add(staticHeader, "Timestamp", DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"));
            Add(staticHeader, "PartnerID", settings.PartnerID);
            Add(staticHeader, "UserID", settings.UserID);
            if (Order.HasProduct && settings.Product != null)
            {
                XmlElement product = Add(staticHeader, "Product", settings.Product.Name);
                product.SetAttribute("Language", settings.LanguageCode ?? "de");
                if (!string.IsNullOrEmpty(settings.Product.InstituteID))
                    product.SetAttribute("InstituteID", settings.Product.InstituteID);
            }

            XmlElement details = Add(staticHeader, "OrderDetails");
            if (version >= EbicsVersion.H005)
            {
                Add(details, "AdminOrderType", Order.OrderTypeString);
            }
            else
            {
                Add(details, "OrderType", Order.OrderTypeString);
                Add(details, "OrderAttribute", Order.OrderAttributeString);
            }
            if (Order.OrderParameters != null)
                details.AppendChild(Order.OrderParameters.GenerateXml(details.OwnerDocument, version));

            if (Order.HasBankPubKeys)
            {
                XmlElement digests = Add(staticHeader, "BankPubKeyDigests");
                AppendDigest(digests, "Authentication", settings.AuthenticationPubKey);
                AppendDigest(digests, "Encryption", settings.EncryptionPubKey);
            }

            Add(staticHeader, "SecurityMedium", "0000");
            if (Order.IsUpload && Order.HasSegments)
                Add(staticHeader, "NumSegments", SegmentCount.ToString());
        }

        private void AppendBody(XmlElement body, EBICSBankSettings settings)
        {
            if (Phase == TransactionPhaseType.Receipt)
            {
                XmlElement receipt = Add(body, "TransferReceipt");
                receipt.SetAttribute("authenticate", "true");
                Add(receipt, "ReceiptCode", ReceiptCode.ToString());
                return;
            }

            if (!Order.IsUpload)
                return;

            XmlElement transfer = Add(body, "DataTransfer");
            if (!Order.HasTransactionPhase)
            {
                // Schlüsselübermittlung ohne Transaktion: Auftragsdaten nur komprimiert
                Add(transfer, "OrderData", Convert.ToBase64String(Order.GetPreparedOrderData(Order.TransactionKey).Data));
                return;
            }

            if (Phase == TransactionPhaseType.Initialisation)
            {
                if (Order.IsEncrypted)
                {
                    if (settings.EncryptionPubKey == null)
                        throw new InvalidOperationException("The bank keys are missing (HPB)");

                    XmlElement encryptionInfo = Add(transfer, "DataEncryptionInfo");
                    encryptionInfo.SetAttribute("authenticate", "true");
                    AppendDigest(encryptionInfo, "EncryptionPubKeyDigest", settings.EncryptionPubKey);
                    Add(encryptionInfo, "TransactionKey", Convert.ToBase64String(EbicsEncryptionManager.Encrypt(settings.EncryptionPubKey, Order.TransactionKey)));
                }

                XmlElement signatureData = Add(transfer, "SignatureData", Convert.ToBase64String(Order.GetPreparedSignatureData(Order.TransactionKey).Data));
                signatureData.SetAttribute("authenticate", "true");
            }
            else
            {
                Add(transfer, "OrderData", Convert.ToBase64String(SegmentData));
            }
        }

        private static void AppendDigest(XmlElement parent, string name, EbicsPubKey key)
        {
            if (key == null)
                throw new InvalidOperationException("The bank keys are missing (HPB)");
            XmlElement digest = Add(parent, name, key.GetDigestString());
            digest.SetAttribute("Version", key.Version.ToString());
            digest.SetAttribute("Algorithm", key.GetAlgorithm());
        }

        private static XmlElement Add(XmlElement parent, string name, string text = null)
        {
            XmlElement element = parent.OwnerDocument.CreateElement(name, parent.OwnerDocument.DocumentElement.NamespaceURI);
            if (text != null)
                element.InnerText = text;
            parent.AppendChild(element);
            return element;
        }

        private static string CreateNonce()
        {
            byte[] nonce = new byte[16];
            using (var rng = RandomNumberGenerator.Create())
                rng.GetBytes(nonce);
            var text = new StringBuilder();
            foreach (byte b in nonce)
                text.Append(b.ToString("X2"));
            return text.ToString();
        }
    }
}
