using System.ServiceModel;

namespace BelviTor
{
    [ServiceContract(CallbackContract = typeof(IScanServiceCallback))]
    public interface IScanServiceContract
    {
        /// <summary>
        /// Scans files
        /// </summary>
        /// <param name="filePaths">File paths to scan</param>
        [OperationContract]
        void ScanFiles(string[] filePaths);

        /// <summary>
        /// Cancels the scan operation
        /// </summary>
        /// <param name="fileName">File name</param>
        [OperationContract]
        void Cancel(string fileName);
    }
}
