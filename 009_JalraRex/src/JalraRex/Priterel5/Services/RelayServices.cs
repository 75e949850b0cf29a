namespace JalraRex.Priterel5
{
    using System;
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using System.Xml.Serialization;


    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.priterel.com/InfoShare", ConfigurationName="Priterel5.Folder")]
    public interface Folder
    {
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/GetFolder", ReplyAction="http://www.priterel.com/InfoShare/Folder/GetFolderResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/GetFolderServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        FolderContract GetFolder(string connectionId, FolderPathContract folderPath);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/GetFolder", ReplyAction="http://www.priterel.com/InfoShare/Folder/GetFolderResponse")]
        System.Threading.Tasks.Task<FolderContract> GetFolderAsync(string connectionId, FolderPathContract folderPath);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/CreateFolder", ReplyAction="http://www.priterel.com/InfoShare/Folder/CreateFolderResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/CreateFolderServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        FolderContract CreateFolder(string connectionId, FolderContract folder);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/CreateFolder", ReplyAction="http://www.priterel.com/InfoShare/Folder/CreateFolderResponse")]
        System.Threading.Tasks.Task<FolderContract> CreateFolderAsync(string connectionId, FolderContract folder);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/DeleteFolder", ReplyAction="http://www.priterel.com/InfoShare/Folder/DeleteFolderResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/DeleteFolderServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeleteFolder(string connectionId, FolderPathContract folderPath);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/DeleteFolder", ReplyAction="http://www.priterel.com/InfoShare/Folder/DeleteFolderResponse")]
        System.Threading.Tasks.Task DeleteFolderAsync(string connectionId, FolderPathContract folderPath);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/UpdateFolder", ReplyAction="http://www.priterel.com/InfoShare/Folder/UpdateFolderResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/UpdateFolderServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        FolderContract UpdateFolder(string connectionId, FolderContract folder);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/UpdateFolder", ReplyAction="http://www.priterel.com/InfoShare/Folder/UpdateFolderResponse")]
        System.Threading.Tasks.Task<FolderContract> UpdateFolderAsync(string connectionId, FolderContract folder);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/SetFolderColumnConfiguration", ReplyAction="http://www.priterel.com/InfoShare/Folder/SetFolderColumnConfigurationResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/SetFolderColumnConfigurationServiceExceptionF" +
            "ault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void SetFolderColumnConfiguration(string connectionId, FolderPathContract folderPath, ColumnConfigurationContract columnConfiguration, bool setAsMasterConfiguration);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/SetFolderColumnConfiguration", ReplyAction="http://www.priterel.com/InfoShare/Folder/SetFolderColumnConfigurationResponse")]
        System.Threading.Tasks.Task SetFolderColumnConfigurationAsync(string connectionId, FolderPathContract folderPath, ColumnConfigurationContract columnConfiguration, bool setAsMasterConfiguration);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/ResetFolderColumnConfiguration", ReplyAction="http://www.priterel.com/InfoShare/Folder/ResetFolderColumnConfigurationResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/ResetFolderColumnConfigurationServiceException" +
            "Fault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void ResetFolderColumnConfiguration(string connectionId, FolderPathContract folderPath);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/ResetFolderColumnConfiguration", ReplyAction="http://www.priterel.com/InfoShare/Folder/ResetFolderColumnConfigurationResponse")]
        System.Threading.Tasks.Task ResetFolderColumnConfigurationAsync(string connectionId, FolderPathContract folderPath);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/ResetFolderColumnConfigurationForUserId", ReplyAction="http://www.priterel.com/InfoShare/Folder/ResetFolderColumnConfigurationForUserIdRespon" +
            "se")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/ResetFolderColumnConfigurationForUs" +
            "erIdServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void ResetFolderColumnConfigurationForUserId(string connectionId, FolderPathContract folderPath, string userId);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/ResetFolderColumnConfigurationForUserId", ReplyAction="http://www.priterel.com/InfoShare/Folder/ResetFolderColumnConfigurationForUserIdRespon" +
            "se")]
        System.Threading.Tasks.Task ResetFolderColumnConfigurationForUserIdAsync(string connectionId, FolderPathContract folderPath, string userId);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/ResetFolderColumnConfigurationForAllUsers", ReplyAction="http://www.priterel.com/InfoShare/Folder/ResetFolderColumnConfigurationForAllUser" +
            "sResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/ResetFolderColumnConfigurationFor" +
            "AllUsersServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void ResetFolderColumnConfigurationForAllUsers(string connectionId, FolderPathContract folderPath);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/ResetFolderColumnConfigurationForAllUsers", ReplyAction="http://www.priterel.com/InfoShare/Folder/ResetFolderColumnConfigurationForAllUser" +
            "sResponse")]
        System.Threading.Tasks.Task ResetFolderColumnConfigurationForAllUsersAsync(string connectionId, FolderPathContract folderPath);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/ResetAllFolderColumnConfigurations", ReplyAction="http://www.priterel.com/InfoShare/Folder/ResetAllFolderColumnConfigurationsResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/ResetAllFolderColumnConfigurationsServic" +
            "eExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void ResetAllFolderColumnConfigurations(string connectionId);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/ResetAllFolderColumnConfigurations", ReplyAction="http://www.priterel.com/InfoShare/Folder/ResetAllFolderColumnConfigurationsResponse")]
        System.Threading.Tasks.Task ResetAllFolderColumnConfigurationsAsync(string connectionId);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/GetSubFolders", ReplyAction="http://www.priterel.com/InfoShare/Folder/GetSubFoldersResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/GetSubFoldersServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        FolderContract GetSubFolders(string connectionId, FolderPathContract folderPath);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/GetSubFolders", ReplyAction="http://www.priterel.com/InfoShare/Folder/GetSubFoldersResponse")]
        System.Threading.Tasks.Task<FolderContract> GetSubFoldersAsync(string connectionId, FolderPathContract folderPath);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/GetSearchFolder", ReplyAction="http://www.priterel.com/InfoShare/Folder/GetSearchFolderResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/GetSearchFolderServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        SearchFolderContract GetSearchFolder(string connectionId, FolderPathContract folderPath);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/GetSearchFolder", ReplyAction="http://www.priterel.com/InfoShare/Folder/GetSearchFolderResponse")]
        System.Threading.Tasks.Task<SearchFolderContract> GetSearchFolderAsync(string connectionId, FolderPathContract folderPath);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/CreateSearchFolder", ReplyAction="http://www.priterel.com/InfoShare/Folder/CreateSearchFolderResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/CreateSearchFolderServiceExceptionFault" +
            "", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        SearchFolderContract CreateSearchFolder(string connectionId, SearchFolderContract searchFolder);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/CreateSearchFolder", ReplyAction="http://www.priterel.com/InfoShare/Folder/CreateSearchFolderResponse")]
        System.Threading.Tasks.Task<SearchFolderContract> CreateSearchFolderAsync(string connectionId, SearchFolderContract searchFolder);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/UpdateSearchFolder", ReplyAction="http://www.priterel.com/InfoShare/Folder/UpdateSearchFolderResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/UpdateSearchFolderServiceExceptionFault" +
            "", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        SearchFolderContract UpdateSearchFolder(string connectionId, SearchFolderContract searchFolder);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/UpdateSearchFolder", ReplyAction="http://www.priterel.com/InfoShare/Folder/UpdateSearchFolderResponse")]
        System.Threading.Tasks.Task<SearchFolderContract> UpdateSearchFolderAsync(string connectionId, SearchFolderContract searchFolder);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/GetDefaultSearchFolder", ReplyAction="http://www.priterel.com/InfoShare/Folder/GetDefaultSearchFolderResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/GetDefaultSearchFolderServiceExceptionFaul" +
            "t", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        SearchFolderContract GetDefaultSearchFolder(string connectionId);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/GetDefaultSearchFolder", ReplyAction="http://www.priterel.com/InfoShare/Folder/GetDefaultSearchFolderResponse")]
        System.Threading.Tasks.Task<SearchFolderContract> GetDefaultSearchFolderAsync(string connectionId);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/UpdateDefaultSearchFolder", ReplyAction="http://www.priterel.com/InfoShare/Folder/UpdateDefaultSearchFolderResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/UpdateDefaultSearchFolderServiceExce" +
            "ptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        SearchFolderContract UpdateDefaultSearchFolder(string connectionId, SearchFolderContract searchFolder);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/UpdateDefaultSearchFolder", ReplyAction="http://www.priterel.com/InfoShare/Folder/UpdateDefaultSearchFolderResponse")]
        System.Threading.Tasks.Task<SearchFolderContract> UpdateDefaultSearchFolderAsync(string connectionId, SearchFolderContract searchFolder);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/MoveFolderElement", ReplyAction="http://www.priterel.com/InfoShare/Folder/MoveFolderElementResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/MoveFolderElementServiceExceptionFault" +
            "", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void MoveFolderElement(string connectionId, FolderPathContract sourceFolderElementPath, FolderPathContract targetFolderPath);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/MoveFolderElement", ReplyAction="http://www.priterel.com/InfoShare/Folder/MoveFolderElementResponse")]
        System.Threading.Tasks.Task MoveFolderElementAsync(string connectionId, FolderPathContract sourceFolderElementPath, FolderPathContract targetFolderPath);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/RenameFolderElement", ReplyAction="http://www.priterel.com/InfoShare/Folder/RenameFolderElementResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/RenameFolderElementServiceExceptionFaul" +
            "t", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void RenameFolderElement(string connectionId, FolderPathContract folderElementPath, StringGlobalContract newName);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/RenameFolderElement", ReplyAction="http://www.priterel.com/InfoShare/Folder/RenameFolderElementResponse")]
        System.Threading.Tasks.Task RenameFolderElementAsync(string connectionId, FolderPathContract folderElementPath, StringGlobalContract newName);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/RemoveElementFromFolder", ReplyAction="http://www.priterel.com/InfoShare/Folder/RemoveElementFromFolderResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/RemoveElementFromFolderServiceExceptio" +
            "nFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void RemoveElementFromFolder(string connectionId, FolderPathContract folderElementPath);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/RemoveElementFromFolder", ReplyAction="http://www.priterel.com/InfoShare/Folder/RemoveElementFromFolderResponse")]
        System.Threading.Tasks.Task RemoveElementFromFolderAsync(string connectionId, FolderPathContract folderElementPath);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/RemoveElementsFromFolder", ReplyAction="http://www.priterel.com/InfoShare/Folder/RemoveElementsFromFolderResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/RemoveElementsFromFolderServiceExceptio" +
            "nFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void RemoveElementsFromFolder(string connectionId, FolderPathContract[] folderElementPaths);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/RemoveElementsFromFolder", ReplyAction="http://www.priterel.com/InfoShare/Folder/RemoveElementsFromFolderResponse")]
        System.Threading.Tasks.Task RemoveElementsFromFolderAsync(string connectionId, FolderPathContract[] folderElementPaths);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/AddFolderElementDocument", ReplyAction="http://www.priterel.com/InfoShare/Folder/AddFolderElementDocumentResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/AddFolderElementDocumentServiceExceptio" +
            "nFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string AddFolderElementDocument(string connectionId, FolderPathContract folderPath, string documentId);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/AddFolderElementDocument", ReplyAction="http://www.priterel.com/InfoShare/Folder/AddFolderElementDocumentResponse")]
        System.Threading.Tasks.Task<string> AddFolderElementDocumentAsync(string connectionId, FolderPathContract folderPath, string documentId);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/AddFolderElementDocuments", ReplyAction="http://www.priterel.com/InfoShare/Folder/AddFolderElementDocumentsResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/AddFolderElementDocumentsServiceExcept" +
            "ionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string[] AddFolderElementDocuments(string connectionId, FolderPathContract folderPath, string[] documentIds);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/AddFolderElementDocuments", ReplyAction="http://www.priterel.com/InfoShare/Folder/AddFolderElementDocumentsResponse")]
        System.Threading.Tasks.Task<string[]> AddFolderElementDocumentsAsync(string connectionId, FolderPathContract folderPath, string[] documentIds);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/AddFolderElementProcess", ReplyAction="http://www.priterel.com/InfoShare/Folder/AddFolderElementProcessResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/AddFolderElementProcessServiceExceptio" +
            "nFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string AddFolderElementProcess(string connectionId, FolderPathContract folderPath, string processId);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/AddFolderElementProcess", ReplyAction="http://www.priterel.com/InfoShare/Folder/AddFolderElementProcessResponse")]
        System.Threading.Tasks.Task<string> AddFolderElementProcessAsync(string connectionId, FolderPathContract folderPath, string processId);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/AddFolderElementProcesses", ReplyAction="http://www.priterel.com/InfoShare/Folder/AddFolderElementProcessesResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/AddFolderElementProcessesServiceExceptio" +
            "nFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string[] AddFolderElementProcesses(string connectionId, FolderPathContract folderPath, string[] processIds);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/AddFolderElementProcesses", ReplyAction="http://www.priterel.com/InfoShare/Folder/AddFolderElementProcessesResponse")]
        System.Threading.Tasks.Task<string[]> AddFolderElementProcessesAsync(string connectionId, FolderPathContract folderPath, string[] processIds);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/FindFolders", ReplyAction="http://www.priterel.com/InfoShare/Folder/FindFoldersResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Folder/FindFoldersServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        FolderPathContract[] FindFolders(string connectionId, FolderSearchOptionContract searchOptions);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Folder/FindFolders", ReplyAction="http://www.priterel.com/InfoShare/Folder/FindFoldersResponse")]
        System.Threading.Tasks.Task<FolderPathContract[]> FindFoldersAsync(string connectionId, FolderSearchOptionContract searchOptions);

        [OperationContractAttribute(Action = "http://www.priterel.com/InfoShare/Folder/DeleteSearchFolder", ReplyAction = "http://www.priterel.com/InfoShare/Folder/DeleteSearchFolderResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action = "http://www.priterel.com/InfoShare/Folder/DeleteSearchFolderServiceExceptionFault", Name = "ServiceException", Namespace = "http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeleteSearchFolder(string connectionId, FolderPathContract folderPath);

        [OperationContractAttribute(Action = "http://www.priterel.com/InfoShare/Folder/DeleteSearchFolder", ReplyAction = "http://www.priterel.com/InfoShare/Folder/DeleteSearchFolderResponse")]
        System.Threading.Tasks.Task DeleteSearchFolderAsync(string connectionId, FolderPathContract folderPath);
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.priterel.com/InfoShare", ConfigurationName="Priterel5.Invoice")]
    public interface Invoice
    {
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Invoice/ExecuteInvoicePluginCommand", ReplyAction="http://www.priterel.com/InfoShare/Invoice/ExecuteInvoicePluginCommandResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Invoice/ExecuteInvoicePluginCommandServiceExceptionFaul" +
            "t", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.DataTableContract[] ExecuteInvoicePluginCommand(string connectionId, string pluginName, string processId, string commandName, JalraRex.Priterel5.DataTableContract[] options);
        
        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Invoice/ExecuteInvoicePluginCommand", ReplyAction="http://www.priterel.com/InfoShare/Invoice/ExecuteInvoicePluginCommandResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.DataTableContract[]> ExecuteInvoicePluginCommandAsync(string connectionId, string pluginName, string processId, string commandName, JalraRex.Priterel5.DataTableContract[] options);
    }

    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [ServiceContractAttribute(Namespace="http://www.priterel.com/InfoShare", ConfigurationName="Priterel5.Log")]
    public interface Log
    {

        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Log/WriteLogEntry", ReplyAction="http://www.priterel.com/InfoShare/Log/WriteLogEntryResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Log/WriteLogEntryServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void WriteLogEntry(LogEntryContract entry, int timeZoneOffsetMinutes);

        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Log/WriteLogEntry", ReplyAction="http://www.priterel.com/InfoShare/Log/WriteLogEntryResponse")]
        System.Threading.Tasks.Task WriteLogEntryAsync(LogEntryContract entry, int timeZoneOffsetMinutes);

        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Log/GetLogEntriesFiltered", ReplyAction="http://www.priterel.com/InfoShare/Log/GetLogEntriesFilteredResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Log/GetLogEntriesFilteredServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        LogEntryContract[] GetLogEntriesFiltered(string tenant, string logEventTypeEnum, string applicationNameFilter, string subTypeFilter, string fromDate, string toDate, int timeZoneOffsetMinutes);

        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Log/GetLogEntriesFiltered", ReplyAction="http://www.priterel.com/InfoShare/Log/GetLogEntriesFilteredResponse")]
        System.Threading.Tasks.Task<LogEntryContract[]> GetLogEntriesFilteredAsync(string tenant, string logEventTypeEnum, string applicationNameFilter, string subTypeFilter, string fromDate, string toDate, int timeZoneOffsetMinutes);

        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Log/RemoveOldLogEntries", ReplyAction="http://www.priterel.com/InfoShare/Log/RemoveOldLogEntriesResponse")]
        [FaultContractAttribute(typeof(ServiceException), Action="http://www.priterel.com/InfoShare/Log/RemoveOldLogEntriesServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void RemoveOldLogEntries(string connectionId, string olderThanDate);

        [OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Log/RemoveOldLogEntries", ReplyAction="http://www.priterel.com/InfoShare/Log/RemoveOldLogEntriesResponse")]
        System.Threading.Tasks.Task RemoveOldLogEntriesAsync(string connectionId, string olderThanDate);
    }
}
