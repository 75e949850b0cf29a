namespace JalraRex.Priterel5 {

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.priterel.com/InfoShare", ConfigurationName="Priterel5.RemoteFolder")]
    public interface RemoteFolder {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/GetRemoteFolder", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/GetRemoteFolderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/RemoteFolder/GetRemoteFolderServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        RemoteFolderContract GetRemoteFolder(string connectionId, string remoteFolderPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/GetRemoteFolder", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/GetRemoteFolderResponse")]
        System.Threading.Tasks.Task<RemoteFolderContract> GetRemoteFolderAsync(string connectionId, string remoteFolderPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/CreateRemoteFolder", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/CreateRemoteFolderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/RemoteFolder/CreateRemoteFolderServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        RemoteFolderContract CreateRemoteFolder(string connectionId, RemoteFolderContract remoteFolder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/CreateRemoteFolder", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/CreateRemoteFolderResponse")]
        System.Threading.Tasks.Task<RemoteFolderContract> CreateRemoteFolderAsync(string connectionId, RemoteFolderContract remoteFolder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/DeleteRemoteFolder", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/DeleteRemoteFolderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/RemoteFolder/DeleteRemoteFolderServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeleteRemoteFolder(string connectionId, string remoteFolderPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/DeleteRemoteFolder", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/DeleteRemoteFolderResponse")]
        System.Threading.Tasks.Task DeleteRemoteFolderAsync(string connectionId, string remoteFolderPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/UpdateRemoteFolder", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/UpdateRemoteFolderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/RemoteFolder/UpdateRemoteFolderServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        RemoteFolderContract UpdateRemoteFolder(string connectionId, RemoteFolderContract folder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/UpdateRemoteFolder", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/UpdateRemoteFolderResponse")]
        System.Threading.Tasks.Task<RemoteFolderContract> UpdateRemoteFolderAsync(string connectionId, RemoteFolderContract folder);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/MoveRemoteFolderElement", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/MoveRemoteFolderElementResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/RemoteFolder/MoveRemoteFolderElementServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void MoveRemoteFolderElement(string connectionId, string sourceRemoteFolderElementPath, string targetRemoteFolderPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/MoveRemoteFolderElement", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/MoveRemoteFolderElementResponse")]
        System.Threading.Tasks.Task MoveRemoteFolderElementAsync(string connectionId, string sourceRemoteFolderElementPath, string targetRemoteFolderPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/AddDocumentToRemoteFolder", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/AddDocumentToRemoteFolderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/RemoteFolder/AddDocumentToRemoteFolderServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string AddDocumentToRemoteFolder(string connectionId, string remoteFolderPath, string documentId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/AddDocumentToRemoteFolder", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/AddDocumentToRemoteFolderResponse")]
        System.Threading.Tasks.Task<string> AddDocumentToRemoteFolderAsync(string connectionId, string remoteFolderPath, string documentId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/AddDocumentListToRemoteFolder", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/AddDocumentListToRemoteFolderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/RemoteFolder/AddDocumentListToRemoteFolderServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string[] AddDocumentListToRemoteFolder(string connectionId, string remoteFolderPath, string[] documentIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/AddDocumentListToRemoteFolder", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/AddDocumentListToRemoteFolderResponse")]
        System.Threading.Tasks.Task<string[]> AddDocumentListToRemoteFolderAsync(string connectionId, string remoteFolderPath, string[] documentIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/RemoveElementFromRemoteFolder", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/RemoveElementFromRemoteFolderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/RemoteFolder/RemoveElementFromRemoteFolderServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void RemoveElementFromRemoteFolder(string connectionId, string remoteFolderElementPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/RemoveElementFromRemoteFolder", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/RemoveElementFromRemoteFolderResponse")]
        System.Threading.Tasks.Task RemoveElementFromRemoteFolderAsync(string connectionId, string remoteFolderElementPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/RemoveElementsFromRemoteFolder", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/RemoveElementsFromRemoteFolderResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/RemoteFolder/RemoveElementsFromRemoteFolderServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void RemoveElementsFromRemoteFolder(string connectionId, string[] remoteFolderElementPaths);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/RemoveElementsFromRemoteFolder", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/RemoveElementsFromRemoteFolderResponse")]
        System.Threading.Tasks.Task RemoveElementsFromRemoteFolderAsync(string connectionId, string[] remoteFolderElementPaths);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/RenameRemoteFolderElement", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/RenameRemoteFolderElementResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/RemoteFolder/RenameRemoteFolderElementServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string RenameRemoteFolderElement(string connectionId, string remoteFolderElementPath, string newName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/RenameRemoteFolderElement", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/RenameRemoteFolderElementResponse")]
        System.Threading.Tasks.Task<string> RenameRemoteFolderElementAsync(string connectionId, string remoteFolderElementPath, string newName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/FindRemoteFolders", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/FindRemoteFoldersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/RemoteFolder/FindRemoteFoldersServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string[] FindRemoteFolders(string connectionId, string searchString);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/FindRemoteFolders", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/FindRemoteFoldersResponse")]
        System.Threading.Tasks.Task<string[]> FindRemoteFoldersAsync(string connectionId, string searchString);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/SetRemoteFolderColumnConfiguration", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/SetRemoteFolderColumnConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/RemoteFolder/SetRemoteFolderColumnConfigurationServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void SetRemoteFolderColumnConfiguration(string connectionId, string remoteFolderPath, ColumnConfigurationContract columnConfiguration, bool setAsMasterConfiguration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/SetRemoteFolderColumnConfiguration", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/SetRemoteFolderColumnConfigurationResponse")]
        System.Threading.Tasks.Task SetRemoteFolderColumnConfigurationAsync(string connectionId, string remoteFolderPath, ColumnConfigurationContract columnConfiguration, bool setAsMasterConfiguration);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/ResetRemoteFolderColumnConfiguration", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/ResetRemoteFolderColumnConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/RemoteFolder/ResetRemoteFolderColumnConfigurationServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void ResetRemoteFolderColumnConfiguration(string connectionId, string remoteFolderPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/ResetRemoteFolderColumnConfiguration", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/ResetRemoteFolderColumnConfigurationResponse")]
        System.Threading.Tasks.Task ResetRemoteFolderColumnConfigurationAsync(string connectionId, string remoteFolderPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/ResetRemoteFolderColumnConfigurationForUserId", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/ResetRemoteFolderColumnConfigurationForUserIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/RemoteFolder/ResetRemoteFolderColumnConfigurationForUserIdServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void ResetRemoteFolderColumnConfigurationForUserId(string connectionId, string remoteFolderPath, string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/ResetRemoteFolderColumnConfigurationForUserId", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/ResetRemoteFolderColumnConfigurationForUserIdResponse")]
        System.Threading.Tasks.Task ResetRemoteFolderColumnConfigurationForUserIdAsync(string connectionId, string remoteFolderPath, string userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/GetAllRemoteFolders", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/GetAllRemoteFoldersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/RemoteFolder/GetAllRemoteFoldersServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string[] GetAllRemoteFolders(string connectionId, string documentId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/RemoteFolder/GetAllRemoteFolders", ReplyAction="http://www.priterel.com/InfoShare/RemoteFolder/GetAllRemoteFoldersResponse")]
        System.Threading.Tasks.Task<string[]> GetAllRemoteFoldersAsync(string connectionId, string documentId);
    }
}
