namespace JalraRex.Priterel5 {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class WebDataProviderClient : System.ServiceModel.ClientBase<WebDataProvider>, WebDataProvider {
        
        public WebDataProviderClient() {
        }
        
        public WebDataProviderClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public WebDataProviderClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WebDataProviderClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WebDataProviderClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public WDP_ProcessDataInitContract ProcessDataInit(string connectionId, WDP_ProcessDataInitContract processDataInit1) {
            return base.Channel.ProcessDataInit(connectionId, processDataInit1);
        }
        
        public System.Threading.Tasks.Task<WDP_ProcessDataInitContract> ProcessDataInitAsync(string connectionId, WDP_ProcessDataInitContract processDataInit) {
            return base.Channel.ProcessDataInitAsync(connectionId, processDataInit);
        }
        
        public WDP_ProcessDataInitContract ProcessDataAutoComplete(string connectionId, WDP_ProcessDataInitContract processDataInit) {
            return base.Channel.ProcessDataAutoComplete(connectionId, processDataInit);
        }
        
        public System.Threading.Tasks.Task<WDP_ProcessDataInitContract> ProcessDataAutoCompleteAsync(string connectionId, WDP_ProcessDataInitContract processDataInit) {
            return base.Channel.ProcessDataAutoCompleteAsync(connectionId, processDataInit);
        }
        
        public WDP_ProcessDataValidateContract ProcessDataValidate(string connectionId, WDP_ProcessDataValidateContract processDataValidate1) {
            return base.Channel.ProcessDataValidate(connectionId, processDataValidate1);
        }
        
        public System.Threading.Tasks.Task<WDP_ProcessDataValidateContract> ProcessDataValidateAsync(string connectionId, WDP_ProcessDataValidateContract processDataValidate) {
            return base.Channel.ProcessDataValidateAsync(connectionId, processDataValidate);
        }
        
        public WDP_ProcessDataGetExternalListContract ProcessDataGetExternalList(string connectionId, WDP_ProcessDataGetExternalListContract processDataGetExternalList1) {
            return base.Channel.ProcessDataGetExternalList(connectionId, processDataGetExternalList1);
        }
        
        public System.Threading.Tasks.Task<WDP_ProcessDataGetExternalListContract> ProcessDataGetExternalListAsync(string connectionId, WDP_ProcessDataGetExternalListContract processDataGetExternalList) {
            return base.Channel.ProcessDataGetExternalListAsync(connectionId, processDataGetExternalList);
        }
        
        public WDP_ProcessDataDocumentArchivedContract ProcessDataDocumentArchived(string connectionId, WDP_ProcessDataDocumentArchivedContract processDataDocumentArchived1) {
            return base.Channel.ProcessDataDocumentArchived(connectionId, processDataDocumentArchived1);
        }
        
        public System.Threading.Tasks.Task<WDP_ProcessDataDocumentArchivedContract> ProcessDataDocumentArchivedAsync(string connectionId, WDP_ProcessDataDocumentArchivedContract processDataDocumentArchived) {
            return base.Channel.ProcessDataDocumentArchivedAsync(connectionId, processDataDocumentArchived);
        }
    }
}
