namespace JalraRex.Priterel5 {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AuditClient : System.ServiceModel.ClientBase<Audit>, Audit {
        
        public AuditClient() {
        }
        
        public AuditClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public AuditClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AuditClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public AuditClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public AuditLogonContract[] GetAuditLogonEntriesFiltered(string connectionId, string userId, string fromDate, string toDate) {
            return base.Channel.GetAuditLogonEntriesFiltered(connectionId, userId, fromDate, toDate);
        }
        
        public System.Threading.Tasks.Task<AuditLogonContract[]> GetAuditLogonEntriesFilteredAsync(string connectionId, string userId, string fromDate, string toDate) {
            return base.Channel.GetAuditLogonEntriesFilteredAsync(connectionId, userId, fromDate, toDate);
        }
        
        public AuditAdministrationContract[] GetAuditAdministrationEntriesFiltered(string connectionId, string userId, string methodName, string fromDate, string toDate) {
            return base.Channel.GetAuditAdministrationEntriesFiltered(connectionId, userId, methodName, fromDate, toDate);
        }
        
        public System.Threading.Tasks.Task<AuditAdministrationContract[]> GetAuditAdministrationEntriesFilteredAsync(string connectionId, string userId, string methodName, string fromDate, string toDate) {
            return base.Channel.GetAuditAdministrationEntriesFilteredAsync(connectionId, userId, methodName, fromDate, toDate);
        }
        
        public AuditDocumentContract[] GetAuditDocumentEntriesFiltered(string connectionId, string documentId, string fromDate, string toDate) {
            return base.Channel.GetAuditDocumentEntriesFiltered(connectionId, documentId, fromDate, toDate);
        }
        
        public System.Threading.Tasks.Task<AuditDocumentContract[]> GetAuditDocumentEntriesFilteredAsync(string connectionId, string documentId, string fromDate, string toDate) {
            return base.Channel.GetAuditDocumentEntriesFilteredAsync(connectionId, documentId, fromDate, toDate);
        }
        
        public AuditDocumentPropertyContract[] GetAuditDocumentPropertyEntriesFiltered(string connectionId, long auditDocumentId) {
            return base.Channel.GetAuditDocumentPropertyEntriesFiltered(connectionId, auditDocumentId);
        }
        
        public System.Threading.Tasks.Task<AuditDocumentPropertyContract[]> GetAuditDocumentPropertyEntriesFilteredAsync(string connectionId, long auditDocumentId) {
            return base.Channel.GetAuditDocumentPropertyEntriesFilteredAsync(connectionId, auditDocumentId);
        }
        
        public void DeleteAuditAdministrationEntries(string connectionId, string toDate) {
            base.Channel.DeleteAuditAdministrationEntries(connectionId, toDate);
        }
        
        public System.Threading.Tasks.Task DeleteAuditAdministrationEntriesAsync(string connectionId, string toDate) {
            return base.Channel.DeleteAuditAdministrationEntriesAsync(connectionId, toDate);
        }
        
        public void DeleteAuditLogonEntries(string connectionId, string toDate) {
            base.Channel.DeleteAuditLogonEntries(connectionId, toDate);
        }
        
        public System.Threading.Tasks.Task DeleteAuditLogonEntriesAsync(string connectionId, string toDate) {
            return base.Channel.DeleteAuditLogonEntriesAsync(connectionId, toDate);
        }
        
        public void DeleteAuditDocumentEntries(string connectionId, string toDate) {
            base.Channel.DeleteAuditDocumentEntries(connectionId, toDate);
        }
        
        public System.Threading.Tasks.Task DeleteAuditDocumentEntriesAsync(string connectionId, string toDate) {
            return base.Channel.DeleteAuditDocumentEntriesAsync(connectionId, toDate);
        }
    }
}
