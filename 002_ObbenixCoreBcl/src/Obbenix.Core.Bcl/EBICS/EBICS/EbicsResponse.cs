/*
 * Collects the XML responses of one EBICS transaction into a single payload. Each response goes
 * through Append, which refreshes the return codes and transaction ID and passes the document to
 * AppendData. AppendData checks the segment numbering, verifies the encryption key digest,
 * recovers the transaction key with the user's encryption key and appends the Base64 order data.
 * When the counted segment equals the announced segment count, the collected bytes are decrypted
 * with the transaction key and the response becomes committed; only then can ResponseData be read.
 */
using System;
using System.Xml;
using LanviRa.BCLogger;

namespace LanviRa.EBICS
{
    public class EbicsResponse
    {
        private XmlDocument _xmlDocument;

        private EbicsData _responseData;

        private EBICSBankSettings _settings;
        private byte[] _transactionKey;

        /// <summary>
        /// Commited stays false until Commit runs or the instance comes from CreateCommited.
        /// </summary>
        public bool Commited { get; private set; }
        public EbicsReturnCode ReturnCode { get; private set; }
        public EbicsReturnCode TechnicalReturnCode { get; private set; }
        /// <summary>
        /// CurrentSegment counts the segments accepted so far; it starts at 0, so the first
        /// numbered response must carry 1.
        /// </summary>
        public int CurrentSegment { get; set; }
        public int SegmentCount { get; set; }

        public EbicsResponse(EBICSBankSettings settings)
        {
            this.CurrentSegment = 0;
            this.SegmentCount = 0;
            this.Commited = false;
            this._settings = settings;
        }

        /// <summary>
        /// Used by CreateCommited. The instance is committed at once with an empty payload and no
        /// settings, so only responses without DataEncryptionInfo can be appended to it.
        /// </summary>
        EbicsResponse()
        {
            Commited = true;
            _responseData = new EbicsData();
        }

        public static EbicsResponse CreateCommited()
        {
            return new EbicsResponse();
        }

        public EbicsData ResponseData
        {
            get
            {
                // The throw keeps partly collected or still encrypted segments from being read.
                if (!Commited)
                    throw new Exception("Can't read uncommited data");
                return _responseData;
            }
        }

        public string TransactionID { get; private set; }

        private void Commit()
        {
            Logger.LogInfo("Commit with last segment {0}", CurrentSegment);
            if (_responseData != null)
            {
                Logger.LogInfo("Decrypt data...");
                // The joined bytes of all segments are decrypted in one call, using the
                // transaction key recovered in AppendData.
                _responseData = new EbicsData(EbicsEncryptionManager.Decrypt(_transactionKey, _responseData.Data, true));
            }
            else
            {
                Logger.LogInfo("There is no data to decrypt");
            }
            Commited = true;
        }

        public void Append(string xml)
        {
            Logger.LogInfo("Retrieve and aggregate data");

            _xmlDocument = new XmlDocument();
            _xmlDocument.LoadXml(xml);

            // Return codes are set before AppendData, so they reflect this response even if
            // AppendData throws; TransactionID is set afterwards and keeps its earlier value in
            // that case.
            ReturnCode = new EbicsReturnCode(GetReturnCode(_xmlDocument));
            TechnicalReturnCode = new EbicsReturnCode(GetBodyReturnCode(_xmlDocument));
            AppendData(_xmlDocument);
            TransactionID = GetTransactionID(_xmlDocument);
        }

        private SystemReturnCodeType GetReturnCode(XmlDocument xmlDocument)
        {
            SystemReturnCodeType code = new SystemReturnCodeType();
            // Both ReturnCode and ReportText must be present under header/mutable, because the
            // XmlElement indexer returns null for a missing child.
            code.ReturnCode = xmlDocument.DocumentElement["header"]["mutable"]["ReturnCode"].InnerText;
            code.ReportText = xmlDocument.DocumentElement["header"]["mutable"]["ReportText"].InnerText;

            return code;
        }

        private string GetTransactionID(XmlDocument xmlDocument)
        {
            SystemReturnCodeType code = new SystemReturnCodeType();
            if (xmlDocument.DocumentElement["header"]["static"]["TransactionID"] != null)
                return xmlDocument.DocumentElement["header"]["static"]["TransactionID"].InnerText;
            return null;
        }

        private SystemReturnCodeType GetBodyReturnCode(XmlDocument xmlDocument)
        {
            SystemReturnCodeType code = new SystemReturnCodeType();
            // The body return code is optional: a missing body or ReturnCode element leaves the
            // code's ReturnCode unset.
            if (xmlDocument.DocumentElement["body"] != null && xmlDocument.DocumentElement["body"]["ReturnCode"] != null)
                code.ReturnCode = xmlDocument.DocumentElement["body"]["ReturnCode"].InnerText;
            return code;
        }

