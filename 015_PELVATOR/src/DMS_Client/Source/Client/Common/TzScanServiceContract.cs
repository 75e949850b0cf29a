namespace PelvaTor
{
    /// <summary>
    /// OCR Result
    /// </summary>
    public delegate void OCRHandler(OCREventArg args);
}

namespace PelvaTor.ScanServiceReference
{
    using System.CodeDom.Compiler;
    using System.ServiceModel;

    [ServiceContract(ConfigurationName = "ScanServiceReference.IScanServiceContract", CallbackContract = typeof(IScanServiceContractCallback))]
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public interface IScanServiceContract
    {
        [OperationContract(Action = "http://tempuri.org/IScanServiceContract/Init", ReplyAction = "http://tempuri.org/IScanServiceContract/InitResponse")]
        void Init();

        [OperationContract(Action = "http://tempuri.org/IScanServiceContract/Init", ReplyAction = "http://tempuri.org/IScanServiceContract/InitResponse")]
        System.Threading.Tasks.Task InitAsync();

        [OperationContract(Action = "http://tempuri.org/IScanServiceContract/Done", ReplyAction = "http://tempuri.org/IScanServiceContract/DoneResponse")]
        void Done();

        [OperationContract(Action = "http://tempuri.org/IScanServiceContract/Done", ReplyAction = "http://tempuri.org/IScanServiceContract/DoneResponse")]
        System.Threading.Tasks.Task DoneAsync();

        [OperationContract(Action = "http://tempuri.org/IScanServiceContract/Scan", ReplyAction = "http://tempuri.org/IScanServiceContract/ScanResponse")]
        ScanResponse Scan(ScanRequest request);

        [OperationContract(Action = "http://tempuri.org/IScanServiceContract/Scan", ReplyAction = "http://tempuri.org/IScanServiceContract/ScanResponse")]
        System.Threading.Tasks.Task<ScanResponse> ScanAsync(ScanRequest request);
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    public interface IScanServiceContractCallback
    {
        [OperationContract(Action = "http://tempuri.org/IScanServiceContract/OnScan", ReplyAction = "http://tempuri.org/IScanServiceContract/OnScanResponse")]
        void OnScan(int workID, string msg, System.Exception ex);
    }
}
