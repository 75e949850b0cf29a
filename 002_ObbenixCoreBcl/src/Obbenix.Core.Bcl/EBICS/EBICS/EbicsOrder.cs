/*
 * Base class for EBICS orders. Each subclass supplies the order type string, the order attribute
 * and the transfer direction, and can override the virtual Has* flags and RequestRootElementName
 * to drop parts of the request. Payload bytes go from OrderData through GetPreparedOrderData,
 * which compresses and then encrypts them as the attribute letters require, using a per-order
 * transaction key created on first read. SegmentsCount measures that prepared payload against
 * MaximumSegmentsSize. GetPreparedSignatureData runs the same compress-then-encrypt steps over a
 * freshly built UserSignatureData document.
 */
using System;
using System.Linq;
using System.Xml;

namespace LanviRa.EBICS
{
    public abstract class EbicsOrder
    {
        /// <summary>
        /// OrderData.LastUpdate value that the cached prepared bytes were built from; it stays at
        /// MinValue until the first preparation.
        /// </summary>
        private DateTime lastPreparedDate = DateTime.MinValue;

        public EbicsOrder(EBICSBankSettings bankSettings)
        {
            // 1048576 is 1024 * 1024 bytes per segment; change it through the setter before
            // reading SegmentsCount.
            MaximumSegmentsSize = 1048576;
            BankSettings = bankSettings;
            // Default parameters; the key-management subclasses replace these with null.
            OrderParameters = new EbicsStandartParameters();
        }

        public EBICSBankSettings BankSettings { get; private set; }
        public abstract OrderAttributeType OrderAttribute { get; }
        public abstract string OrderTypeString { get; }
        public abstract bool IsUpload { get; }
        public string OrderAttributeString { get { return OrderAttribute.ToString(); } }
        public EbicsData OrderData { get { return _orderData; } set { _orderData = value; } }

        private EbicsData _orderData;
        private byte[] _transactionKey;


        public virtual string RequestRootElementName { get { return "ebicsRequest"; } }
        public virtual bool HasNonce { get { return true; } }
        public virtual bool HasTimestamp { get { return true; } }
        public virtual bool HasProduct { get { return true; } }
        public virtual bool HasBankPubKeys { get { return true; } }
        public virtual bool HasSegments { get { return true; } }
        public virtual bool HasTransactionPhase { get { return true; } }
        public virtual bool HasReceipt { get { return true; } }
        public virtual bool HasAuthSignature { get { return true; } }

        public virtual bool OnGetIsZipped()
        {
            // Tests the second letter of the attribute name, so DZHNN gives 'Z' and zipped; this
            // is virtual so a subclass can decide otherwise.
            return OrderAttributeString[1] == 'Z';
        }

        public bool IsZipped { get { return OnGetIsZipped(); } }
        /// <summary>
        /// IsSigned, IsEncrypted and IsOrderData index the first three letters, so the enum name
        /// must be at least three characters long; OZHNN is signed, DZHNN is not.
        /// </summary>
        public bool IsSigned { get { return OrderAttributeString[0] == 'O' || OrderAttributeString[0] == 'U'; } }
        public bool IsEncrypted { get { return OrderAttributeString[2] == 'H'; } }
        public bool IsOrderData { get { return OrderAttributeString[0] == 'O' || OrderAttributeString[0] == 'D'; } }
        public virtual EbicsStandartParameters OrderParameters { get; set; }
        public int SegmentsCount
        {
            get
            {
                if (!HasSegments)
                    return 1;

                // Reading the count uses the order's own transaction key, which creates it on
                // first use and fills the cache, so a later GetPreparedOrderData call with the
                // same key reuses these bytes.
                EbicsData data = GetPreparedOrderData(TransactionKey);
                if (data == null)
                    return 1;

                return GetSegmentCount(data.Length, MaximumSegmentsSize);
            }
        }

        public byte[] TransactionKey
        {
            get
            {
                // The key is generated once per order instance, and every later read returns the
                // same array.
                if (_transactionKey == null)
                    _transactionKey = EbicsEncryptionManager.GenerateTransactionKey();
                return _transactionKey;
            }
        }

        public int MaximumSegmentsSize { get; set; }

        public virtual void ParseResponseData(EbicsData responseData)
        {
        }

        public XmlDocument GenerateUserSignatureXml()
        {
            string nameSpace = Helper.GetAttribute<EbicsSignatureInfoAttribute>(BankSettings.Version).Namespace;

            XmlDocument document = new XmlDocument();
            XmlElement root = document.CreateElement("UserSignatureData", nameSpace);
            document.AppendChild(root);


            EbicsSignature signature = new EbicsSignature(this);
            XmlElement orderSignature = signature.GenerateXml(document, BankSettings.Version);

            root.AppendChild(orderSignature);

            return document;
        }

        /// <summary>
        /// lastTransactionKey and lastData form the cache key and value for GetPreparedOrderData,
        /// together with lastPreparedDate.
        /// </summary>
        private byte[] lastTransactionKey;
        private byte[] lastData;

        public EbicsData GetPreparedOrderData(byte[] transactionKey)
        {
            if (OrderData == null)
                return null;

            // A cache hit needs unchanged LastUpdate and a key with equal bytes; every call,
            // cached or not, returns a new EbicsData over the prepared bytes.
            if (lastData != null && lastPreparedDate == OrderData.LastUpdate && lastTransactionKey.SequenceEqual(transactionKey))
                return new EbicsData(lastData);

            lastData = OrderData.Data;
            // Compression runs before encryption, so a receiver has to decrypt first and
            // decompress second.
            if (IsZipped)
                lastData = ZipData(lastData);
            if (IsEncrypted)
                lastData = EncryptData(lastData, transactionKey);

            lastPreparedDate = OrderData.LastUpdate;
            lastTransactionKey = transactionKey;

            return new EbicsData(lastData);
        }

        public EbicsData GetPreparedSignatureData(byte[] transactionKey)
        {
            if (OrderData == null)
                return null;

            // The signature document is rebuilt on every call and is not cached, unlike the order
            // data.
            XmlDocument doc = GenerateUserSignatureXml();
            EbicsData signatureData = new EbicsData(doc);

            byte[] result = signatureData.Data;
            if (IsZipped)
                result = ZipData(result);
            if (IsEncrypted)
                result = EncryptData(result, transactionKey);

            return new EbicsData(result);
        }

        public byte[] ZipData(byte[] data)
        {
            return CompressionHelper.Compress(data);
        }

        public byte[] UnZipData(byte[] data)
        {
            return CompressionHelper.Decompress(data);
        }

        public byte[] EncryptData(byte[] data, byte[] transactionKey)
        {
            // A null key throws ArgumentException here, before any encryption is attempted.
            if (transactionKey == null)
                throw new ArgumentException("transaction key is null");

            return EbicsEncryptionManager.Encrypt(transactionKey, data, false);
        }

        public byte[] DencryptData(byte[] data, byte[] transactionKey)
        {
            if (transactionKey == null)
                throw new ArgumentException("transaction key is null");

            return EbicsEncryptionManager.Decrypt(transactionKey, data, false);
        }

        public static int GetSegmentCount(int dataSize, int segmentSize)
        {
            // Ceiling division: with a size of 2,500,000 and a segment size of 1,048,576 this
            // gives 2 + 1 = 3, and a size of 0 gives 0; a segment size of 0 throws
            // DivideByZeroException.
            return dataSize / segmentSize + ((dataSize % segmentSize) > 0 ? 1 : 0);
        }
    }
}
