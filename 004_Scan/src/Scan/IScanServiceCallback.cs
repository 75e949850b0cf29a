using System.ServiceModel;

namespace BelviTor
{
    public interface IScanServiceCallback
    {
        /// <summary>
        /// Sends an event on scanning a file 
        /// </summary>
        /// <param name="filePath">Path of the file that was scanned (if available)</param>
        /// <param name="invoiceData">Invoice information extracted (if available), as JSON string</param>
        /// <param name="invoiceType">Type of the event:
        /// none, open, progress, failed, error, finished</param>
        /// <param name="logMessage">Debug information from the server</param>
        [OperationContract]
        void OnScan(string filePath, string invoiceData, string invoiceType, string logMessage);

        /// <summary>
        /// Requests to copy a file
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        [OperationContract]
        bool OnFileCopyRequest(string filePath, string copyPath);

        /// <summary>
        /// Scan files (all or selected)
        /// </summary>
        [OperationContract]
        void OnScanFiles();
    }
}
