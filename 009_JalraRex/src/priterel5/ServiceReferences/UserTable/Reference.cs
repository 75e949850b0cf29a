namespace JalraRex.Priterel5 {
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class UserTableClient : System.ServiceModel.ClientBase<JalraRex.Priterel5.UserTable>, JalraRex.Priterel5.UserTable {
        
        public UserTableClient() {
        }
        
        public UserTableClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public UserTableClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UserTableClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public UserTableClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string[][] UserTableExportData(string connectionId, string userTable, bool addColumnHeaders) {
            return base.Channel.UserTableExportData(connectionId, userTable, addColumnHeaders);
        }
        
        public System.Threading.Tasks.Task<string[][]> UserTableExportDataAsync(string connectionId, string userTable, bool addColumnHeaders) {
            return base.Channel.UserTableExportDataAsync(connectionId, userTable, addColumnHeaders);
        }
        
        public string[][] UserTableGetRecords(string connectionId, string userTable, string whereClause, string orderByClause, bool addColumnHeaders) {
            return base.Channel.UserTableGetRecords(connectionId, userTable, whereClause, orderByClause, addColumnHeaders);
        }
        
        public System.Threading.Tasks.Task<string[][]> UserTableGetRecordsAsync(string connectionId, string userTable, string whereClause, string orderByClause, bool addColumnHeaders) {
            return base.Channel.UserTableGetRecordsAsync(connectionId, userTable, whereClause, orderByClause, addColumnHeaders);
        }
        
        public int UserTableGetRecordsCount(string connectionId, string userTable, string whereClause) {
            return base.Channel.UserTableGetRecordsCount(connectionId, userTable, whereClause);
        }
        
        public System.Threading.Tasks.Task<int> UserTableGetRecordsCountAsync(string connectionId, string userTable, string whereClause) {
            return base.Channel.UserTableGetRecordsCountAsync(connectionId, userTable, whereClause);
        }
        
        public int UserTableDeleteRecords(string connectionId, string userTable, string whereClause) {
            return base.Channel.UserTableDeleteRecords(connectionId, userTable, whereClause);
        }
        
        public System.Threading.Tasks.Task<int> UserTableDeleteRecordsAsync(string connectionId, string userTable, string whereClause) {
            return base.Channel.UserTableDeleteRecordsAsync(connectionId, userTable, whereClause);
        }
        
        public void UserTableInsertRecord(string connectionId, string userTable, string[] record) {
            base.Channel.UserTableInsertRecord(connectionId, userTable, record);
        }
        
        public System.Threading.Tasks.Task UserTableInsertRecordAsync(string connectionId, string userTable, string[] record) {
            return base.Channel.UserTableInsertRecordAsync(connectionId, userTable, record);
        }
        
        public void UserTableImportData(string connectionId, string userTable, string[][] values, bool deleteAllValues) {
            base.Channel.UserTableImportData(connectionId, userTable, values, deleteAllValues);
        }
        
        public System.Threading.Tasks.Task UserTableImportDataAsync(string connectionId, string userTable, string[][] values, bool deleteAllValues) {
            return base.Channel.UserTableImportDataAsync(connectionId, userTable, values, deleteAllValues);
        }
        
        public string[] UserTableGetAllTableNames(string connectionId) {
            return base.Channel.UserTableGetAllTableNames(connectionId);
        }
        
        public System.Threading.Tasks.Task<string[]> UserTableGetAllTableNamesAsync(string connectionId) {
            return base.Channel.UserTableGetAllTableNamesAsync(connectionId);
        }
        
        public JalraRex.Priterel5.CustomStoredProcedureResultContract ExecuteCustomStoredProcedure(string connectionId, string storedProcedureName, JalraRex.Priterel5.DBParameterContract[] parameters, string commandType, bool addColumnNamesAsFirstRow) {
            return base.Channel.ExecuteCustomStoredProcedure(connectionId, storedProcedureName, parameters, commandType, addColumnNamesAsFirstRow);
        }
        
        public System.Threading.Tasks.Task<JalraRex.Priterel5.CustomStoredProcedureResultContract> ExecuteCustomStoredProcedureAsync(string connectionId, string storedProcedureName, JalraRex.Priterel5.DBParameterContract[] parameters, string commandType, bool addColumnNamesAsFirstRow) {
            return base.Channel.ExecuteCustomStoredProcedureAsync(connectionId, storedProcedureName, parameters, commandType, addColumnNamesAsFirstRow);
        }
        
        public void UserTableCreateTable(string connectionId, string userTable, string[] columnHeaders) {
            base.Channel.UserTableCreateTable(connectionId, userTable, columnHeaders);
        }
        
        public System.Threading.Tasks.Task UserTableCreateTableAsync(string connectionId, string userTable, string[] columnHeaders) {
            return base.Channel.UserTableCreateTableAsync(connectionId, userTable, columnHeaders);
        }
        
        public void UserTableDropTable(string connectionId, string userTable) {
            base.Channel.UserTableDropTable(connectionId, userTable);
        }
        
        public System.Threading.Tasks.Task UserTableDropTableAsync(string connectionId, string userTable) {
            return base.Channel.UserTableDropTableAsync(connectionId, userTable);
        }
    }
}
