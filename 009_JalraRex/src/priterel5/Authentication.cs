namespace JalraRex.Priterel5 {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.priterel.com/InfoShare", ConfigurationName="Priterel5.Authentication")]
    public interface Authentication {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Authentication/Logon", ReplyAction="http://www.priterel.com/InfoShare/Authentication/LogonResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Authentication/LogonServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.LogonResultContract Logon(string tenantName, string userName, string passwordHashed, string clientId, int timeZoneOffsetMinutes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Authentication/Logon", ReplyAction="http://www.priterel.com/InfoShare/Authentication/LogonResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.LogonResultContract> LogonAsync(string tenantName, string userName, string passwordHashed, string clientId, int timeZoneOffsetMinutes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Authentication/LogonWithNewPassword", ReplyAction="http://www.priterel.com/InfoShare/Authentication/LogonWithNewPasswordResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Authentication/LogonWithNewPasswordServiceExceptionFau" +
            "lt", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.LogonResultContract LogonWithNewPassword(string tenantName, string userName, string passwordHashed, string newPassword, string clientId, int timeZoneOffsetMinutes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Authentication/LogonWithNewPassword", ReplyAction="http://www.priterel.com/InfoShare/Authentication/LogonWithNewPasswordResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.LogonResultContract> LogonWithNewPasswordAsync(string tenantName, string userName, string passwordHashed, string newPassword, string clientId, int timeZoneOffsetMinutes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Authentication/LogonWithSingleSignOn", ReplyAction="http://www.priterel.com/InfoShare/Authentication/LogonWithSingleSignOnResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Authentication/LogonWithSingleSignOnServiceExcepti" +
            "onFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.LogonResultContract LogonWithSingleSignOn(string tenantName, string clientId, int timeZoneOffsetMinutes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Authentication/LogonWithSingleSignOn", ReplyAction="http://www.priterel.com/InfoShare/Authentication/LogonWithSingleSignOnResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.LogonResultContract> LogonWithSingleSignOnAsync(string tenantName, string clientId, int timeZoneOffsetMinutes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Authentication/Logoff", ReplyAction="http://www.priterel.com/InfoShare/Authentication/LogoffResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Authentication/LogoffServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void Logoff(string connectionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Authentication/Logoff", ReplyAction="http://www.priterel.com/InfoShare/Authentication/LogoffResponse")]
        System.Threading.Tasks.Task LogoffAsync(string connectionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Authentication/KeepAlive", ReplyAction="http://www.priterel.com/InfoShare/Authentication/KeepAliveResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Authentication/KeepAliveServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        bool KeepAlive(string connectionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Authentication/KeepAlive", ReplyAction="http://www.priterel.com/InfoShare/Authentication/KeepAliveResponse")]
        System.Threading.Tasks.Task<bool> KeepAliveAsync(string connectionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Authentication/LogonWithToken", ReplyAction="http://www.priterel.com/InfoShare/Authentication/LogonWithTokenResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Authentication/LogonWithTokenServiceExceptionF" +
            "ault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.LogonResultContract LogonWithToken(string tenantName, string token, string tokenType, string clientId, int timeZoneOffsetMinutes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Authentication/LogonWithToken", ReplyAction="http://www.priterel.com/InfoShare/Authentication/LogonWithTokenResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.LogonResultContract> LogonWithTokenAsync(string tenantName, string token, string tokenType, string clientId, int timeZoneOffsetMinutes);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Authentication/SendConnectionVerificationCode", ReplyAction="http://www.priterel.com/InfoShare/Authentication/SendConnectionVerificationCodeResponse" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Authentication/SendConnectionVerificationCodeServ" +
            "iceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void SendConnectionVerificationCode(string connectionId, string twoWayAuthenticationType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Authentication/SendConnectionVerificationCode", ReplyAction="http://www.priterel.com/InfoShare/Authentication/SendConnectionVerificationCodeResponse" +
            "")]
        System.Threading.Tasks.Task SendConnectionVerificationCodeAsync(string connectionId, string twoWayAuthenticationType);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Authentication/SetConnectionVerificationCode", ReplyAction="http://www.priterel.com/InfoShare/Authentication/SetConnectionVerificationCodeResponse" +
            "")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Authentication/SetConnectionVerificationCodeSer" +
            "viceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void SetConnectionVerificationCode(string connectionId, string verificationCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Authentication/SetConnectionVerificationCode", ReplyAction="http://www.priterel.com/InfoShare/Authentication/SetConnectionVerificationCodeResponse" +
            "")]
        System.Threading.Tasks.Task SetConnectionVerificationCodeAsync(string connectionId, string verificationCode);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Authentication/ResetUserPassword", ReplyAction="http://www.priterel.com/InfoShare/Authentication/ResetUserPasswordResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Authentication/ResetUserPasswordServiceExcepti" +
            "onFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        bool ResetUserPassword(string tenantName, string user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Authentication/ResetUserPassword", ReplyAction="http://www.priterel.com/InfoShare/Authentication/ResetUserPasswordResponse")]
        System.Threading.Tasks.Task<bool> ResetUserPasswordAsync(string tenantName, string user);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Authentication/GetLastConnectionDate", ReplyAction="http://www.priterel.com/InfoShare/Authentication/GetLastConnectionDateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Authentication/GetLastConnectionDateServiceExc" +
            "eptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.LastConnectionDateContract GetLastConnectionDate(string tenantName);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Authentication/GetLastConnectionDate", ReplyAction="http://www.priterel.com/InfoShare/Authentication/GetLastConnectionDateResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.LastConnectionDateContract> GetLastConnectionDateAsync(string tenantName);
    }
}
