namespace JalraRex.Priterel5 {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ProcessClient : System.ServiceModel.ClientBase<JalraRex.Priterel5.Process>, JalraRex.Priterel5.Process {
        
        public ProcessClient() {
        }
        
        public ProcessClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ProcessClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ProcessClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ProcessClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public JalraRex.Priterel5.ProcessContract GetProcess(string connectionId, string processId) {
            return base.Channel.GetProcess(connectionId, processId);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel5.ProcessContract> GetProcessAsync(string connectionId, string processId) {
            return base.Channel.GetProcessAsync(connectionId, processId);
        }
        
        public JalraRex.Priterel5.ProcessContract[] GetProcesses(string connectionId, string[] processIds) {
            return base.Channel.GetProcesses(connectionId, processIds);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel5.ProcessContract[]> GetProcessesAsync(string connectionId, string[] processIds) {
            return base.Channel.GetProcessesAsync(connectionId, processIds);
        }
        
        public void DeleteProcess(string connectionId, string processId) {
            base.Channel.DeleteProcess(connectionId, processId);
        }
        
        public System.Threading.Tasks.Task DeleteProcessAsync(string connectionId, string processId) {
            return base.Channel.DeleteProcessAsync(connectionId, processId);
        }
        
        public string[] DeleteProcesses(string connectionId, string[] processIds) {
            return base.Channel.DeleteProcesses(connectionId, processIds);
        }
        
        public System.Threading.Tasks.Task<string[]> DeleteProcessesAsync(string connectionId, string[] processIds) {
            return base.Channel.DeleteProcessesAsync(connectionId, processIds);
        }
        
        public JalraRex.Priterel5.ProcessContract CreateProcess(string connectionId, JalraRex.Priterel5.ProcessContract process, bool startImmediate) {
            return base.Channel.CreateProcess(connectionId, process, startImmediate);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel5.ProcessContract> CreateProcessAsync(string connectionId, JalraRex.Priterel5.ProcessContract process, bool startImmediate) {
            return base.Channel.CreateProcessAsync(connectionId, process, startImmediate);
        }
        
        public JalraRex.Priterel5.ProcessContract UpdateProcess(string connectionId, JalraRex.Priterel5.ProcessContract process) {
            return base.Channel.UpdateProcess(connectionId, process);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel5.ProcessContract> UpdateProcessAsync(string connectionId, JalraRex.Priterel5.ProcessContract process) {
            return base.Channel.UpdateProcessAsync(connectionId, process);
        }
        
        public JalraRex.Priterel5.ProcessContract CloseTask(string connectionId, string processId, string comment, bool assignUsers) {
            return base.Channel.CloseTask(connectionId, processId, comment, assignUsers);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel5.ProcessContract> CloseTaskAsync(string connectionId, string processId, string comment, bool assignUsers) {
            return base.Channel.CloseTaskAsync(connectionId, processId, comment, assignUsers);
        }
        
        public JalraRex.Priterel5.ProcessContract CloseProcess(string connectionId, string processId, string comment) {
            return base.Channel.CloseProcess(connectionId, processId, comment);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel5.ProcessContract> CloseProcessAsync(string connectionId, string processId, string comment) {
            return base.Channel.CloseProcessAsync(connectionId, processId, comment);
        }
        
        public void UndoCheckOutProcess(string connectionId, string processId) {
            base.Channel.UndoCheckOutProcess(connectionId, processId);
        }
        
        public System.Threading.Tasks.Task UndoCheckOutProcessAsync(string connectionId, string processId) {
            return base.Channel.UndoCheckOutProcessAsync(connectionId, processId);
        }
        
        public JalraRex.Priterel5.ProcessUserTaskParameterContract CallWebServiceUserTask(string connectionId, string processId, string webServiceUrl, string currentTaskTemplateId, bool isChangeOfUsersAllowed, bool areOnlyUserGroupsFromAvailableUserGroupsAllowed, string requestType) {
            return base.Channel.CallWebServiceUserTask(connectionId, processId, webServiceUrl, currentTaskTemplateId, isChangeOfUsersAllowed, areOnlyUserGroupsFromAvailableUserGroupsAllowed, requestType);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel5.ProcessUserTaskParameterContract> CallWebServiceUserTaskAsync(string connectionId, string processId, string webServiceUrl, string currentTaskTemplateId, bool isChangeOfUsersAllowed, bool areOnlyUserGroupsFromAvailableUserGroupsAllowed, string requestType) {
            return base.Channel.CallWebServiceUserTaskAsync(connectionId, processId, webServiceUrl, currentTaskTemplateId, isChangeOfUsersAllowed, areOnlyUserGroupsFromAvailableUserGroupsAllowed, requestType);
        }
        
        public JalraRex.Priterel5.ProcessContract ForwardTask(string connectionId, string processId, string[] assignedUserIds) {
            return base.Channel.ForwardTask(connectionId, processId, assignedUserIds);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel5.ProcessContract> ForwardTaskAsync(string connectionId, string processId, string[] assignedUserIds) {
            return base.Channel.ForwardTaskAsync(connectionId, processId, assignedUserIds);
        }
        
        public JalraRex.Priterel5.StartProcessResultContract StartProcess(string connectionId, JalraRex.Priterel5.ProcessContract process, bool assignUsers) {
            return base.Channel.StartProcess(connectionId, process, assignUsers);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel5.StartProcessResultContract> StartProcessAsync(string connectionId, JalraRex.Priterel5.ProcessContract process, bool assignUsers) {
            return base.Channel.StartProcessAsync(connectionId, process, assignUsers);
        }
    }
}