        private TransactionPhaseType? GetTransactionPhase(XmlDocument xmlDocument)
        {
            if (xmlDocument.DocumentElement["header"]["mutable"]["TransactionPhase"] == null)
                return null;
            string phase = xmlDocument.DocumentElement["header"]["mutable"]["TransactionPhase"].InnerText;
            // The phase text is compared case-sensitively with the enum names; unknown text gives
            // null, which counts as a data phase.
            foreach (TransactionPhaseType type in Enum.GetValues(typeof(TransactionPhaseType)))
            {
                if (type.ToString() == phase)
                    return type;
            }
            return null;
        }

        private void AppendData(XmlDocument xmlDocument)
        {
            var phase = GetTransactionPhase(xmlDocument);
            // A receipt response returns here without touching the segment counter or reaching the
            // commit check.
            if (phase.HasValue && phase.Value == TransactionPhaseType.Receipt)
            {
                Logger.LogInfo("AppendData is skipped. Phase {0}", phase);
                return;
            }

            // Once any segment has been counted, every later data response must carry
            // SegmentNumber. With CurrentSegment at 1, an incoming 3 throws because 2 is expected.
            if (CurrentSegment != 0 || xmlDocument.DocumentElement["header"]["mutable"]["SegmentNumber"] != null)
            {
                int number = int.Parse(xmlDocument.DocumentElement["header"]["mutable"]["SegmentNumber"].InnerText);

                if (number != (this.CurrentSegment + 1))
                {
                    throw new Exception(String.Format("Unexpected segment number. SegmentNumber {0}, expected {1}", number, this.CurrentSegment + 1));
                }

                CurrentSegment++;
            }

            if (xmlDocument.DocumentElement["header"]["static"]["NumSegments"] != null)
            {
                // The last NumSegments seen is kept; until one arrives, SegmentCount stays 0.
                SegmentCount = int.Parse(xmlDocument.DocumentElement["header"]["static"]["NumSegments"].InnerText);
            }

            XmlElement transferData = xmlDocument.DocumentElement["body"]["DataTransfer"];

            if (transferData != null)
            {
                XmlElement encInfo = transferData["DataEncryptionInfo"];
                if (encInfo != null)
                {
                    XmlElement encryptionPubKeyDigest = encInfo["EncryptionPubKeyDigest"];
                    string algorithm = encryptionPubKeyDigest.GetAttribute("Algorithm");
                    SecurityVersion version = Helper.GetEnumFromName<SecurityVersion>(encryptionPubKeyDigest.GetAttribute("Version"));

                    // The user's own encryption key, built with the version named in the response,
                    // must match both the algorithm and the digest; otherwise the method throws
                    // before any data is appended.
                    EbicsPubKey key = new EbicsPubKey(_settings.EncryptionKey, version);
                    if (key.GetAlgorithm() != algorithm)
                        throw new Exception("Wrong encryption algorithm");
                    if (!key.CheckDigest(encryptionPubKeyDigest.InnerText, _settings))
                    {
                        Logger.LogInfo("Wrong encryption digest. EncryptionPubKeyDigest not equls to user encryption key digest");
                        throw new Exception("Wrong encryption digest. EncryptionPubKeyDigest not equls to user encryption key digest");
                    }

                    if (encInfo["TransactionKey"] != null)
                    {
                        // The transaction key needed by Commit is decrypted with the user's
                        // encryption key from the settings.
                        _transactionKey = EbicsEncryptionManager.Decrypt(_settings.EncryptionKey, Convert.FromBase64String(encInfo["TransactionKey"].InnerText));
                    }
                }

                if (transferData["OrderData"] != null)
                {
                    Logger.LogInfo("AppendData of segment {0}", CurrentSegment);
                    if (_responseData == null)
                    {
                        _responseData = new EbicsData();
                    }
                    // Bytes are appended in arrival order, and because numbering is enforced this
                    // is segment order.
                    _responseData.AddBytes(Convert.FromBase64String(transferData["OrderData"].InnerText));
                }
                else
                {
                    Logger.LogInfo("Segment {0} has no data", CurrentSegment);

                }
            }

            // With NumSegments 3, the commit happens after segment 3. A response with neither
            // SegmentNumber nor NumSegments leaves both counters at 0 and commits at once, and the
            // Commited check prevents a second decryption.
            if (!Commited && CurrentSegment == this.SegmentCount)
            {
                Commit();
            }
        }
    }
}
