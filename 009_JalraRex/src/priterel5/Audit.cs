namespace JalraRex.Priterel5 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.priterel.com/InfoShare", ConfigurationName="Priterel5.Audit")]
    public interface Audit {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Audit/GetAuditLogonEntriesFiltered", ReplyAction="http://www.priterel.com/InfoShare/Audit/GetAuditLogonEntriesFilteredResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Audit/GetAuditLogonEntriesFilteredServiceExceptionFault" +
            "", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.AuditLogonContract[] GetAuditLogonEntriesFiltered(string connectionId, string userId, string fromDate, string toDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Audit/GetAuditLogonEntriesFiltered", ReplyAction="http://www.priterel.com/InfoShare/Audit/GetAuditLogonEntriesFilteredResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.AuditLogonContract[]> GetAuditLogonEntriesFilteredAsync(string connectionId, string userId, string fromDate, string toDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Audit/GetAuditAdministrationEntriesFiltered", ReplyAction="http://www.priterel.com/InfoShare/Audit/GetAuditAdministrationEntriesFilteredResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Audit/GetAuditAdministrationEntriesFilteredServiceExceptionFault" +
            "", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.AuditAdministrationContract[] GetAuditAdministrationEntriesFiltered(string connectionId, string userId, string methodName, string fromDate, string toDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Audit/GetAuditAdministrationEntriesFiltered", ReplyAction="http://www.priterel.com/InfoShare/Audit/GetAuditAdministrationEntriesFilteredResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.AuditAdministrationContract[]> GetAuditAdministrationEntriesFilteredAsync(string connectionId, string userId, string methodName, string fromDate, string toDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Audit/GetAuditDocumentEntriesFiltered", ReplyAction="http://www.priterel.com/InfoShare/Audit/GetAuditDocumentEntriesFilteredResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Audit/GetAuditDocumentEntriesFilteredServiceExceptionFault" +
            "", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.AuditDocumentContract[] GetAuditDocumentEntriesFiltered(string connectionId, string documentId, string fromDate, string toDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Audit/GetAuditDocumentEntriesFiltered", ReplyAction="http://www.priterel.com/InfoShare/Audit/GetAuditDocumentEntriesFilteredResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.AuditDocumentContract[]> GetAuditDocumentEntriesFilteredAsync(string connectionId, string documentId, string fromDate, string toDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Audit/GetAuditDocumentPropertyEntriesFiltered", ReplyAction="http://www.priterel.com/InfoShare/Audit/GetAuditDocumentPropertyEntriesFilteredResponse" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Audit/GetAuditDocumentPropertyEntriesFilteredServiceEx" +
            "ceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.AuditDocumentPropertyContract[] GetAuditDocumentPropertyEntriesFiltered(string connectionId, long auditDocumentId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Audit/GetAuditDocumentPropertyEntriesFiltered", ReplyAction="http://www.priterel.com/InfoShare/Audit/GetAuditDocumentPropertyEntriesFilteredResponse" +
            "")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.AuditDocumentPropertyContract[]> GetAuditDocumentPropertyEntriesFilteredAsync(string connectionId, long auditDocumentId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Audit/DeleteAuditAdministrationEntries", ReplyAction="http://www.priterel.com/InfoShare/Audit/DeleteAuditAdministrationEntriesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Audit/DeleteAuditAdministrationEntriesServiceExceptio" +
            "nFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeleteAuditAdministrationEntries(string connectionId, string toDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Audit/DeleteAuditAdministrationEntries", ReplyAction="http://www.priterel.com/InfoShare/Audit/DeleteAuditAdministrationEntriesResponse")]
        System.Threading.Tasks.Task DeleteAuditAdministrationEntriesAsync(string connectionId, string toDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Audit/DeleteAuditLogonEntries", ReplyAction="http://www.priterel.com/InfoShare/Audit/DeleteAuditLogonEntriesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Audit/DeleteAuditLogonEntriesServiceExceptionFault" +
            "", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeleteAuditLogonEntries(string connectionId, string toDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Audit/DeleteAuditLogonEntries", ReplyAction="http://www.priterel.com/InfoShare/Audit/DeleteAuditLogonEntriesResponse")]
        System.Threading.Tasks.Task DeleteAuditLogonEntriesAsync(string connectionId, string toDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Audit/DeleteAuditDocumentEntries", ReplyAction="http://www.priterel.com/InfoShare/Audit/DeleteAuditDocumentEntriesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Audit/DeleteAuditDocumentEntriesServiceExceptionFau" +
            "lt", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeleteAuditDocumentEntries(string connectionId, string toDate);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Audit/DeleteAuditDocumentEntries", ReplyAction="http://www.priterel.com/InfoShare/Audit/DeleteAuditDocumentEntriesResponse")]
        System.Threading.Tasks.Task DeleteAuditDocumentEntriesAsync(string connectionId, string toDate);
    }
}
