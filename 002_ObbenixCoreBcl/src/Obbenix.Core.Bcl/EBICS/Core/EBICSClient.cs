using System;
using System.IO;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using LanviRa.BCLogger;

namespace LanviRa.EBICS
{
    /// <summary>
    /// EBICS-Client eines Teilnehmers: führt einen Auftrag als Folge von Transaktionsschritten aus
    /// (Initialisierung, Segmente, Quittung) und sammelt die Antworten in einer EbicsResponse
    /// </summary>
    public class EBICSClient
    {
        private readonly IEbicsTransactionSender _sender;

        public EBICSClient(EBICSBankSettings settings)
            : this(settings, new EbicsHttpTransactionSender(settings?.Url))
        {
        }

        public EBICSClient(EBICSBankSettings settings, IEbicsTransactionSender sender)
        {
            ServerSettings = settings ?? throw new ArgumentNullException(nameof(settings));
            _sender = sender;
        }

        public EBICSBankSettings ServerSettings { get; private set; }

        /// <summary>
        /// Führt den Auftrag aus. throwOnError: ein fachlicher Rückgabecode (body) mit Fehlerklasse
        /// löst eine Ausnahme mit Code und Text aus
        /// </summary>
        public async Task<EbicsResponse> SendOrderAsync(EbicsOrder order, bool throwOnError)
        {
            Logger.LogInfo("Send order {0} ({1}), upload={2}", order.OrderTypeString, order.OrderAttributeString, order.IsUpload);
            var response = new EbicsResponse(ServerSettings);

            if (!order.HasTransactionPhase)
            {
                // Schlüsselverwaltung (INI, HIA, HPB): eine Anfrage, eine Antwort
                await SendAsync(new EbicsTransaction(order, TransactionPhaseType.Initialisation, null, 0, 1, null), response);
                if (CheckResponse(response, throwOnError) && response.Commited)
                    order.ParseResponseData(response.ResponseData);
                return response;
            }

            if (order.IsUpload)
                await UploadAsync(order, response, throwOnError);
            else
                await DownloadAsync(order, response, throwOnError);

            return response;
        }

        private async Task UploadAsync(EbicsOrder order, EbicsResponse response, bool throwOnError)
        {
            byte[] data = order.GetPreparedOrderData(order.TransactionKey).Data;
            int segmentCount = order.SegmentsCount;

            await SendAsync(new EbicsTransaction(order, TransactionPhaseType.Initialisation, null, 0, segmentCount, null), response);
            if (!CheckResponse(response, throwOnError))
                return;

            string transactionID = response.TransactionID;
            for (int segment = 1; segment <= segmentCount; segment++)
            {
                int offset = (segment - 1) * order.MaximumSegmentsSize;
                int length = Math.Min(order.MaximumSegmentsSize, data.Length - offset);
                byte[] segmentData = new byte[length];
                Buffer.BlockCopy(data, offset, segmentData, 0, length);

                await SendAsync(new EbicsTransaction(order, TransactionPhaseType.Transfer, transactionID, segment, segmentCount, segmentData), response);
                if (!CheckResponse(response, throwOnError))
                    return;
            }
            Logger.LogInfo("Upload {0} done in {1} segment(s), transaction {2}", order.OrderTypeString, segmentCount, transactionID);
        }

        private async Task DownloadAsync(EbicsOrder order, EbicsResponse response, bool throwOnError)
        {
            await SendAsync(new EbicsTransaction(order, TransactionPhaseType.Initialisation, null, 0, 0, null), response);
            if (!CheckResponse(response, throwOnError) || response.TransactionID == null)
                return;

            string transactionID = response.TransactionID;
            while (response.CurrentSegment < response.SegmentCount)
            {
                await SendAsync(new EbicsTransaction(order, TransactionPhaseType.Transfer, transactionID, response.CurrentSegment + 1, response.SegmentCount, null), response);
                if (!CheckResponse(response, throwOnError))
                    return;
            }

            if (response.Commited)
                order.ParseResponseData(response.ResponseData);

            if (order.HasReceipt)
            {
                var receipt = new EbicsTransaction(order, TransactionPhaseType.Receipt, transactionID, 0, 0, null);
                receipt.ReceiptCode = response.Commited ? 0 : 1;
                await SendAsync(receipt, response);
                CheckResponse(response, throwOnError);
            }
        }

        private async Task SendAsync(EbicsTransaction transaction, EbicsResponse response)
        {
            var request = new TransactionRequest(transaction);
            TransactionResponse answer = await _sender.SendAsync(request);
            response.Append(answer.XML);
        }

        private static bool CheckResponse(EbicsResponse response, bool throwOnError)
        {
            if (!response.ReturnCode.OK)
            {
                Logger.LogInfo("EBICS return code {0}", response.ReturnCode);
                return false;
            }

            if (!response.TechnicalReturnCode.OK)
            {
                Logger.LogInfo("EBICS order return code {0}", response.TechnicalReturnCode);
                if (throwOnError)
                    throw new Exception(string.Format("EBICS Error\n{0}\n{1}", response.TechnicalReturnCode.Code, response.TechnicalReturnCode.Text));
                return false;
            }
            return true;
        }

        /// <summary>
        /// HEV: fragt die von der Bank unterstützten EBICS-Versionen ab
        /// </summary>
        public async Task<ebicsHEVResponse> SendHEVAsync()
        {
            var doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));
            XmlElement root = doc.CreateElement("ebicsHEVRequest", ebicsHEVResponse.EbicsHEVNamespace);
            XmlElement hostID = doc.CreateElement("HostID", ebicsHEVResponse.EbicsHEVNamespace);
            hostID.InnerText = ServerSettings.HostID;
            root.AppendChild(hostID);
            doc.AppendChild(root);

            TransactionResponse answer = await _sender.SendAsync(new TransactionRequest(doc.OuterXml));
            var serializer = new XmlSerializer(typeof(ebicsHEVResponse));
            using (var reader = new StringReader(answer.XML))
                return (ebicsHEVResponse)serializer.Deserialize(reader);
        }
    }
}
