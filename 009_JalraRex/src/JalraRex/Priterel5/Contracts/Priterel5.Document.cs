namespace JalraRex.Priterel5
{
    using System.ServiceModel;
    
    
    /// <summary>
    /// Represents the entry point to the public <see cref="Document">Document</see> Web Service.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.priterel.com/InfoShare", ConfigurationName="Priterel5.Document")]
    public interface Document
    {
        
        /// <summary>
        /// GetDocument
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <returns>
        /// Document
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetDocument", ReplyAction="http://www.priterel.com/InfoShare/Document/GetDocumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/GetDocumentServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        DocumentContract GetDocument(string connectionId, string documentId);
        
        /// <summary>
        /// GetDocument
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <returns>
        /// Document
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetDocument", ReplyAction="http://www.priterel.com/InfoShare/Document/GetDocumentResponse")]
        System.Threading.Tasks.Task<DocumentContract> GetDocumentAsync(string connectionId, string documentId);
        
        /// <summary>
        /// DeleteDocument
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="ignoreRecycleBin">specifies whether to ignore the recycle bin (true|false)</param>
        /// <param name="doNotDeletePhysicalFiles">specifies whether to delete the physical document files (true|false)</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/DeleteDocument", ReplyAction="http://www.priterel.com/InfoShare/Document/DeleteDocumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/DeleteDocumentServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void DeleteDocument(string connectionId, string documentId, bool ignoreRecycleBin, bool doNotDeletePhysicalFiles);
        
        /// <summary>
        /// DeleteDocument
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="ignoreRecycleBin">specifies whether to ignore the recycle bin (true|false)</param>
        /// <param name="doNotDeletePhysicalFiles">specifies whether to delete the physical document files (true|false)</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/DeleteDocument", ReplyAction="http://www.priterel.com/InfoShare/Document/DeleteDocumentResponse")]
        System.Threading.Tasks.Task DeleteDocumentAsync(string connectionId, string documentId, bool ignoreRecycleBin, bool doNotDeletePhysicalFiles);
        
        /// <summary>
        /// DeleteDocuments
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentIds">CPP-IS document Id</param>
        /// <param name="ignoreRecycleBin">specifies whether to ignore the recycle bin (true|false)</param>
        /// <param name="doNotDeletePhysicalFiles">specifies whether to delete the physical document files (true|false)</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/DeleteDocuments", ReplyAction="http://www.priterel.com/InfoShare/Document/DeleteDocumentsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/DeleteDocumentsServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        string[] DeleteDocuments(string connectionId, string[] documentIds, bool ignoreRecycleBin, bool doNotDeletePhysicalFiles);
        
        /// <summary>
        /// DeleteDocuments
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentIds">CPP-IS document Id</param>
        /// <param name="ignoreRecycleBin">specifies whether to ignore the recycle bin (true|false)</param>
        /// <param name="doNotDeletePhysicalFiles">specifies whether to delete the physical document files (true|false)</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/DeleteDocuments", ReplyAction="http://www.priterel.com/InfoShare/Document/DeleteDocumentsResponse")]
        System.Threading.Tasks.Task<string[]> DeleteDocumentsAsync(string connectionId, string[] documentIds, bool ignoreRecycleBin, bool doNotDeletePhysicalFiles);
        
        /// <summary>
        /// MoveDocument
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="newInfoStoreId">CPP-IS InfoStore Id (format: ([A-Z]|\d){8}-([A-Z]|\d){4}-([A-Z]|\d){4}-([A-Z]|\d){4}-([A-Z]|\d){12})</param>
        /// <param name="doNotDeleteFiles">Specifies if files should be deleted or not (default: false)</param>
        /// <param name="doNotMoveFilesPhysically">Specifies whether to move the physical representation of all files in the document to the new InfoStore or update the DMS entries only (true/false)</param>
        /// <returns>
        /// Document
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/MoveDocument", ReplyAction="http://www.priterel.com/InfoShare/Document/MoveDocumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/MoveDocumentServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        DocumentContract MoveDocument(string connectionId, string documentId, string newInfoStoreId, bool doNotDeleteFiles, bool doNotMoveFilesPhysically);
        
        /// <summary>
        /// MoveDocument
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="newInfoStoreId">CPP-IS InfoStore Id (format: ([A-Z]|\d){8}-([A-Z]|\d){4}-([A-Z]|\d){4}-([A-Z]|\d){4}-([A-Z]|\d){12})</param>
        /// <param name="doNotDeleteFiles">Specifies if files should be deleted or not (default: false)</param>
        /// <param name="doNotMoveFilesPhysically">Specifies whether to move the physical representation of all files in the document to the new InfoStore or update the DMS entries only (true/false)</param>
        /// <returns>
        /// Document
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/MoveDocument", ReplyAction="http://www.priterel.com/InfoShare/Document/MoveDocumentResponse")]
        System.Threading.Tasks.Task<DocumentContract> MoveDocumentAsync(string connectionId, string documentId, string newInfoStoreId, bool doNotDeleteFiles, bool doNotMoveFilesPhysically);
        
        /// <summary>
        /// CreateDocumentComplex
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="document">CPP-IS Document</param>
        /// <param name="documentFileParameter">CPP-IS Document FileParameter</param>
        /// <param name="options">CPP-IS Create Options</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/CreateDocumentComplex", ReplyAction="http://www.priterel.com/InfoShare/Document/CreateDocumentComplexResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/CreateDocumentComplexServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        DocumentContract CreateDocumentComplex(string connectionId, DocumentContract document, DocumentFileParameterContract documentFileParameter, CreateDocumentOptionsContract options);
        
        /// <summary>
        /// CreateDocumentComplex
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="document">CPP-IS Document</param>
        /// <param name="documentFileParameter">CPP-IS Document FileParameter</param>
        /// <param name="options">CPP-IS Create Options</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/CreateDocumentComplex", ReplyAction="http://www.priterel.com/InfoShare/Document/CreateDocumentComplexResponse")]
        System.Threading.Tasks.Task<DocumentContract> CreateDocumentComplexAsync(string connectionId, DocumentContract document, DocumentFileParameterContract documentFileParameter, CreateDocumentOptionsContract options);
        
        /// <summary>
        /// GetAccessLogItemsCount
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <returns>
        /// Number of Access Log Entries
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetAccessLogItemsCount", ReplyAction="http://www.priterel.com/InfoShare/Document/GetAccessLogItemsCountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/GetAccessLogItemsCountServiceExceptionF" +
            "ault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        int GetAccessLogItemsCount(string connectionId, string documentId);
        
        /// <summary>
        /// GetAccessLogItemsCount
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <returns>
        /// Number of Access Log Entries
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetAccessLogItemsCount", ReplyAction="http://www.priterel.com/InfoShare/Document/GetAccessLogItemsCountResponse")]
        System.Threading.Tasks.Task<int> GetAccessLogItemsCountAsync(string connectionId, string documentId);
        
        /// <summary>
        /// GetAccessLogItems
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="startIndex">Start index of AccessLogItems</param>
        /// <param name="endIndex">End index of AccessLogItems</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetAccessLogItems", ReplyAction="http://www.priterel.com/InfoShare/Document/GetAccessLogItemsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/GetAccessLogItemsServiceExceptionFault" +
            "", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        AccessLogItemContract[] GetAccessLogItems(string connectionId, string documentId, int startIndex, int endIndex);
        
        /// <summary>
        /// GetAccessLogItems
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="startIndex">Start index of AccessLogItems</param>
        /// <param name="endIndex">End index of AccessLogItems</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetAccessLogItems", ReplyAction="http://www.priterel.com/InfoShare/Document/GetAccessLogItemsResponse")]
        System.Threading.Tasks.Task<AccessLogItemContract[]> GetAccessLogItemsAsync(string connectionId, string documentId, int startIndex, int endIndex);
        
        /// <summary>
        /// AddAccessLogEntry
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="accessTypeEnum">CPP-IS AccessTypeEnum</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/AddAccessLogEntry", ReplyAction="http://www.priterel.com/InfoShare/Document/AddAccessLogEntryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/AddAccessLogEntryServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void AddAccessLogEntry(string connectionId, string documentId, string accessTypeEnum);
        
        /// <summary>
        /// AddAccessLogEntry
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="accessTypeEnum">CPP-IS AccessTypeEnum</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/AddAccessLogEntry", ReplyAction="http://www.priterel.com/InfoShare/Document/AddAccessLogEntryResponse")]
        System.Threading.Tasks.Task AddAccessLogEntryAsync(string connectionId, string documentId, string accessTypeEnum);
        
        /// <summary>
        /// GetChangeLogItemsCount
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <returns>
        /// Number of ChangeLogItems
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetChangeLogItemsCount", ReplyAction="http://www.priterel.com/InfoShare/Document/GetChangeLogItemsCountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/GetChangeLogItemsCountServiceExceptionFau" +
            "lt", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        int GetChangeLogItemsCount(string connectionId, string documentId);
        
        /// <summary>
        /// GetChangeLogItemsCount
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <returns>
        /// Number of ChangeLogItems
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetChangeLogItemsCount", ReplyAction="http://www.priterel.com/InfoShare/Document/GetChangeLogItemsCountResponse")]
        System.Threading.Tasks.Task<int> GetChangeLogItemsCountAsync(string connectionId, string documentId);
        
        /// <summary>
        /// GetChangeLogItems
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="startIndex">Start index of ChangeLogItems</param>
        /// <param name="endIndex">End index of ChangeLogItems</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetChangeLogItems", ReplyAction="http://www.priterel.com/InfoShare/Document/GetChangeLogItemsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/GetChangeLogItemsServiceExceptionFa" +
            "ult", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        ChangeLogItemContract[] GetChangeLogItems(string connectionId, string documentId, int startIndex, int endIndex);
        
        /// <summary>
        /// GetChangeLogItems
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="startIndex">Start index of ChangeLogItems</param>
        /// <param name="endIndex">End index of ChangeLogItems</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetChangeLogItems", ReplyAction="http://www.priterel.com/InfoShare/Document/GetChangeLogItemsResponse")]
        System.Threading.Tasks.Task<ChangeLogItemContract[]> GetChangeLogItemsAsync(string connectionId, string documentId, int startIndex, int endIndex);
        
        /// <summary>
        /// GetVersionListItemsCount
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetVersionListItemsCount", ReplyAction="http://www.priterel.com/InfoShare/Document/GetVersionListItemsCountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/GetVersionListItemsCountServiceExcepti" +
            "onFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        int GetVersionListItemsCount(string connectionId, string documentId);
        
        /// <summary>
        /// GetVersionListItemsCount
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetVersionListItemsCount", ReplyAction="http://www.priterel.com/InfoShare/Document/GetVersionListItemsCountResponse")]
        System.Threading.Tasks.Task<int> GetVersionListItemsCountAsync(string connectionId, string documentId);
        
        /// <summary>
        /// GetVersionListItems
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="startIndex">Start index of ChangeLogItems</param>
        /// <param name="endIndex">End index of ChangeLogItems</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetVersionListItems", ReplyAction="http://www.priterel.com/InfoShare/Document/GetVersionListItemsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/GetVersionListItemsServiceExceptio" +
            "nFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        VersionItemContract[] GetVersionListItems(string connectionId, string documentId, int startIndex, int endIndex);
        
        /// <summary>
        /// GetVersionListItems
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="startIndex">Start index of ChangeLogItems</param>
        /// <param name="endIndex">End index of ChangeLogItems</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetVersionListItems", ReplyAction="http://www.priterel.com/InfoShare/Document/GetVersionListItemsResponse")]
        System.Threading.Tasks.Task<VersionItemContract[]> GetVersionListItemsAsync(string connectionId, string documentId, int startIndex, int endIndex);
        
        /// <summary>
        /// GetDocumentVersion
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="versionId">CPP-IS documentVersionId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetDocumentVersion", ReplyAction="http://www.priterel.com/InfoShare/Document/GetDocumentVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/GetDocumentVersionServiceExceptio" +
            "nFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        DocumentContract GetDocumentVersion(string connectionId, string documentId, string versionId);
        
        /// <summary>
        /// GetDocumentVersion
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="versionId">CPP-IS documentVersionId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetDocumentVersion", ReplyAction="http://www.priterel.com/InfoShare/Document/GetDocumentVersionResponse")]
        System.Threading.Tasks.Task<DocumentContract> GetDocumentVersionAsync(string connectionId, string documentId, string versionId);
        
        /// <summary>
        /// RemoveDocumentVersion
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="versionId">CPP-IS documentVersionId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/RemoveDocumentVersion", ReplyAction="http://www.priterel.com/InfoShare/Document/RemoveDocumentVersionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/RemoveDocumentVersionServiceExcep" +
            "tionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void RemoveDocumentVersion(string connectionId, string documentId, string versionId);
        
        /// <summary>
        /// RemoveDocumentVersion
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="versionId">CPP-IS documentVersionId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/RemoveDocumentVersion", ReplyAction="http://www.priterel.com/InfoShare/Document/RemoveDocumentVersionResponse")]
        System.Threading.Tasks.Task RemoveDocumentVersionAsync(string connectionId, string documentId, string versionId);
        
        /// <summary>
        /// GetDocumentFulltext
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="versionId">CPP-IS documentVersionId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetDocumentFulltext", ReplyAction="http://www.priterel.com/InfoShare/Document/GetDocumentFulltextResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/GetDocumentFulltextServiceExceptio" +
            "nFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        string GetDocumentFulltext(string connectionId, string documentId, string versionId);
        
        /// <summary>
        /// GetDocumentFulltext
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="versionId">CPP-IS documentVersionId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetDocumentFulltext", ReplyAction="http://www.priterel.com/InfoShare/Document/GetDocumentFulltextResponse")]
        System.Threading.Tasks.Task<string> GetDocumentFulltextAsync(string connectionId, string documentId, string versionId);
        
        /// <summary>
        /// UpdateDocumentComplex
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="document">CPP-IS Document</param>
        /// <param name="documentFileParameter">CPP-IS Document FileParameter</param>
        /// <param name="checkInParameter">CPP-IS Create Options</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/UpdateDocumentComplex", ReplyAction="http://www.priterel.com/InfoShare/Document/UpdateDocumentComplexResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/UpdateDocumentComplexServiceExceptio" +
            "nFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        DocumentContract UpdateDocumentComplex(string connectionId, DocumentContract document, DocumentFileParameterContract documentFileParameter, CheckInParameterContract checkInParameter);
        
        /// <summary>
        /// UpdateDocumentComplex
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="document">CPP-IS Document</param>
        /// <param name="documentFileParameter">CPP-IS Document FileParameter</param>
        /// <param name="checkInParameter">CPP-IS Create Options</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/UpdateDocumentComplex", ReplyAction="http://www.priterel.com/InfoShare/Document/UpdateDocumentComplexResponse")]
        System.Threading.Tasks.Task<DocumentContract> UpdateDocumentComplexAsync(string connectionId, DocumentContract document, DocumentFileParameterContract documentFileParameter, CheckInParameterContract checkInParameter);
        
        /// <summary>
        /// UndoCheckOutDocument
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/UndoCheckOutDocument", ReplyAction="http://www.priterel.com/InfoShare/Document/UndoCheckOutDocumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/UndoCheckOutDocumentServiceExcepti" +
            "onFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void UndoCheckOutDocument(string connectionId, string documentId);
        
        /// <summary>
        /// UndoCheckOutDocument
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/UndoCheckOutDocument", ReplyAction="http://www.priterel.com/InfoShare/Document/UndoCheckOutDocumentResponse")]
        System.Threading.Tasks.Task UndoCheckOutDocumentAsync(string connectionId, string documentId);
        
        /// <summary>
        /// CheckOutDocument
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/CheckOutDocument", ReplyAction="http://www.priterel.com/InfoShare/Document/CheckOutDocumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/CheckOutDocumentServiceExceptionF" +
            "ault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void CheckOutDocument(string connectionId, string documentId);
        
        /// <summary>
        /// CheckOutDocument
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/CheckOutDocument", ReplyAction="http://www.priterel.com/InfoShare/Document/CheckOutDocumentResponse")]
        System.Threading.Tasks.Task CheckOutDocumentAsync(string connectionId, string documentId);
        
        /// <summary>
        /// GetDocumentLinks
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetDocumentLinks", ReplyAction="http://www.priterel.com/InfoShare/Document/GetDocumentLinksResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/GetDocumentLinksServiceExceptionF" +
            "ault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        LinkInfoContract[] GetDocumentLinks(string connectionId, string documentId);
        
        /// <summary>
        /// GetDocumentLinks
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetDocumentLinks", ReplyAction="http://www.priterel.com/InfoShare/Document/GetDocumentLinksResponse")]
        System.Threading.Tasks.Task<LinkInfoContract[]> GetDocumentLinksAsync(string connectionId, string documentId);
        
        /// <summary>
        /// AddLinkToDocument
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="targetId">Target CPP-IS DocumentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/AddLinkToDocument", ReplyAction="http://www.priterel.com/InfoShare/Document/AddLinkToDocumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/AddLinkToDocumentServiceExceptio" +
            "nFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void AddLinkToDocument(string connectionId, string documentId, string targetId);
        
        /// <summary>
        /// AddLinkToDocument
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="targetId">Target CPP-IS DocumentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/AddLinkToDocument", ReplyAction="http://www.priterel.com/InfoShare/Document/AddLinkToDocumentResponse")]
        System.Threading.Tasks.Task AddLinkToDocumentAsync(string connectionId, string documentId, string targetId);
        
        /// <summary>
        /// DeleteLinkFromDocument
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="targetId">Target CPP-IS DocumentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/DeleteLinkFromDocument", ReplyAction="http://www.priterel.com/InfoShare/Document/DeleteLinkFromDocumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/DeleteLinkFromDocumentServiceExce" +
            "ptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void DeleteLinkFromDocument(string connectionId, string documentId, string targetId);
        
        /// <summary>
        /// DeleteLinkFromDocument
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="targetId">Target CPP-IS DocumentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/DeleteLinkFromDocument", ReplyAction="http://www.priterel.com/InfoShare/Document/DeleteLinkFromDocumentResponse")]
        System.Threading.Tasks.Task DeleteLinkFromDocumentAsync(string connectionId, string documentId, string targetId);
        
        /// <summary>
        /// CreateDocument
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="document">CPP-IS Document to create</param>
        /// <param name="fileId">CPP-IS File Id</param>
        /// <param name="options">CPP-IS Create Options</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/CreateDocument", ReplyAction="http://www.priterel.com/InfoShare/Document/CreateDocumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/CreateDocumentServiceExceptionFau" +
            "lt", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        DocumentContract CreateDocument(string connectionId, DocumentContract document, string fileId, CreateDocumentOptionsContract options);
        
        /// <summary>
        /// CreateDocument
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="document">CPP-IS Document to create</param>
        /// <param name="fileId">CPP-IS File Id</param>
        /// <param name="options">CPP-IS Create Options</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/CreateDocument", ReplyAction="http://www.priterel.com/InfoShare/Document/CreateDocumentResponse")]
        System.Threading.Tasks.Task<DocumentContract> CreateDocumentAsync(string connectionId, DocumentContract document, string fileId, CreateDocumentOptionsContract options);
        
        /// <summary>
        /// UpdateDocument
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="document">CPP-IS Document to update</param>
        /// <param name="fileId">CPP-IS File Id</param>
        /// <param name="checkInParameter">CPP-IS CheckIn Parameters</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/UpdateDocument", ReplyAction="http://www.priterel.com/InfoShare/Document/UpdateDocumentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/UpdateDocumentServiceExceptionF" +
            "ault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        DocumentContract UpdateDocument(string connectionId, DocumentContract document, string fileId, CheckInParameterContract checkInParameter);
        
        /// <summary>
        /// UpdateDocument
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="document">CPP-IS Document to update</param>
        /// <param name="fileId">CPP-IS File Id</param>
        /// <param name="checkInParameter">CPP-IS CheckIn Parameters</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/UpdateDocument", ReplyAction="http://www.priterel.com/InfoShare/Document/UpdateDocumentResponse")]
        System.Threading.Tasks.Task<DocumentContract> UpdateDocumentAsync(string connectionId, DocumentContract document, string fileId, CheckInParameterContract checkInParameter);
        
        /// <summary>
        /// get all documents with the given ids
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentIds">ids of the documents</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetDocuments", ReplyAction="http://www.priterel.com/InfoShare/Document/GetDocumentsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/GetDocumentsServiceExceptionFau" +
            "lt", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        DocumentContract[] GetDocuments(string connectionId, string[] documentIds);
        
        /// <summary>
        /// get all documents with the given ids
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentIds">ids of the documents</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetDocuments", ReplyAction="http://www.priterel.com/InfoShare/Document/GetDocumentsResponse")]
        System.Threading.Tasks.Task<DocumentContract[]> GetDocumentsAsync(string connectionId, string[] documentIds);
        
        /// <summary>
        /// UpdateDocumentFulltext
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="fulltext">new document Fulltext</param>
        /// <param name="autoSuggestWords">auto suggest words</param>
        /// <param name="fulltextPropertyWords">fulltext property words</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/UpdateDocumentFulltext", ReplyAction="http://www.priterel.com/InfoShare/Document/UpdateDocumentFulltextResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/UpdateDocumentFulltextServiceEx" +
            "ceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void UpdateDocumentFulltext(string connectionId, string documentId, string fulltext, string[] autoSuggestWords, string[] fulltextPropertyWords);
        
        /// <summary>
        /// UpdateDocumentFulltext
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="fulltext">new document Fulltext</param>
        /// <param name="autoSuggestWords">auto suggest words</param>
        /// <param name="fulltextPropertyWords">fulltext property words</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/UpdateDocumentFulltext", ReplyAction="http://www.priterel.com/InfoShare/Document/UpdateDocumentFulltextResponse")]
        System.Threading.Tasks.Task UpdateDocumentFulltextAsync(string connectionId, string documentId, string fulltext, string[] autoSuggestWords, string[] fulltextPropertyWords);
        
        /// <summary>
        /// RemoveDocumentAnalyzerStatus
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/RemoveDocumentAnalyzerStatus", ReplyAction="http://www.priterel.com/InfoShare/Document/RemoveDocumentAnalyzerStatusResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/RemoveDocumentAnalyzerStatusServi" +
            "ceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void RemoveDocumentAnalyzerStatus(string connectionId, string documentId);
        
        /// <summary>
        /// RemoveDocumentAnalyzerStatus
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/RemoveDocumentAnalyzerStatus", ReplyAction="http://www.priterel.com/InfoShare/Document/RemoveDocumentAnalyzerStatusResponse")]
        System.Threading.Tasks.Task RemoveDocumentAnalyzerStatusAsync(string connectionId, string documentId);
        
        /// <summary>
        /// SetDocumentAnalyzerStatus
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="status">new document analyzer status</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/SetDocumentAnalyzerStatus", ReplyAction="http://www.priterel.com/InfoShare/Document/SetDocumentAnalyzerStatusResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/SetDocumentAnalyzerStatusService" +
            "ExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void SetDocumentAnalyzerStatus(string connectionId, string documentId, int status);
        
        /// <summary>
        /// SetDocumentAnalyzerStatus
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="status">new document analyzer status</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/SetDocumentAnalyzerStatus", ReplyAction="http://www.priterel.com/InfoShare/Document/SetDocumentAnalyzerStatusResponse")]
        System.Threading.Tasks.Task SetDocumentAnalyzerStatusAsync(string connectionId, string documentId, int status);
        
        /// <summary>
        /// SetDocumentPageCount
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="renditionId">CPP-IS RenditionId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="pageCount">specifies the new page count</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/SetDocumentPageCount", ReplyAction="http://www.priterel.com/InfoShare/Document/SetDocumentPageCountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/SetDocumentPageCountServiceExcep" +
            "tionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void SetDocumentPageCount(string connectionId, string documentId, string renditionId, int pageCount);
        
        /// <summary>
        /// SetDocumentPageCount
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="renditionId">CPP-IS RenditionId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="pageCount">specifies the new page count</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/SetDocumentPageCount", ReplyAction="http://www.priterel.com/InfoShare/Document/SetDocumentPageCountResponse")]
        System.Threading.Tasks.Task SetDocumentPageCountAsync(string connectionId, string documentId, string renditionId, int pageCount);
        
        /// <summary>
        /// RemoveThumbnails
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/RemoveThumbnails", ReplyAction="http://www.priterel.com/InfoShare/Document/RemoveThumbnailsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/RemoveThumbnailsServiceExcepti" +
            "onFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void RemoveThumbnails(string connectionId, string documentId);
        
        /// <summary>
        /// RemoveThumbnails
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/RemoveThumbnails", ReplyAction="http://www.priterel.com/InfoShare/Document/RemoveThumbnailsResponse")]
        System.Threading.Tasks.Task RemoveThumbnailsAsync(string connectionId, string documentId);
        
        /// <summary>
        /// AddThumbnails
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="renditionId">CPP-IS RenditionId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="fileIds">CPP-IS pageThumbnail FileIds</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/AddThumbnails", ReplyAction="http://www.priterel.com/InfoShare/Document/AddThumbnailsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/AddThumbnailsServiceExceptionFa" +
            "ult", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void AddThumbnails(string connectionId, string documentId, string renditionId, string[] fileIds);
        
        /// <summary>
        /// AddThumbnails
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="renditionId">CPP-IS RenditionId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="fileIds">CPP-IS pageThumbnail FileIds</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/AddThumbnails", ReplyAction="http://www.priterel.com/InfoShare/Document/AddThumbnailsResponse")]
        System.Threading.Tasks.Task AddThumbnailsAsync(string connectionId, string documentId, string renditionId, string[] fileIds);
        
        /// <summary>
        /// VerifyDocumentIntegrity
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="versionId">CPP-IS documentVersionId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/VerifyDocumentIntegrity", ReplyAction="http://www.priterel.com/InfoShare/Document/VerifyDocumentIntegrityResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/VerifyDocumentIntegrityService" +
            "ExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void VerifyDocumentIntegrity(string connectionId, string documentId, string versionId);
        
        /// <summary>
        /// VerifyDocumentIntegrity
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="versionId">CPP-IS documentVersionId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/VerifyDocumentIntegrity", ReplyAction="http://www.priterel.com/InfoShare/Document/VerifyDocumentIntegrityResponse")]
        System.Threading.Tasks.Task VerifyDocumentIntegrityAsync(string connectionId, string documentId, string versionId);
        
        /// <summary>
        /// ValidateDocumentSignature
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="versionId">CPP-IS documentVersionId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentDataId">CPP-IS documentDataId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="renditionId">CPP-IS renditionId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/ValidateDocumentSignature", ReplyAction="http://www.priterel.com/InfoShare/Document/ValidateDocumentSignatureResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/ValidateDocumentSignatureServic" +
            "eExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        bool ValidateDocumentSignature(string connectionId, string documentId, string versionId, string documentDataId, string renditionId);
        
        /// <summary>
        /// ValidateDocumentSignature
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="versionId">CPP-IS documentVersionId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentDataId">CPP-IS documentDataId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="renditionId">CPP-IS renditionId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/ValidateDocumentSignature", ReplyAction="http://www.priterel.com/InfoShare/Document/ValidateDocumentSignatureResponse")]
        System.Threading.Tasks.Task<bool> ValidateDocumentSignatureAsync(string connectionId, string documentId, string versionId, string documentDataId, string renditionId);
        
        /// <summary>
        /// RemoveDocumentContent
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/RemoveDocumentContent", ReplyAction="http://www.priterel.com/InfoShare/Document/RemoveDocumentContentResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/RemoveDocumentContentServiceExc" +
            "eptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void RemoveDocumentContent(string connectionId, string documentId);
        
        /// <summary>
        /// RemoveDocumentContent
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/RemoveDocumentContent", ReplyAction="http://www.priterel.com/InfoShare/Document/RemoveDocumentContentResponse")]
        System.Threading.Tasks.Task RemoveDocumentContentAsync(string connectionId, string documentId);
        
        /// <summary>
        /// CreateDocumentShare
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentShare">new CPP-IS documentShare</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/CreateDocumentShare", ReplyAction="http://www.priterel.com/InfoShare/Document/CreateDocumentShareResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/CreateDocumentShareServiceExcep" +
            "tionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        DocumentShareContract CreateDocumentShare(string connectionId, DocumentShareContract documentShare);
        
        /// <summary>
        /// CreateDocumentShare
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentShare">new CPP-IS documentShare</param>
        /// <returns>
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/CreateDocumentShare", ReplyAction="http://www.priterel.com/InfoShare/Document/CreateDocumentShareResponse")]
        System.Threading.Tasks.Task<DocumentShareContract> CreateDocumentShareAsync(string connectionId, DocumentShareContract documentShare);
        
        /// <summary>
        /// GetDocumentShares
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="tempAccessDefinitionFilter">CPP-IS tempAccessDefinition filter</param>
        /// <returns>
        /// Temporary CPP-IS documentShares filtered by the given temporary CPP-IS access definition
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetDocumentShares", ReplyAction="http://www.priterel.com/InfoShare/Document/GetDocumentSharesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/GetDocumentSharesServiceExceptio" +
            "nFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        DocumentShareContract[] GetDocumentShares(string connectionId, string tempAccessDefinitionFilter);
        
        /// <summary>
        /// GetDocumentShares
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="tempAccessDefinitionFilter">CPP-IS tempAccessDefinition filter</param>
        /// <returns>
        /// Temporary CPP-IS documentShares filtered by the given temporary CPP-IS access definition
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetDocumentShares", ReplyAction="http://www.priterel.com/InfoShare/Document/GetDocumentSharesResponse")]
        System.Threading.Tasks.Task<DocumentShareContract[]> GetDocumentSharesAsync(string connectionId, string tempAccessDefinitionFilter);
        
        /// <summary>
        /// GetDocumentSharesForCurrentUser
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <returns>
        /// Temporary CPP-IS documentShares filtered by the current CPP-IS user
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetDocumentSharesForCurrentUser", ReplyAction="http://www.priterel.com/InfoShare/Document/GetDocumentSharesForCurrentUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/GetDocumentSharesForCurrentUserSer" +
            "viceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        DocumentShareContract[] GetDocumentSharesForCurrentUser(string connectionId);
        
        /// <summary>
        /// GetDocumentSharesForCurrentUser
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <returns>
        /// Temporary CPP-IS documentShares filtered by the current CPP-IS user
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetDocumentSharesForCurrentUser", ReplyAction="http://www.priterel.com/InfoShare/Document/GetDocumentSharesForCurrentUserResponse")]
        System.Threading.Tasks.Task<DocumentShareContract[]> GetDocumentSharesForCurrentUserAsync(string connectionId);
        
        /// <summary>
        /// DeleteDocumentShare
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentShareId">specifies if received the documentShare with the specified Id was deleted</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/DeleteDocumentShare", ReplyAction="http://www.priterel.com/InfoShare/Document/DeleteDocumentShareResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/DeleteDocumentShareServiceExcep" +
            "tionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void DeleteDocumentShare(string connectionId, string documentShareId);
        
        /// <summary>
        /// DeleteDocumentShare
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentShareId">specifies if received the documentShare with the specified Id was deleted</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/DeleteDocumentShare", ReplyAction="http://www.priterel.com/InfoShare/Document/DeleteDocumentShareResponse")]
        System.Threading.Tasks.Task DeleteDocumentShareAsync(string connectionId, string documentShareId);
        
        /// <summary>
        /// GetDocumentSharesCreatedByCurrentUser
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <returns>
        /// Temporary CPP-IS documentShares filtered by the current CPP-IS user
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetDocumentSharesCreatedByCurrentUser", ReplyAction="http://www.priterel.com/InfoShare/Document/GetDocumentSharesCreatedByCurrentUserR" +
            "esponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/GetDocumentSharesCreatedByCurrent" +
            "UserServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        DocumentShareContract[] GetDocumentSharesCreatedByCurrentUser(string connectionId);
        
        /// <summary>
        /// GetDocumentSharesCreatedByCurrentUser
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <returns>
        /// Temporary CPP-IS documentShares filtered by the current CPP-IS user
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/GetDocumentSharesCreatedByCurrentUser", ReplyAction="http://www.priterel.com/InfoShare/Document/GetDocumentSharesCreatedByCurrentUserR" +
            "esponse")]
        System.Threading.Tasks.Task<DocumentShareContract[]> GetDocumentSharesCreatedByCurrentUserAsync(string connectionId);
        
        /// <summary>
        /// UpdateDocumentShare
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentShare">The updated CPP-IS documentShare</param>
        /// <returns>
        /// Updated CPP-IS documentShare
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/UpdateDocumentShare", ReplyAction="http://www.priterel.com/InfoShare/Document/UpdateDocumentShareResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/UpdateDocumentShareServiceExcep" +
            "tionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        DocumentShareContract UpdateDocumentShare(string connectionId, DocumentShareContract documentShare);
        
        /// <summary>
        /// UpdateDocumentShare
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentShare">The updated CPP-IS documentShare</param>
        /// <returns>
        /// Updated CPP-IS documentShare
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/UpdateDocumentShare", ReplyAction="http://www.priterel.com/InfoShare/Document/UpdateDocumentShareResponse")]
        System.Threading.Tasks.Task<DocumentShareContract> UpdateDocumentShareAsync(string connectionId, DocumentShareContract documentShare);
        
        /// <summary>
        /// RebuildDocumentIndex
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/RebuildDocumentIndex", ReplyAction="http://www.priterel.com/InfoShare/Document/RebuildDocumentIndexResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/RebuildDocumentIndexServiceExcep" +
            "tionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void RebuildDocumentIndex(string connectionId, string documentId);
        
        /// <summary>
        /// RebuildDocumentIndex
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/RebuildDocumentIndex", ReplyAction="http://www.priterel.com/InfoShare/Document/RebuildDocumentIndexResponse")]
        System.Threading.Tasks.Task RebuildDocumentIndexAsync(string connectionId, string documentId);
        
        /// <summary>
        /// AddReadingList
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="userIds">current Users who have to read the document</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/AddReadingList", ReplyAction="http://www.priterel.com/InfoShare/Document/AddReadingListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/AddReadingListServiceException" +
            "Fault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void AddReadingList(string connectionId, string documentId, string[] userIds);
        
        /// <summary>
        /// AddReadingList
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="userIds">current Users who have to read the document</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/AddReadingList", ReplyAction="http://www.priterel.com/InfoShare/Document/AddReadingListResponse")]
        System.Threading.Tasks.Task AddReadingListAsync(string connectionId, string documentId, string[] userIds);
        
        /// <summary>
        /// RemoveReadingList
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="userIds">current Users who must not read the document anymore</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/RemoveReadingList", ReplyAction="http://www.priterel.com/InfoShare/Document/RemoveReadingListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/RemoveReadingListServiceExce" +
            "ptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void RemoveReadingList(string connectionId, string documentId, string[] userIds);
        
        /// <summary>
        /// RemoveReadingList
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="userIds">current Users who must not read the document anymore</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/RemoveReadingList", ReplyAction="http://www.priterel.com/InfoShare/Document/RemoveReadingListResponse")]
        System.Threading.Tasks.Task RemoveReadingListAsync(string connectionId, string documentId, string[] userIds);
        
        /// <summary>
        /// ResetReceiptList
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/ResetReceiptList", ReplyAction="http://www.priterel.com/InfoShare/Document/ResetReceiptListResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/ResetReceiptListServiceExcept" +
            "ionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void ResetReceiptList(string connectionId, string documentId);
        
        /// <summary>
        /// ResetReceiptList
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/ResetReceiptList", ReplyAction="http://www.priterel.com/InfoShare/Document/ResetReceiptListResponse")]
        System.Threading.Tasks.Task ResetReceiptListAsync(string connectionId, string documentId);
        
        /// <summary>
        /// SetReadReceipt
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="hasRead">indicates the ReadReceipt's state</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/SetReadReceipt", ReplyAction="http://www.priterel.com/InfoShare/Document/SetReadReceiptResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Document/SetReadReceiptServiceExceptionF" +
            "ault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void SetReadReceipt(string connectionId, string documentId, bool hasRead);
        
        /// <summary>
        /// SetReadReceipt
        /// </summary>
        /// <param name="connectionId">connectionId (pattern=(\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="documentId">CPP-IS documentId (format: (\d|[a-f]){8}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){4}-(\d|[a-f]){12})</param>
        /// <param name="hasRead">indicates the ReadReceipt's state</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Document/SetReadReceipt", ReplyAction="http://www.priterel.com/InfoShare/Document/SetReadReceiptResponse")]
        System.Threading.Tasks.Task SetReadReceiptAsync(string connectionId, string documentId, bool hasRead);
    }
}
