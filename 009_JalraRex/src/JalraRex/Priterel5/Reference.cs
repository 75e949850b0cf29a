namespace JalraRex.Priterel5 {
    /// <summary>
    /// Provides services to configure the InfoShare system.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.priterel.com/InfoShare", ConfigurationName="Priterel5.Common")]
    public interface Common {
        
        /// <summary>
        /// Gets a list of all information drawer definitions.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetInfoStores", ReplyAction="http://www.priterel.com/InfoShare/Common/GetInfoStoresResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetInfoStoresServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.InfoStoreContract[] GetInfoStores(string connectionId);
        
        /// <summary>
        /// Gets a list of all information drawer definitions.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetInfoStores", ReplyAction="http://www.priterel.com/InfoShare/Common/GetInfoStoresResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.InfoStoreContract[]> GetInfoStoresAsync(string connectionId);
        
        /// <summary>
        /// Gets the schema store.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetSchemaStore", ReplyAction="http://www.priterel.com/InfoShare/Common/GetSchemaStoreResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetSchemaStoreServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.SchemaStoreContract GetSchemaStore(string connectionId);
        
        /// <summary>
        /// Gets the schema store.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetSchemaStore", ReplyAction="http://www.priterel.com/InfoShare/Common/GetSchemaStoreResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.SchemaStoreContract> GetSchemaStoreAsync(string connectionId);
        
        /// <summary>
        /// Gets the user store.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetUserStore", ReplyAction="http://www.priterel.com/InfoShare/Common/GetUserStoreResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetUserStoreServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.UserStoreContract GetUserStore(string connectionId);
        
        /// <summary>
        /// Gets the user store.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetUserStore", ReplyAction="http://www.priterel.com/InfoShare/Common/GetUserStoreResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.UserStoreContract> GetUserStoreAsync(string connectionId);
        
        /// <summary>
        /// Gets the security context store.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetSecurityStore", ReplyAction="http://www.priterel.com/InfoShare/Common/GetSecurityStoreResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetSecurityStoreServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.SecurityStoreContract GetSecurityStore(string connectionId);
        
        /// <summary>
        /// Gets the security context store.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetSecurityStore", ReplyAction="http://www.priterel.com/InfoShare/Common/GetSecurityStoreResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.SecurityStoreContract> GetSecurityStoreAsync(string connectionId);
        
        /// <summary>
        /// Gets all defined BLOB storage providers.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetBlobStoreProviders", ReplyAction="http://www.priterel.com/InfoShare/Common/GetBlobStoreProvidersResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetBlobStoreProvidersServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.BlobStoreProviderContract[] GetBlobStoreProviders(string connectionId);
        
        /// <summary>
        /// Gets all defined BLOB storage providers.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetBlobStoreProviders", ReplyAction="http://www.priterel.com/InfoShare/Common/GetBlobStoreProvidersResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.BlobStoreProviderContract[]> GetBlobStoreProvidersAsync(string connectionId);
        
        /// <summary>
        /// Creates a new user.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="user">User to create.</param>
        /// <param name="password">Password of the new user.</param>
        /// <returns>
        /// The "Id" of the newly created user.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateUser", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/CreateUserServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string CreateUser(string connectionId, JalraRex.Priterel5.UserContract user, string password);
        
        /// <summary>
        /// Creates a new user.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="user">User to create.</param>
        /// <param name="password">Password of the new user.</param>
        /// <returns>
        /// The "Id" of the newly created user.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateUser", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateUserResponse")]
        System.Threading.Tasks.Task<string> CreateUserAsync(string connectionId, JalraRex.Priterel5.UserContract user, string password);
        
        /// <summary>
        /// Updates an existing user.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="user">User to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateUser", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateUserServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateUser(string connectionId, JalraRex.Priterel5.UserContract user);
        
        /// <summary>
        /// Updates an existing user.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="user">User to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateUser", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateUserResponse")]
        System.Threading.Tasks.Task UpdateUserAsync(string connectionId, JalraRex.Priterel5.UserContract user);
        
        /// <summary>
        /// Creates a new group.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="group">Group to create.</param>
        /// <returns>
        /// The "Id" of the newly created group.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateGroup", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/CreateGroupServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string CreateGroup(string connectionId, JalraRex.Priterel5.GroupContract group);
        
        /// <summary>
        /// Creates a new group.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="group">Group to create.</param>
        /// <returns>
        /// The "Id" of the newly created group.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateGroup", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateGroupResponse")]
        System.Threading.Tasks.Task<string> CreateGroupAsync(string connectionId, JalraRex.Priterel5.GroupContract group);
        
        /// <summary>
        /// Updates an existing group.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="group">Group to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateGroup", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateGroupServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateGroup(string connectionId, JalraRex.Priterel5.GroupContract group);
        
        /// <summary>
        /// Updates an existing group.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="group">Group to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateGroup", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateGroupResponse")]
        System.Threading.Tasks.Task UpdateGroupAsync(string connectionId, JalraRex.Priterel5.GroupContract group);
        
        /// <summary>
        /// deletes an existing group.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="groupId">Group to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteGroup", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteGroupResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/DeleteGroupServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeleteGroup(string connectionId, string groupId);
        
        /// <summary>
        /// deletes an existing group.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="groupId">Group to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteGroup", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteGroupResponse")]
        System.Threading.Tasks.Task DeleteGroupAsync(string connectionId, string groupId);
        
        /// <summary>
        /// Updates the password configuration.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="passwordConfiguration">The "password configuration" to set.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdatePasswordConfiguration", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdatePasswordConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdatePasswordConfigurationServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdatePasswordConfiguration(string connectionId, JalraRex.Priterel5.PasswordConfigurationContract passwordConfiguration);
        
        /// <summary>
        /// Updates the password configuration.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="passwordConfiguration">The "password configuration" to set.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdatePasswordConfiguration", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdatePasswordConfigurationResponse")]
        System.Threading.Tasks.Task UpdatePasswordConfigurationAsync(string connectionId, JalraRex.Priterel5.PasswordConfigurationContract passwordConfiguration);
        
        /// <summary>
        /// A "global" user with password "grant rights" can set the password for a selected user.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="userId">
        /// "Id" of the user of which the password should be altered.
        /// </param>
        /// <param name="newPassword">New password for the user.</param>
        /// <remarks>
        /// The method behavior depends on password configuration active.
        /// </remarks>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/SetUserPassword", ReplyAction="http://www.priterel.com/InfoShare/Common/SetUserPasswordResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/SetUserPasswordServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void SetUserPassword(string connectionId, string userId, string newPassword);
        
        /// <summary>
        /// A "global" user with password "grant rights" can set the password for a selected user.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="userId">
        /// "Id" of the user of which the password should be altered.
        /// </param>
        /// <param name="newPassword">New password for the user.</param>
        /// <remarks>
        /// The method behavior depends on password configuration active.
        /// </remarks>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/SetUserPassword", ReplyAction="http://www.priterel.com/InfoShare/Common/SetUserPasswordResponse")]
        System.Threading.Tasks.Task SetUserPasswordAsync(string connectionId, string userId, string newPassword);
        
        /// <summary>
        /// Allows the currently logged in user to alter his own password.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="oldPassword">Current password of the user.</param>
        /// <param name="newPassword">New password for the user.</param>
        /// <remarks>
        /// The method behavior depends on password configuration active.
        /// </remarks>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/SetPassword", ReplyAction="http://www.priterel.com/InfoShare/Common/SetPasswordResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/SetPasswordServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void SetPassword(string connectionId, string oldPassword, string newPassword);
        
        /// <summary>
        /// Allows the currently logged in user to alter his own password.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="oldPassword">Current password of the user.</param>
        /// <param name="newPassword">New password for the user.</param>
        /// <remarks>
        /// The method behavior depends on password configuration active.
        /// </remarks>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/SetPassword", ReplyAction="http://www.priterel.com/InfoShare/Common/SetPasswordResponse")]
        System.Threading.Tasks.Task SetPasswordAsync(string connectionId, string oldPassword, string newPassword);
        
        /// <summary>
        /// Creates a new protection domain.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="protectionDomain">Protection domain to create.</param>
        /// <returns>
        /// The "Id" of the newly created protection domain.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateProtectionDomain", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateProtectionDomainResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/CreateProtectionDomainServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string CreateProtectionDomain(string connectionId, JalraRex.Priterel5.ProtectionDomainContract protectionDomain);
        
        /// <summary>
        /// Creates a new protection domain.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="protectionDomain">Protection domain to create.</param>
        /// <returns>
        /// The "Id" of the newly created protection domain.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateProtectionDomain", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateProtectionDomainResponse")]
        System.Threading.Tasks.Task<string> CreateProtectionDomainAsync(string connectionId, JalraRex.Priterel5.ProtectionDomainContract protectionDomain);
        
        /// <summary>
        /// deletes an existing protection domain.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="protectionDomainId">protection domain to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteProtectionDomain", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteProtectionDomainResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/DeleteProtectionDomainServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeleteProtectionDomain(string connectionId, string protectionDomainId);
        
        /// <summary>
        /// deletes an existing protection domain.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="protectionDomainId">protection domain to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteProtectionDomain", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteProtectionDomainResponse")]
        System.Threading.Tasks.Task DeleteProtectionDomainAsync(string connectionId, string protectionDomainId);
        
        /// <summary>
        /// Updates an existing protection domain.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="protectionDomain">Protection domain to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateProtectionDomain", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateProtectionDomainResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateProtectionDomainServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateProtectionDomain(string connectionId, JalraRex.Priterel5.ProtectionDomainContract protectionDomain);
        
        /// <summary>
        /// Updates an existing protection domain.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="protectionDomain">Protection domain to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateProtectionDomain", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateProtectionDomainResponse")]
        System.Threading.Tasks.Task UpdateProtectionDomainAsync(string connectionId, JalraRex.Priterel5.ProtectionDomainContract protectionDomain);
        
        /// <summary>
        /// Creates a new role.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="role">Role to create.</param>
        /// <returns>
        /// The "Id" of the newly created role.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateRole", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateRoleResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/CreateRoleServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string CreateRole(string connectionId, JalraRex.Priterel5.RoleContract role);
        
        /// <summary>
        /// Creates a new role.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="role">Role to create.</param>
        /// <returns>
        /// The "Id" of the newly created role.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateRole", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateRoleResponse")]
        System.Threading.Tasks.Task<string> CreateRoleAsync(string connectionId, JalraRex.Priterel5.RoleContract role);
        
        /// <summary>
        /// Updates an existing role.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="role">Role to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateRole", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateRoleResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateRoleServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateRole(string connectionId, JalraRex.Priterel5.RoleContract role);
        
        /// <summary>
        /// Updates an existing role.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="role">Role to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateRole", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateRoleResponse")]
        System.Threading.Tasks.Task UpdateRoleAsync(string connectionId, JalraRex.Priterel5.RoleContract role);
        
        /// <summary>
        /// Creates a new information drawer definition.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="infoStore">Information drawer definition to create.</param>
        /// <returns>
        /// The "Id" of the newly created information drawer definition.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateInfoStore", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateInfoStoreResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/CreateInfoStoreServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string CreateInfoStore(string connectionId, JalraRex.Priterel5.InfoStoreContract infoStore);
        
        /// <summary>
        /// Creates a new information drawer definition.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="infoStore">Information drawer definition to create.</param>
        /// <returns>
        /// The "Id" of the newly created information drawer definition.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateInfoStore", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateInfoStoreResponse")]
        System.Threading.Tasks.Task<string> CreateInfoStoreAsync(string connectionId, JalraRex.Priterel5.InfoStoreContract infoStore);
        
        /// <summary>
        /// deletes an existing information drawer.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="infoStoreId">Information drawer to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteInfoStore", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteInfoStoreResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/DeleteInfoStoreServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeleteInfoStore(string connectionId, string infoStoreId);
        
        /// <summary>
        /// deletes an existing information drawer.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="infoStoreId">Information drawer to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteInfoStore", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteInfoStoreResponse")]
        System.Threading.Tasks.Task DeleteInfoStoreAsync(string connectionId, string infoStoreId);
        
        /// <summary>
        /// Updates an existing information drawer definition.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="infoStore">Information drawer definition to update.</param>
        /// <param name="doNotAttachBlobStoreProvider">
        /// Set this property to "true" to forbit attaching a new "blob store provider".
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateInfoStore", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateInfoStoreResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateInfoStoreServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateInfoStore(string connectionId, JalraRex.Priterel5.InfoStoreContract infoStore, bool doNotAttachBlobStoreProvider);
        
        /// <summary>
        /// Updates an existing information drawer definition.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="infoStore">Information drawer definition to update.</param>
        /// <param name="doNotAttachBlobStoreProvider">
        /// Set this property to "true" to forbit attaching a new "blob store provider".
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateInfoStore", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateInfoStoreResponse")]
        System.Threading.Tasks.Task UpdateInfoStoreAsync(string connectionId, JalraRex.Priterel5.InfoStoreContract infoStore, bool doNotAttachBlobStoreProvider);
        
        /// <summary>
        /// Creates a new property type category definition.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyTypeCategory">property type category definition to create.</param>
        /// <returns>
        /// The "Id" of the newly created property type category definition.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreatePropertyTypeCategory", ReplyAction="http://www.priterel.com/InfoShare/Common/CreatePropertyTypeCategoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/CreatePropertyTypeCategoryServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string CreatePropertyTypeCategory(string connectionId, JalraRex.Priterel5.PropertyTypeCategoryContract propertyTypeCategory);
        
        /// <summary>
        /// Creates a new property type category definition.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyTypeCategory">property type category definition to create.</param>
        /// <returns>
        /// The "Id" of the newly created property type category definition.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreatePropertyTypeCategory", ReplyAction="http://www.priterel.com/InfoShare/Common/CreatePropertyTypeCategoryResponse")]
        System.Threading.Tasks.Task<string> CreatePropertyTypeCategoryAsync(string connectionId, JalraRex.Priterel5.PropertyTypeCategoryContract propertyTypeCategory);
        
        /// <summary>
        /// deletes an existing property type category.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyTypeCategoryId">property type category to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeletePropertyTypeCategory", ReplyAction="http://www.priterel.com/InfoShare/Common/DeletePropertyTypeCategoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/DeletePropertyTypeCategoryServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeletePropertyTypeCategory(string connectionId, string propertyTypeCategoryId);
        
        /// <summary>
        /// deletes an existing property type category.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyTypeCategoryId">property type category to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeletePropertyTypeCategory", ReplyAction="http://www.priterel.com/InfoShare/Common/DeletePropertyTypeCategoryResponse")]
        System.Threading.Tasks.Task DeletePropertyTypeCategoryAsync(string connectionId, string propertyTypeCategoryId);
        
        /// <summary>
        /// Updates an existing property type category definition.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyTypeCategory">property type category definition to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdatePropertyTypeCategory", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdatePropertyTypeCategoryResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdatePropertyTypeCategoryServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdatePropertyTypeCategory(string connectionId, JalraRex.Priterel5.PropertyTypeCategoryContract propertyTypeCategory);
        
        /// <summary>
        /// Updates an existing property type category definition.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyTypeCategory">property type category definition to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdatePropertyTypeCategory", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdatePropertyTypeCategoryResponse")]
        System.Threading.Tasks.Task UpdatePropertyTypeCategoryAsync(string connectionId, JalraRex.Priterel5.PropertyTypeCategoryContract propertyTypeCategory);
        
        /// <summary>
        /// Creates a new property type definition.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyType">property type definition to create.</param>
        /// <returns>
        /// The "Id" of the newly created property type definition.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreatePropertyType", ReplyAction="http://www.priterel.com/InfoShare/Common/CreatePropertyTypeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/CreatePropertyTypeServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string CreatePropertyType(string connectionId, JalraRex.Priterel5.PropertyTypeContract propertyType);
        
        /// <summary>
        /// Creates a new property type definition.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyType">property type definition to create.</param>
        /// <returns>
        /// The "Id" of the newly created property type definition.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreatePropertyType", ReplyAction="http://www.priterel.com/InfoShare/Common/CreatePropertyTypeResponse")]
        System.Threading.Tasks.Task<string> CreatePropertyTypeAsync(string connectionId, JalraRex.Priterel5.PropertyTypeContract propertyType);
        
        /// <summary>
        /// Updates an existing property type definition.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyType">property type definition to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdatePropertyType", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdatePropertyTypeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdatePropertyTypeServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdatePropertyType(string connectionId, JalraRex.Priterel5.PropertyTypeContract propertyType);
        
        /// <summary>
        /// Updates an existing property type definition.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyType">property type definition to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdatePropertyType", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdatePropertyTypeResponse")]
        System.Threading.Tasks.Task UpdatePropertyTypeAsync(string connectionId, JalraRex.Priterel5.PropertyTypeContract propertyType);
        
        /// <summary>
        /// Creates a new GUI template definition.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyPageTemplate">GUI template definition to create.</param>
        /// <returns>
        /// The "Id" of the newly created GUI template definition.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreatePropertyPageTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/CreatePropertyPageTemplateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/CreatePropertyPageTemplateServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string CreatePropertyPageTemplate(string connectionId, JalraRex.Priterel5.PropertyPageTemplateContract propertyPageTemplate);
        
        /// <summary>
        /// Creates a new GUI template definition.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyPageTemplate">GUI template definition to create.</param>
        /// <returns>
        /// The "Id" of the newly created GUI template definition.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreatePropertyPageTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/CreatePropertyPageTemplateResponse")]
        System.Threading.Tasks.Task<string> CreatePropertyPageTemplateAsync(string connectionId, JalraRex.Priterel5.PropertyPageTemplateContract propertyPageTemplate);
        
        /// <summary>
        /// deletes an existing GUI template.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyPageTemplateId">GUI template to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeletePropertyPageTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/DeletePropertyPageTemplateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/DeletePropertyPageTemplateServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeletePropertyPageTemplate(string connectionId, string propertyPageTemplateId);
        
        /// <summary>
        /// deletes an existing GUI template.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyPageTemplateId">GUI template to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeletePropertyPageTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/DeletePropertyPageTemplateResponse")]
        System.Threading.Tasks.Task DeletePropertyPageTemplateAsync(string connectionId, string propertyPageTemplateId);
        
        /// <summary>
        /// Updates an existing GUI template definition.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyPageTemplate">GUI template definition to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdatePropertyPageTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdatePropertyPageTemplateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdatePropertyPageTemplateServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdatePropertyPageTemplate(string connectionId, JalraRex.Priterel5.PropertyPageTemplateContract propertyPageTemplate);
        
        /// <summary>
        /// Updates an existing GUI template definition.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyPageTemplate">GUI template definition to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdatePropertyPageTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdatePropertyPageTemplateResponse")]
        System.Threading.Tasks.Task UpdatePropertyPageTemplateAsync(string connectionId, JalraRex.Priterel5.PropertyPageTemplateContract propertyPageTemplate);
        
        /// <summary>
        /// Creates a new "import template".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="importTemplate">"Import template" to create.</param>
        /// <returns>
        /// The "Id" of the newly created "import template".
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateImportTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateImportTemplateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/CreateImportTemplateServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string CreateImportTemplate(string connectionId, JalraRex.Priterel5.ImportTemplateContract importTemplate);
        
        /// <summary>
        /// Creates a new "import template".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="importTemplate">"Import template" to create.</param>
        /// <returns>
        /// The "Id" of the newly created "import template".
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateImportTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateImportTemplateResponse")]
        System.Threading.Tasks.Task<string> CreateImportTemplateAsync(string connectionId, JalraRex.Priterel5.ImportTemplateContract importTemplate);
        
        /// <summary>
        /// deletes an existing "import template".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="importTemplateId">"import template" to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteImportTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteImportTemplateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/DeleteImportTemplateServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeleteImportTemplate(string connectionId, string importTemplateId);
        
        /// <summary>
        /// deletes an existing "import template".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="importTemplateId">"import template" to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteImportTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteImportTemplateResponse")]
        System.Threading.Tasks.Task DeleteImportTemplateAsync(string connectionId, string importTemplateId);
        
        /// <summary>
        /// Updates an existing "import template".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="importTemplate">"Import template" to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateImportTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateImportTemplateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateImportTemplateServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateImportTemplate(string connectionId, JalraRex.Priterel5.ImportTemplateContract importTemplate);
        
        /// <summary>
        /// Updates an existing "import template".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="importTemplate">"Import template" to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateImportTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateImportTemplateResponse")]
        System.Threading.Tasks.Task UpdateImportTemplateAsync(string connectionId, JalraRex.Priterel5.ImportTemplateContract importTemplate);
        
        /// <summary>
        /// Creates a new "signing profile".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="signingProfile">"Signing profile" to create.</param>
        /// <returns>
        /// The "Id" of the newly created "signing profile".
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateSigningProfile", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateSigningProfileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/CreateSigningProfileServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string CreateSigningProfile(string connectionId, JalraRex.Priterel5.SigningProfileContract signingProfile);
        
        /// <summary>
        /// Creates a new "signing profile".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="signingProfile">"Signing profile" to create.</param>
        /// <returns>
        /// The "Id" of the newly created "signing profile".
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateSigningProfile", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateSigningProfileResponse")]
        System.Threading.Tasks.Task<string> CreateSigningProfileAsync(string connectionId, JalraRex.Priterel5.SigningProfileContract signingProfile);
        
        /// <summary>
        /// deletes an existing signing profile.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="signingProfileId">"signing profile" to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteSigningProfile", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteSigningProfileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/DeleteSigningProfileServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeleteSigningProfile(string connectionId, string signingProfileId);
        
        /// <summary>
        /// deletes an existing signing profile.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="signingProfileId">"signing profile" to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteSigningProfile", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteSigningProfileResponse")]
        System.Threading.Tasks.Task DeleteSigningProfileAsync(string connectionId, string signingProfileId);
        
        /// <summary>
        /// Updates an existing signing profile.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="signingProfile">"signing profile" to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateSigningProfile", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateSigningProfileResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateSigningProfileServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateSigningProfile(string connectionId, JalraRex.Priterel5.SigningProfileContract signingProfile);
        
        /// <summary>
        /// Updates an existing signing profile.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="signingProfile">"signing profile" to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateSigningProfile", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateSigningProfileResponse")]
        System.Threading.Tasks.Task UpdateSigningProfileAsync(string connectionId, JalraRex.Priterel5.SigningProfileContract signingProfile);
        
        /// <summary>
        /// Creates a new "language code".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="languageCode">"Language code" to create.</param>
        /// <returns>
        /// The "Id" of the newly created "language code".
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateLanguageCode", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateLanguageCodeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/CreateLanguageCodeServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string CreateLanguageCode(string connectionId, JalraRex.Priterel5.LanguageCodeContract languageCode);
        
        /// <summary>
        /// Creates a new "language code".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="languageCode">"Language code" to create.</param>
        /// <returns>
        /// The "Id" of the newly created "language code".
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateLanguageCode", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateLanguageCodeResponse")]
        System.Threading.Tasks.Task<string> CreateLanguageCodeAsync(string connectionId, JalraRex.Priterel5.LanguageCodeContract languageCode);
        
        /// <summary>
        /// Updates an existing "language code".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="languageCode">"Language code" to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateLanguageCode", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateLanguageCodeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateLanguageCodeServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateLanguageCode(string connectionId, JalraRex.Priterel5.LanguageCodeContract languageCode);
        
        /// <summary>
        /// Updates an existing "language code".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="languageCode">"Language code" to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateLanguageCode", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateLanguageCodeResponse")]
        System.Threading.Tasks.Task UpdateLanguageCodeAsync(string connectionId, JalraRex.Priterel5.LanguageCodeContract languageCode);
        
        /// <summary>
        /// Deletes an existing "language code".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="languageCodeId">"language code" to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteLanguageCode", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteLanguageCodeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/DeleteLanguageCodeServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeleteLanguageCode(string connectionId, string languageCodeId);
        
        /// <summary>
        /// Deletes an existing "language code".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="languageCodeId">"language code" to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteLanguageCode", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteLanguageCodeResponse")]
        System.Threading.Tasks.Task DeleteLanguageCodeAsync(string connectionId, string languageCodeId);
        
        /// <summary>
        /// Creates a new "life cycle state".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="lifeCycleState">"Life cycle state" to create.</param>
        /// <returns>
        /// The "Id" of the newly created "life cycle state".
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateLifeCycleState", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateLifeCycleStateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/CreateLifeCycleStateServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string CreateLifeCycleState(string connectionId, JalraRex.Priterel5.LifeCycleStateContract lifeCycleState);
        
        /// <summary>
        /// Creates a new "life cycle state".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="lifeCycleState">"Life cycle state" to create.</param>
        /// <returns>
        /// The "Id" of the newly created "life cycle state".
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateLifeCycleState", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateLifeCycleStateResponse")]
        System.Threading.Tasks.Task<string> CreateLifeCycleStateAsync(string connectionId, JalraRex.Priterel5.LifeCycleStateContract lifeCycleState);
        
        /// <summary>
        /// Updates an existing "life cycle state".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="lifeCycleState">"life cycle state" to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateLifeCycleState", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateLifeCycleStateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateLifeCycleStateServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateLifeCycleState(string connectionId, JalraRex.Priterel5.LifeCycleStateContract lifeCycleState);
        
        /// <summary>
        /// Updates an existing "life cycle state".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="lifeCycleState">"life cycle state" to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateLifeCycleState", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateLifeCycleStateResponse")]
        System.Threading.Tasks.Task UpdateLifeCycleStateAsync(string connectionId, JalraRex.Priterel5.LifeCycleStateContract lifeCycleState);
        
        /// <summary>
        /// Deletes an existing "life cycle state".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="lifeCycleStateId">"life cycle state" to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteLifeCycleState", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteLifeCycleStateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/DeleteLifeCycleStateServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeleteLifeCycleState(string connectionId, string lifeCycleStateId);
        
        /// <summary>
        /// Deletes an existing "life cycle state".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="lifeCycleStateId">"life cycle state" to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteLifeCycleState", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteLifeCycleStateResponse")]
        System.Threading.Tasks.Task DeleteLifeCycleStateAsync(string connectionId, string lifeCycleStateId);
        
        /// <summary>
        /// Creates a new "life cycle start".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="lifeCycleStart">"Life cycle start" to create.</param>
        /// <returns>
        /// The "Id" of the newly created "life cycle start".
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateLifeCycleStart", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateLifeCycleStartResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/CreateLifeCycleStartServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string CreateLifeCycleStart(string connectionId, JalraRex.Priterel5.LifeCycleStartContract lifeCycleStart);
        
        /// <summary>
        /// Creates a new "life cycle start".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="lifeCycleStart">"Life cycle start" to create.</param>
        /// <returns>
        /// The "Id" of the newly created "life cycle start".
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateLifeCycleStart", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateLifeCycleStartResponse")]
        System.Threading.Tasks.Task<string> CreateLifeCycleStartAsync(string connectionId, JalraRex.Priterel5.LifeCycleStartContract lifeCycleStart);
        
        /// <summary>
        /// Updates an existing "life cycle start".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="lifeCycleStart">"life cycle start" to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateLifeCycleStart", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateLifeCycleStartResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateLifeCycleStartServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateLifeCycleStart(string connectionId, JalraRex.Priterel5.LifeCycleStartContract lifeCycleStart);
        
        /// <summary>
        /// Updates an existing "life cycle start".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="lifeCycleStart">"life cycle start" to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateLifeCycleStart", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateLifeCycleStartResponse")]
        System.Threading.Tasks.Task UpdateLifeCycleStartAsync(string connectionId, JalraRex.Priterel5.LifeCycleStartContract lifeCycleStart);
        
        /// <summary>
        /// Deletes an existing "life cycle start".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="lifeCycleStartId">"life cycle start" to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteLifeCycleStart", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteLifeCycleStartResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/DeleteLifeCycleStartServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeleteLifeCycleStart(string connectionId, string lifeCycleStartId);
        
        /// <summary>
        /// Deletes an existing "life cycle start".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="lifeCycleStartId">"life cycle start" to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteLifeCycleStart", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteLifeCycleStartResponse")]
        System.Threading.Tasks.Task DeleteLifeCycleStartAsync(string connectionId, string lifeCycleStartId);
        
        /// <summary>
        /// Gets a list of all folder systems.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetFolderSystems", ReplyAction="http://www.priterel.com/InfoShare/Common/GetFolderSystemsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetFolderSystemsServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.FolderSystemContract[] GetFolderSystems(string connectionId);
        
        /// <summary>
        /// Gets a list of all folder systems.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetFolderSystems", ReplyAction="http://www.priterel.com/InfoShare/Common/GetFolderSystemsResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.FolderSystemContract[]> GetFolderSystemsAsync(string connectionId);
        
        /// <summary>
        /// Creates a new "folder system".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="folderSystem">"Folder system" to create.</param>
        /// <returns>
        /// The "Id" of the newly created "folder system".
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateFolderSystem", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateFolderSystemResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/CreateFolderSystemServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string CreateFolderSystem(string connectionId, JalraRex.Priterel5.FolderSystemContract folderSystem);
        
        /// <summary>
        /// Creates a new "folder system".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="folderSystem">"Folder system" to create.</param>
        /// <returns>
        /// The "Id" of the newly created "folder system".
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateFolderSystem", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateFolderSystemResponse")]
        System.Threading.Tasks.Task<string> CreateFolderSystemAsync(string connectionId, JalraRex.Priterel5.FolderSystemContract folderSystem);
        
        /// <summary>
        /// Updates an existing "folder system".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="folderSystem">"folder system" to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateFolderSystem", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateFolderSystemResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateFolderSystemServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateFolderSystem(string connectionId, JalraRex.Priterel5.FolderSystemContract folderSystem);
        
        /// <summary>
        /// Updates an existing "folder system".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="folderSystem">"folder system" to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateFolderSystem", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateFolderSystemResponse")]
        System.Threading.Tasks.Task UpdateFolderSystemAsync(string connectionId, JalraRex.Priterel5.FolderSystemContract folderSystem);
        
        /// <summary>
        /// Deletes an existing "folder system".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="folderSystemId">"folder system" to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteFolderSystem", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteFolderSystemResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/DeleteFolderSystemServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeleteFolderSystem(string connectionId, string folderSystemId);
        
        /// <summary>
        /// Deletes an existing "folder system".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="folderSystemId">"folder system" to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteFolderSystem", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteFolderSystemResponse")]
        System.Threading.Tasks.Task DeleteFolderSystemAsync(string connectionId, string folderSystemId);
        
        /// <summary>
        /// Gets the SMTP settings.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetSMTPSettings", ReplyAction="http://www.priterel.com/InfoShare/Common/GetSMTPSettingsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetSMTPSettingsServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.SMTPSettingsContract GetSMTPSettings(string connectionId);
        
        /// <summary>
        /// Gets the SMTP settings.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetSMTPSettings", ReplyAction="http://www.priterel.com/InfoShare/Common/GetSMTPSettingsResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.SMTPSettingsContract> GetSMTPSettingsAsync(string connectionId);
        
        /// <summary>
        /// Updates the SMTP settings.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="smtpSettings">"smtpSettings" to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateSMTPSettings", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateSMTPSettingsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateSMTPSettingsServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateSMTPSettings(string connectionId, JalraRex.Priterel5.SMTPSettingsContract smtpSettings);
        
        /// <summary>
        /// Updates the SMTP settings.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="smtpSettings">"smtpSettings" to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateSMTPSettings", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateSMTPSettingsResponse")]
        System.Threading.Tasks.Task UpdateSMTPSettingsAsync(string connectionId, JalraRex.Priterel5.SMTPSettingsContract smtpSettings);
        
        /// <summary>
        /// Creates a new "mail template".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="mailTemplate">"Mail template" to create.</param>
        /// <returns>
        /// The "Id" of the newly created "Mail template".
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateMailTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateMailTemplateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/CreateMailTemplateServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string CreateMailTemplate(string connectionId, JalraRex.Priterel5.MailTemplateContract mailTemplate);
        
        /// <summary>
        /// Creates a new "mail template".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="mailTemplate">"Mail template" to create.</param>
        /// <returns>
        /// The "Id" of the newly created "Mail template".
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateMailTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateMailTemplateResponse")]
        System.Threading.Tasks.Task<string> CreateMailTemplateAsync(string connectionId, JalraRex.Priterel5.MailTemplateContract mailTemplate);
        
        /// <summary>
        /// Deletes an existing "mail template".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="mailTemplateId">"Mail template" to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteMailTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteMailTemplateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/DeleteMailTemplateServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeleteMailTemplate(string connectionId, string mailTemplateId);
        
        /// <summary>
        /// Deletes an existing "mail template".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="mailTemplateId">"Mail template" to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteMailTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteMailTemplateResponse")]
        System.Threading.Tasks.Task DeleteMailTemplateAsync(string connectionId, string mailTemplateId);
        
        /// <summary>
        /// Updates an existing "mail template".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="mailTemplate">"Mail template" to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateMailTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateMailTemplateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateMailTemplateServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateMailTemplate(string connectionId, JalraRex.Priterel5.MailTemplateContract mailTemplate);
        
        /// <summary>
        /// Updates an existing "mail template".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="mailTemplate">"Mail template" to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateMailTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateMailTemplateResponse")]
        System.Threading.Tasks.Task UpdateMailTemplateAsync(string connectionId, JalraRex.Priterel5.MailTemplateContract mailTemplate);
        
        /// <summary>
        /// Sends an e-mail.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="sendMailParameter">The "send mail parameter" to use.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/SendMail", ReplyAction="http://www.priterel.com/InfoShare/Common/SendMailResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/SendMailServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void SendMail(string connectionId, JalraRex.Priterel5.SendMailParameterContract sendMailParameter);
        
        /// <summary>
        /// Sends an e-mail.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="sendMailParameter">The "send mail parameter" to use.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/SendMail", ReplyAction="http://www.priterel.com/InfoShare/Common/SendMailResponse")]
        System.Threading.Tasks.Task SendMailAsync(string connectionId, JalraRex.Priterel5.SendMailParameterContract sendMailParameter);
        
        /// <summary>
        /// Update the "Id" of an "Mail template" for "Subscriptions".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="mailTemplateId">"Id" of "Mail template" to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateAbonnementMailTemplateId", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateAbonnementMailTemplateIdResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateAbonnementMailTemplateIdServiceExceptionFaul" +
            "t", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateAbonnementMailTemplateId(string connectionId, string mailTemplateId);
        
        /// <summary>
        /// Update the "Id" of an "Mail template" for "Subscriptions".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="mailTemplateId">"Id" of "Mail template" to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateAbonnementMailTemplateId", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateAbonnementMailTemplateIdResponse")]
        System.Threading.Tasks.Task UpdateAbonnementMailTemplateIdAsync(string connectionId, string mailTemplateId);
        
        /// <summary>
        /// Updates the process settings.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="processSettings">"Process settings" to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateProcessSettings", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateProcessSettingsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateProcessSettingsServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateProcessSettings(string connectionId, JalraRex.Priterel5.ProcessSettingsContract processSettings);
        
        /// <summary>
        /// Updates the process settings.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="processSettings">"Process settings" to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateProcessSettings", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateProcessSettingsResponse")]
        System.Threading.Tasks.Task UpdateProcessSettingsAsync(string connectionId, JalraRex.Priterel5.ProcessSettingsContract processSettings);
        
        /// <summary>
        /// Updates the global import settings.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="globalImportSettings">
        /// "Global import settings" to update.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateGlobalImportSettings", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateGlobalImportSettingsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateGlobalImportSettingsServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateGlobalImportSettings(string connectionId, JalraRex.Priterel5.GlobalImportSettingsContract globalImportSettings);
        
        /// <summary>
        /// Updates the global import settings.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="globalImportSettings">
        /// "Global import settings" to update.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateGlobalImportSettings", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateGlobalImportSettingsResponse")]
        System.Threading.Tasks.Task UpdateGlobalImportSettingsAsync(string connectionId, JalraRex.Priterel5.GlobalImportSettingsContract globalImportSettings);
        
        /// <summary>
        /// Gets the global settings.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetGlobalSettings", ReplyAction="http://www.priterel.com/InfoShare/Common/GetGlobalSettingsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetGlobalSettingsServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.GlobalSettingsContract GetGlobalSettings(string connectionId);
        
        /// <summary>
        /// Gets the global settings.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetGlobalSettings", ReplyAction="http://www.priterel.com/InfoShare/Common/GetGlobalSettingsResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.GlobalSettingsContract> GetGlobalSettingsAsync(string connectionId);
        
        /// <summary>
        /// Updates the global settings.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="globalSettings">"global settings" to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateGlobalSettings", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateGlobalSettingsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateGlobalSettingsServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateGlobalSettings(string connectionId, JalraRex.Priterel5.GlobalSettingsContract globalSettings);
        
        /// <summary>
        /// Updates the global settings.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="globalSettings">"global settings" to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateGlobalSettings", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateGlobalSettingsResponse")]
        System.Threading.Tasks.Task UpdateGlobalSettingsAsync(string connectionId, JalraRex.Priterel5.GlobalSettingsContract globalSettings);
        
        /// <summary>
        /// Updates the search settings.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="searchSettings">
        /// "Search settings" to update.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateSearchSettings", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateSearchSettingsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateSearchSettingsServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateSearchSettings(string connectionId, JalraRex.Priterel5.SearchSettingsContract searchSettings);
        
        /// <summary>
        /// Updates the search settings.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="searchSettings">
        /// "Search settings" to update.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateSearchSettings", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateSearchSettingsResponse")]
        System.Threading.Tasks.Task UpdateSearchSettingsAsync(string connectionId, JalraRex.Priterel5.SearchSettingsContract searchSettings);
        
        /// <summary>
        /// Gets a list of all remote folder systems.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetRemoteFolderSystems", ReplyAction="http://www.priterel.com/InfoShare/Common/GetRemoteFolderSystemsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetRemoteFolderSystemsServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.RemoteFolderSystemContract[] GetRemoteFolderSystems(string connectionId);
        
        /// <summary>
        /// Gets a list of all remote folder systems.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetRemoteFolderSystems", ReplyAction="http://www.priterel.com/InfoShare/Common/GetRemoteFolderSystemsResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.RemoteFolderSystemContract[]> GetRemoteFolderSystemsAsync(string connectionId);
        
        /// <summary>
        /// Creates a new remote folder system.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="remoteFolderSystem">Remote folder system to create.</param>
        /// <returns>
        /// The "Id" of the newly created remote folder system.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateRemoteFolderSystem", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateRemoteFolderSystemResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/CreateRemoteFolderSystemServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string CreateRemoteFolderSystem(string connectionId, JalraRex.Priterel5.RemoteFolderSystemContract remoteFolderSystem);
        
        /// <summary>
        /// Creates a new remote folder system.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="remoteFolderSystem">Remote folder system to create.</param>
        /// <returns>
        /// The "Id" of the newly created remote folder system.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateRemoteFolderSystem", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateRemoteFolderSystemResponse")]
        System.Threading.Tasks.Task<string> CreateRemoteFolderSystemAsync(string connectionId, JalraRex.Priterel5.RemoteFolderSystemContract remoteFolderSystem);
        
        /// <summary>
        /// Updates an existing remote folder system.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="remoteFolderSystem">Remote folder system to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateRemoteFolderSystem", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateRemoteFolderSystemResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateRemoteFolderSystemServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateRemoteFolderSystem(string connectionId, JalraRex.Priterel5.RemoteFolderSystemContract remoteFolderSystem);
        
        /// <summary>
        /// Updates an existing remote folder system.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="remoteFolderSystem">Remote folder system to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateRemoteFolderSystem", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateRemoteFolderSystemResponse")]
        System.Threading.Tasks.Task UpdateRemoteFolderSystemAsync(string connectionId, JalraRex.Priterel5.RemoteFolderSystemContract remoteFolderSystem);
        
        /// <summary>
        /// Deletes an existing remote folder system.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="remoteFolderSystemId">Remote folder system to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteRemoteFolderSystem", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteRemoteFolderSystemResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/DeleteRemoteFolderSystemServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeleteRemoteFolderSystem(string connectionId, string remoteFolderSystemId);
        
        /// <summary>
        /// Deletes an existing remote folder system.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="remoteFolderSystemId">Remote folder system to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteRemoteFolderSystem", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteRemoteFolderSystemResponse")]
        System.Threading.Tasks.Task DeleteRemoteFolderSystemAsync(string connectionId, string remoteFolderSystemId);
        
        /// <summary>
        /// Creates a new property filler.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyFiller">Property filler to create.</param>
        /// <returns>
        /// The "Id" of the newly created property filler.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreatePropertyFiller", ReplyAction="http://www.priterel.com/InfoShare/Common/CreatePropertyFillerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/CreatePropertyFillerServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string CreatePropertyFiller(string connectionId, JalraRex.Priterel5.PropertyFillerContract propertyFiller);
        
        /// <summary>
        /// Creates a new property filler.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyFiller">Property filler to create.</param>
        /// <returns>
        /// The "Id" of the newly created property filler.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreatePropertyFiller", ReplyAction="http://www.priterel.com/InfoShare/Common/CreatePropertyFillerResponse")]
        System.Threading.Tasks.Task<string> CreatePropertyFillerAsync(string connectionId, JalraRex.Priterel5.PropertyFillerContract propertyFiller);
        
        /// <summary>
        /// Updates an existing property filler.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyFiller">Property filler to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdatePropertyFiller", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdatePropertyFillerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdatePropertyFillerServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdatePropertyFiller(string connectionId, JalraRex.Priterel5.PropertyFillerContract propertyFiller);
        
        /// <summary>
        /// Updates an existing property Filler.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyFiller">Property filler to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdatePropertyFiller", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdatePropertyFillerResponse")]
        System.Threading.Tasks.Task UpdatePropertyFillerAsync(string connectionId, JalraRex.Priterel5.PropertyFillerContract propertyFiller);
        
        /// <summary>
        /// Deletes an existing property filler.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyFillerId">Property filler to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeletePropertyFiller", ReplyAction="http://www.priterel.com/InfoShare/Common/DeletePropertyFillerResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/DeletePropertyFillerServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeletePropertyFiller(string connectionId, string propertyFillerId);
        
        /// <summary>
        /// Deletes an existing property Filler.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyFillerId">Property filler to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeletePropertyFiller", ReplyAction="http://www.priterel.com/InfoShare/Common/DeletePropertyFillerResponse")]
        System.Threading.Tasks.Task DeletePropertyFillerAsync(string connectionId, string propertyFillerId);
        
        /// <summary>
        /// Deletes an existing "process template".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="processTemplateId">"ProcessTemplate " to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteProcessTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteProcessTemplateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/DeleteProcessTemplateServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeleteProcessTemplate(string connectionId, string processTemplateId);
        
        /// <summary>
        /// Deletes an existing "process template".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="processTemplateId">"ProcessTemplate " to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteProcessTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteProcessTemplateResponse")]
        System.Threading.Tasks.Task DeleteProcessTemplateAsync(string connectionId, string processTemplateId);
        
        /// <summary>
        /// Creates a new "process template".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="processTemplate">"ProcessTemplate " to create.</param>
        /// <returns>
        /// The "Id" of the newly created "ProcessTemplate ".
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateProcessTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateProcessTemplateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/CreateProcessTemplateServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string CreateProcessTemplate(string connectionId, JalraRex.Priterel5.ProcessTemplateContract processTemplate);
        
        /// <summary>
        /// Creates a new "process template".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="processTemplate">"ProcessTemplate " to create.</param>
        /// <returns>
        /// The "Id" of the newly created "ProcessTemplate ".
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateProcessTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateProcessTemplateResponse")]
        System.Threading.Tasks.Task<string> CreateProcessTemplateAsync(string connectionId, JalraRex.Priterel5.ProcessTemplateContract processTemplate);
        
        /// <summary>
        /// Updates an existing "proces template".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="processTemplate">"ProcessTemplate " to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateProcessTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateProcessTemplateResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateProcessTemplateServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateProcessTemplate(string connectionId, JalraRex.Priterel5.ProcessTemplateContract processTemplate);
        
        /// <summary>
        /// Updates an existing "proces template".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="processTemplate">"ProcessTemplate " to update.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateProcessTemplate", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateProcessTemplateResponse")]
        System.Threading.Tasks.Task UpdateProcessTemplateAsync(string connectionId, JalraRex.Priterel5.ProcessTemplateContract processTemplate);
        
        /// <summary>
        /// Gets the number of user log items of a specific user.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="userId">"Id" of the user for which the log items should be counted</param>
        /// <returns>
        /// Number of log items of the specific user.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetUserLogItemsCount", ReplyAction="http://www.priterel.com/InfoShare/Common/GetUserLogItemsCountResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetUserLogItemsCountServiceExceptionFau" +
            "lt", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        int GetUserLogItemsCount(string connectionId, string userId);
        
        /// <summary>
        /// Gets the number of user log items of a specific user.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="userId">"Id" of the user for which the log items should be counted</param>
        /// <returns>
        /// Number of log items of the specific user.
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetUserLogItemsCount", ReplyAction="http://www.priterel.com/InfoShare/Common/GetUserLogItemsCountResponse")]
        System.Threading.Tasks.Task<int> GetUserLogItemsCountAsync(string connectionId, string userId);
        
        /// <summary>
        /// Gets a list of user log entries for a specific user.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="userId">"Id" of the user for which the log items should be returned.</param>
        /// <param name="startIndex">
        /// Start index of the returned items.
        /// </param>
        /// <param name="endIndex">
        /// End index of the returned items.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetUserLogEntries", ReplyAction="http://www.priterel.com/InfoShare/Common/GetUserLogEntriesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetUserLogEntriesServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.UserLogEntryContract[] GetUserLogEntries(string connectionId, string userId, int startIndex, int endIndex);
        
        /// <summary>
        /// Gets a list of user log entries for a specific user.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="userId">"Id" of the user for which the log items should be returned.</param>
        /// <param name="startIndex">
        /// Start index of the returned items.
        /// </param>
        /// <param name="endIndex">
        /// End index of the returned items.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetUserLogEntries", ReplyAction="http://www.priterel.com/InfoShare/Common/GetUserLogEntriesResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.UserLogEntryContract[]> GetUserLogEntriesAsync(string connectionId, string userId, int startIndex, int endIndex);
        
        /// <summary>
        /// Gets the user settings of a specific user.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="userId">
        /// "Id" of the user for which the settings should be returned.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetUserSettings", ReplyAction="http://www.priterel.com/InfoShare/Common/GetUserSettingsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetUserSettingsServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.UserSettingsContract GetUserSettings(string connectionId, string userId);
        
        /// <summary>
        /// Gets the user settings of a specific user.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="userId">
        /// "Id" of the user for which the settings should be returned.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetUserSettings", ReplyAction="http://www.priterel.com/InfoShare/Common/GetUserSettingsResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.UserSettingsContract> GetUserSettingsAsync(string connectionId, string userId);
        
        /// <summary>
        /// Updates the user settings of a specific user.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="userId">"Id" of the user for which the settings should be updated.</param>
        /// <param name="newUserSettings">New user settings for the selected user.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateUserSettings", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateUserSettingsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateUserSettingsServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateUserSettings(string connectionId, string userId, JalraRex.Priterel5.UserSettingsContract newUserSettings);
        
        /// <summary>
        /// Updates the user settings of a specific user.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="userId">"Id" of the user for which the settings should be updated.</param>
        /// <param name="newUserSettings">New user settings for the selected user.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateUserSettings", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateUserSettingsResponse")]
        System.Threading.Tasks.Task UpdateUserSettingsAsync(string connectionId, string userId, JalraRex.Priterel5.UserSettingsContract newUserSettings);
        
        /// <summary>
        /// Gets the user access rights of a specific user for the backend application.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="userId">
        /// "Id" of the user for which the access rights should be returned.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetUserAdminAccessRights", ReplyAction="http://www.priterel.com/InfoShare/Common/GetUserAdminAccessRightsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetUserAdminAccessRightsServiceExceptionFa" +
            "ult", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string[] GetUserAdminAccessRights(string connectionId, string userId);
        
        /// <summary>
        /// Gets the user access rights of a specific user for the backend application.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="userId">
        /// "Id" of the user for which the access rights should be returned.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetUserAdminAccessRights", ReplyAction="http://www.priterel.com/InfoShare/Common/GetUserAdminAccessRightsResponse")]
        System.Threading.Tasks.Task<string[]> GetUserAdminAccessRightsAsync(string connectionId, string userId);
        
        /// <summary>
        /// Gets the "cloud schema store".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetCloudSchemaStore", ReplyAction="http://www.priterel.com/InfoShare/Common/GetCloudSchemaStoreResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetCloudSchemaStoreServiceExceptionFault" +
            "", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.CloudSchemaStoreContract GetCloudSchemaStore(string connectionId);
        
        /// <summary>
        /// Gets the "cloud schema store".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetCloudSchemaStore", ReplyAction="http://www.priterel.com/InfoShare/Common/GetCloudSchemaStoreResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.CloudSchemaStoreContract> GetCloudSchemaStoreAsync(string connectionId);
        
        /// <summary>
        /// Deletes an existing "Cloud Document Type".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="cloudDocumentTypeId">
        /// "Cloud Document Type" to delete.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteCloudDocumentType", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteCloudDocumentTypeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/DeleteCloudDocumentTypeServiceException" +
            "Fault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeleteCloudDocumentType(string connectionId, string cloudDocumentTypeId);
        
        /// <summary>
        /// Deletes an existing "Cloud Document Type".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="cloudDocumentTypeId">
        /// "Cloud Document Type" to delete.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteCloudDocumentType", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteCloudDocumentTypeResponse")]
        System.Threading.Tasks.Task DeleteCloudDocumentTypeAsync(string connectionId, string cloudDocumentTypeId);
        
        /// <summary>
        /// Updates an existing "Cloud Document Type" definition.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="cloudDocumentType">
        /// "Cloud Document Type" to update.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateCloudDocumentType", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateCloudDocumentTypeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateCloudDocumentTypeServiceException" +
            "Fault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateCloudDocumentType(string connectionId, JalraRex.Priterel5.CloudDocumentTypeContract cloudDocumentType);
        
        /// <summary>
        /// Updates an existing "Cloud Document Type" definition.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="cloudDocumentType">
        /// "Cloud Document Type" to update.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateCloudDocumentType", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateCloudDocumentTypeResponse")]
        System.Threading.Tasks.Task UpdateCloudDocumentTypeAsync(string connectionId, JalraRex.Priterel5.CloudDocumentTypeContract cloudDocumentType);
        
        /// <summary>
        /// Creates a new "Cloud Document Type".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="cloudDocumentType">
        /// "Cloud Document Type" to create.
        /// </param>
        /// <returns>
        /// The "Id" of the newly created "Cloud Document Type".
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateCloudDocumentType", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateCloudDocumentTypeResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/CreateCloudDocumentTypeServiceExce" +
            "ptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault" +
            "")]
        string CreateCloudDocumentType(string connectionId, JalraRex.Priterel5.CloudDocumentTypeContract cloudDocumentType);
        
        /// <summary>
        /// Creates a new "Cloud Document Type".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="cloudDocumentType">
        /// "Cloud Document Type" to create.
        /// </param>
        /// <returns>
        /// The "Id" of the newly created "Cloud Document Type".
        /// </returns>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateCloudDocumentType", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateCloudDocumentTypeResponse")]
        System.Threading.Tasks.Task<string> CreateCloudDocumentTypeAsync(string connectionId, JalraRex.Priterel5.CloudDocumentTypeContract cloudDocumentType);
        
        /// <summary>
        /// Gets the names of all tenants.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetAllTenantNames", ReplyAction="http://www.priterel.com/InfoShare/Common/GetAllTenantNamesResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetAllTenantNamesServiceExceptionFault" +
            "", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string[] GetAllTenantNames();
        
        /// <summary>
        /// Gets the names of all tenants.
        /// </summary>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetAllTenantNames", ReplyAction="http://www.priterel.com/InfoShare/Common/GetAllTenantNamesResponse")]
        System.Threading.Tasks.Task<string[]> GetAllTenantNamesAsync();
        
        /// <summary>
        /// Gets the user configuration as stored on the server
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="configId">
        /// Specifies which configuration has to be returned
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetUserConfigData", ReplyAction="http://www.priterel.com/InfoShare/Common/GetUserConfigDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetUserConfigDataServiceExceptionFault" +
            "", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string GetUserConfigData(string connectionId, string configId);
        
        /// <summary>
        /// Gets the user configuration as stored on the server
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="configId">
        /// Specifies which configuration has to be returned
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetUserConfigData", ReplyAction="http://www.priterel.com/InfoShare/Common/GetUserConfigDataResponse")]
        System.Threading.Tasks.Task<string> GetUserConfigDataAsync(string connectionId, string configId);
        
        /// <summary>
        /// Sets the user configuration on the server.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="configId">
        /// Specifies which configuration has to be set.
        /// </param>
        /// <param name="value">New value of userconfig.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/SetUserConfigData", ReplyAction="http://www.priterel.com/InfoShare/Common/SetUserConfigDataResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/SetUserConfigDataServiceExceptionFault" +
            "", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void SetUserConfigData(string connectionId, string configId, string value);
        
        /// <summary>
        /// Sets the user configuration on the server.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="configId">
        /// Specifies which configuration has to be set.
        /// </param>
        /// <param name="value">New value of userconfig.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/SetUserConfigData", ReplyAction="http://www.priterel.com/InfoShare/Common/SetUserConfigDataResponse")]
        System.Threading.Tasks.Task SetUserConfigDataAsync(string connectionId, string configId, string value);
        
        /// <summary>
        /// Gets the "SAP schema store".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetSAPSchemaStore", ReplyAction="http://www.priterel.com/InfoShare/Common/GetSAPSchemaStoreResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetSAPSchemaStoreServiceExceptionFault" +
            "", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.SAPConfigContract GetSAPSchemaStore(string connectionId);
        
        /// <summary>
        /// Gets the "SAP schema store".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetSAPSchemaStore", ReplyAction="http://www.priterel.com/InfoShare/Common/GetSAPSchemaStoreResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.SAPConfigContract> GetSAPSchemaStoreAsync(string connectionId);
        
        /// <summary>
        /// Updates the "SAP schema store".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="sapSchemaStore">
        /// "SAP schema store" to update.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateSAPSchemaStore", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateSAPSchemaStoreResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateSAPSchemaStoreServiceExceptionFault" +
            "", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void UpdateSAPSchemaStore(string connectionId, JalraRex.Priterel5.SAPConfigContract sapSchemaStore);
        
        /// <summary>
        /// Updates the "SAP schema store".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="sapSchemaStore">
        /// "SAP schema store" to update.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateSAPSchemaStore", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateSAPSchemaStoreResponse")]
        System.Threading.Tasks.Task UpdateSAPSchemaStoreAsync(string connectionId, JalraRex.Priterel5.SAPConfigContract sapSchemaStore);
        
        /// <summary>
        /// Allows the currently logged in user to alter his own password.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="oldPasswordHashed">Current password hash of the user.</param>
        /// <param name="newPasswordHashed">New password hash for the user.</param>
        /// <remarks>
        /// The method behavior depends on password configuration active.
        /// </remarks>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/SetPasswordHash", ReplyAction="http://www.priterel.com/InfoShare/Common/SetPasswordHashResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/SetPasswordHashServiceExceptionFault" +
            "", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void SetPasswordHash(string connectionId, string oldPasswordHashed, string newPasswordHashed);
        
        /// <summary>
        /// Allows the currently logged in user to alter his own password.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="oldPasswordHashed">Current password hash of the user.</param>
        /// <param name="newPasswordHashed">New password hash for the user.</param>
        /// <remarks>
        /// The method behavior depends on password configuration active.
        /// </remarks>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/SetPasswordHash", ReplyAction="http://www.priterel.com/InfoShare/Common/SetPasswordHashResponse")]
        System.Threading.Tasks.Task SetPasswordHashAsync(string connectionId, string oldPasswordHashed, string newPasswordHashed);
        
        /// <summary>
        /// A "global" user with password "grant rights" can set the password for a selected user.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="userId">
        /// "Id" of the user of which the password should be altered.
        /// </param>
        /// <param name="newPasswordHashed">New password hash for the user.</param>
        /// <remarks>
        /// The method behavior depends on password configuration active.
        /// </remarks>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/SetUserPasswordHashed", ReplyAction="http://www.priterel.com/InfoShare/Common/SetUserPasswordHashedResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/SetUserPasswordHashedServiceExcepti" +
            "onFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault"+
            "")]
        void SetUserPasswordHashed(string connectionId, string userId, string newPasswordHashed);
        
        /// <summary>
        /// A "global" user with password "grant rights" can set the password for a selected user.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="userId">
        /// "Id" of the user of which the password should be altered.
        /// </param>
        /// <param name="newPasswordHashed">New password hash for the user.</param>
        /// <remarks>
        /// The method behavior depends on password configuration active.
        /// </remarks>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/SetUserPasswordHashed", ReplyAction="http://www.priterel.com/InfoShare/Common/SetUserPasswordHashedResponse")]
        System.Threading.Tasks.Task SetUserPasswordHashedAsync(string connectionId, string userId, string newPasswordHashed);
        
        /// <summary>
        /// Gets a "propsal" of property value (used for autocomplete).
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyTypeId">
        /// "Id" of the property type for which to get the proposal.
        /// </param>
        /// <param name="inputValue">Beginning of the value the proposal is wanted for.</param>
        /// <param name="maxCount">Maxiumu count of the returned values.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetPropertyTypeProposal", ReplyAction="http://www.priterel.com/InfoShare/Common/GetPropertyTypeProposalResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetPropertyTypeProposalServiceException" +
            "Fault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        string[] GetPropertyTypeProposal(string connectionId, string propertyTypeId, string inputValue, int maxCount);
        
        /// <summary>
        /// Gets a "propsal" of property value (used for autocomplete).
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="propertyTypeId">
        /// "Id" of the property type for which to get the proposal.
        /// </param>
        /// <param name="inputValue">Beginning of the value the proposal is wanted for.</param>
        /// <param name="maxCount">Maxiumu count of the returned values.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetPropertyTypeProposal", ReplyAction="http://www.priterel.com/InfoShare/Common/GetPropertyTypeProposalResponse")]
        System.Threading.Tasks.Task<string[]> GetPropertyTypeProposalAsync(string connectionId, string propertyTypeId, string inputValue, int maxCount);
        
        /// <summary>
        /// Gets all "security definitions".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetSecurityConfigDefinitions", ReplyAction="http://www.priterel.com/InfoShare/Common/GetSecurityConfigDefinitionsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetSecurityConfigDefinitionsServiceE" +
            "xceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault" +
            "")]
        JalraRex.Priterel5.SecurityConfigDefinitionContract[] GetSecurityConfigDefinitions(string connectionId);
        
        /// <summary>
        /// Gets all "security definitions".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetSecurityConfigDefinitions", ReplyAction="http://www.priterel.com/InfoShare/Common/GetSecurityConfigDefinitionsResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.SecurityConfigDefinitionContract[]> GetSecurityConfigDefinitionsAsync(string connectionId);
        
        /// <summary>
        /// Creates a new "security config definition".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="securityConfigDefinition">
        /// "Security config definition"  to create.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateSecurityConfigDefinition", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateSecurityConfigDefinitionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/CreateSecurityConfigDefinitionServi" +
            "ceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        string CreateSecurityConfigDefinition(string connectionId, JalraRex.Priterel5.SecurityConfigDefinitionContract securityConfigDefinition);
        
        /// <summary>
        /// Creates a new "security config definition".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="securityConfigDefinition">
        /// "Security config definition"  to create.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/CreateSecurityConfigDefinition", ReplyAction="http://www.priterel.com/InfoShare/Common/CreateSecurityConfigDefinitionResponse")]
        System.Threading.Tasks.Task<string> CreateSecurityConfigDefinitionAsync(string connectionId, JalraRex.Priterel5.SecurityConfigDefinitionContract securityConfigDefinition);
        
        /// <summary>
        /// Updates an existing "security config definition".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="securityConfigDefinition">
        /// "Security config definition" to update.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateSecurityConfigDefinition", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateSecurityConfigDefinitionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateSecurityConfigDefinitionServi" +
            "ceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void UpdateSecurityConfigDefinition(string connectionId, JalraRex.Priterel5.SecurityConfigDefinitionContract securityConfigDefinition);
        
        /// <summary>
        /// Updates an existing "security config definition".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="securityConfigDefinition">
        /// "Security config definition" to update.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateSecurityConfigDefinition", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateSecurityConfigDefinitionResponse")]
        System.Threading.Tasks.Task UpdateSecurityConfigDefinitionAsync(string connectionId, JalraRex.Priterel5.SecurityConfigDefinitionContract securityConfigDefinition);
        
        /// <summary>
        /// Deletes an existing "security config definition".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="securityConfigDefinitionId">
        /// "Security config definition" to delete.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteSecurityConfigDefinition", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteSecurityConfigDefinitionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/DeleteSecurityConfigDefinitionServic" +
            "eExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fau" +
            "lt")]
        void DeleteSecurityConfigDefinition(string connectionId, string securityConfigDefinitionId);
        
        /// <summary>
        /// Deletes an existing "security config definition".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="securityConfigDefinitionId">
        /// "Security config definition" to delete.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteSecurityConfigDefinition", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteSecurityConfigDefinitionResponse")]
        System.Threading.Tasks.Task DeleteSecurityConfigDefinitionAsync(string connectionId, string securityConfigDefinitionId);
        
        /// <summary>
        /// Gets the global "anntotation settings".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetAnnotationSettingsGlobal", ReplyAction="http://www.priterel.com/InfoShare/Common/GetAnnotationSettingsGlobalResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetAnnotationSettingsGlobalServiceEx" +
            "ceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault" +
            "")]
        JalraRex.Priterel5.AnnotationSettingsContract GetAnnotationSettingsGlobal(string connectionId);
        
        /// <summary>
        /// Gets the global "anntotation settings".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetAnnotationSettingsGlobal", ReplyAction="http://www.priterel.com/InfoShare/Common/GetAnnotationSettingsGlobalResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.AnnotationSettingsContract> GetAnnotationSettingsGlobalAsync(string connectionId);
        
        /// <summary>
        /// Sets the global "anntotation settings".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="annotationSettings">
        /// Filled "Annotation settings" to set.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/SetAnnotationSettingsGlobal", ReplyAction="http://www.priterel.com/InfoShare/Common/SetAnnotationSettingsGlobalResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/SetAnnotationSettingsGlobalService" +
            "ExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fau" +
            "lt")]
        void SetAnnotationSettingsGlobal(string connectionId, JalraRex.Priterel5.AnnotationSettingsContract annotationSettings);
        
        /// <summary>
        /// Sets the global "anntotation settings".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="annotationSettings">
        /// Filled "Annotation settings" to set.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/SetAnnotationSettingsGlobal", ReplyAction="http://www.priterel.com/InfoShare/Common/SetAnnotationSettingsGlobalResponse")]
        System.Threading.Tasks.Task SetAnnotationSettingsGlobalAsync(string connectionId, JalraRex.Priterel5.AnnotationSettingsContract annotationSettings);
        
        /// <summary>
        /// Gets "anntotation settings" for a specific user.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="userId">
        /// "Id" of the user for which the settings should be returned.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetAnnotationSettingsForUser", ReplyAction="http://www.priterel.com/InfoShare/Common/GetAnnotationSettingsForUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetAnnotationSettingsForUserServic" +
            "eExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fau" +
            "lt")]
        JalraRex.Priterel5.AnnotationSettingsContract GetAnnotationSettingsForUser(string connectionId, string userId);
        
        /// <summary>
        /// Gets "anntotation settings" for a specific user.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="userId">
        /// "Id" of the user for which the settings should be returned.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetAnnotationSettingsForUser", ReplyAction="http://www.priterel.com/InfoShare/Common/GetAnnotationSettingsForUserResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.AnnotationSettingsContract> GetAnnotationSettingsForUserAsync(string connectionId, string userId);
        
        /// <summary>
        /// Sets the user specific "anntotation settings".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="userId">
        /// "Id" of the user for which the settings should be returned.
        /// </param>
        /// <param name="annotationSettings">
        /// Filled "Annotation settings" to set.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/SetAnnotationSettingsForUser", ReplyAction="http://www.priterel.com/InfoShare/Common/SetAnnotationSettingsForUserResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/SetAnnotationSettingsForUserServic" +
            "eExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fau" +
            "lt")]
        void SetAnnotationSettingsForUser(string connectionId, string userId, JalraRex.Priterel5.AnnotationSettingsContract annotationSettings);
        
        /// <summary>
        /// Sets the user specific "anntotation settings".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="userId">
        /// "Id" of the user for which the settings should be returned.
        /// </param>
        /// <param name="annotationSettings">
        /// Filled "Annotation settings" to set.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/SetAnnotationSettingsForUser", ReplyAction="http://www.priterel.com/InfoShare/Common/SetAnnotationSettingsForUserResponse")]
        System.Threading.Tasks.Task SetAnnotationSettingsForUserAsync(string connectionId, string userId, JalraRex.Priterel5.AnnotationSettingsContract annotationSettings);
        
        /// <summary>
        /// deletes an existing role.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="roleId">Role to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteRole", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteRoleResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/DeleteRoleServiceExceptionFault" +
            "", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        void DeleteRole(string connectionId, string roleId);
        
        /// <summary>
        /// deletes an existing role.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="roleId">Role to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteRole", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteRoleResponse")]
        System.Threading.Tasks.Task DeleteRoleAsync(string connectionId, string roleId);
        
        /// <summary>
        /// Exports the "configuration".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/ExportConfiguration", ReplyAction="http://www.priterel.com/InfoShare/Common/ExportConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/ExportConfigurationServiceEx" +
            "ceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault" +
            "")]
        byte[] ExportConfiguration(string connectionId);
        
        /// <summary>
        /// Exports the "configuration".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/ExportConfiguration", ReplyAction="http://www.priterel.com/InfoShare/Common/ExportConfigurationResponse")]
        System.Threading.Tasks.Task<byte[]> ExportConfigurationAsync(string connectionId);
        
        /// <summary>
        /// Imports the "configuration".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="zipFile">"Zip Archive"  to import.</param>
        /// <param name="importParameter">"Import parameter" to use.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/ImportConfiguration", ReplyAction="http://www.priterel.com/InfoShare/Common/ImportConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/ImportConfigurationServiceEx" +
            "ceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault" +
            "")]
        void ImportConfiguration(string connectionId, byte[] zipFile, JalraRex.Priterel5.ImportParameterContract importParameter);
        
        /// <summary>
        /// Imports the "configuration".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="zipFile">"Zip Archive"  to import.</param>
        /// <param name="importParameter">"Import parameter" to use.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/ImportConfiguration", ReplyAction="http://www.priterel.com/InfoShare/Common/ImportConfigurationResponse")]
        System.Threading.Tasks.Task ImportConfigurationAsync(string connectionId, byte[] zipFile, JalraRex.Priterel5.ImportParameterContract importParameter);
        
        /// <summary>
        /// Gets a list of all the "statistik counter".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetStatisticCounterConfiguration", ReplyAction="http://www.priterel.com/InfoShare/Common/GetStatisticCounterConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetStatisticCounterConfigurationServ" +
            "iceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        JalraRex.Priterel5.StatisticCounterConfigurationContract[] GetStatisticCounterConfiguration(string connectionId);
        
        /// <summary>
        /// Gets a list of all the "statistik counter".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetStatisticCounterConfiguration", ReplyAction="http://www.priterel.com/InfoShare/Common/GetStatisticCounterConfigurationResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.StatisticCounterConfigurationContract[]> GetStatisticCounterConfigurationAsync(string connectionId);
        
        /// <summary>
        /// Updates a "statistik counter".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="configuration">
        /// "Statistik counter"-Configuration to set.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateStatisticCounterConfiguration", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateStatisticCounterConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateStatisticCounterConfigurationSer" +
            "viceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void UpdateStatisticCounterConfiguration(string connectionId, JalraRex.Priterel5.StatisticCounterConfigurationContract configuration);
        
        /// <summary>
        /// Updates a "statistik counter".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="configuration">
        /// "Statistik counter"-Configuration to set.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateStatisticCounterConfiguration", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateStatisticCounterConfigurationResponse")]
        System.Threading.Tasks.Task UpdateStatisticCounterConfigurationAsync(string connectionId, JalraRex.Priterel5.StatisticCounterConfigurationContract configuration);
        
        /// <summary>
        /// Deletes a "statistik counter".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="id">Id of the counter to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteStatisticCounterConfiguration", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteStatisticCounterConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/DeleteStatisticCounterConfigurationSer" +
            "viceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void DeleteStatisticCounterConfiguration(string connectionId, long id);
        
        /// <summary>
        /// Deletes a "statistik counter".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="id">Id of the counter to delete.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteStatisticCounterConfiguration", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteStatisticCounterConfigurationResponse")]
        System.Threading.Tasks.Task DeleteStatisticCounterConfigurationAsync(string connectionId, long id);
        
        /// <summary>
        /// Gets a "statistik counter".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="statisticCounterFilter">Filter criteria to use.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetStatisticCounter", ReplyAction="http://www.priterel.com/InfoShare/Common/GetStatisticCounterResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetStatisticCounterServiceEx" +
            "ceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault" +
            "")]
        JalraRex.Priterel5.StatisticCounterItemContract[] GetStatisticCounter(string connectionId, JalraRex.Priterel5.StatisticCounterFilterContract statisticCounterFilter);
        
        /// <summary>
        /// Gets a "statistik counter".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="statisticCounterFilter">Filter criteria to use.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetStatisticCounter", ReplyAction="http://www.priterel.com/InfoShare/Common/GetStatisticCounterResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.StatisticCounterItemContract[]> GetStatisticCounterAsync(string connectionId, JalraRex.Priterel5.StatisticCounterFilterContract statisticCounterFilter);
        
        /// <summary>
        /// Deletes a "statistik counter".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="statisticCounterFilter">Filter criteria to use.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteStatisticCounterItems", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteStatisticCounterItemsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/DeleteStatisticCounterItemsSer" +
            "viceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fa" +
            "ult")]
        void DeleteStatisticCounterItems(string connectionId, JalraRex.Priterel5.StatisticCounterFilterContract statisticCounterFilter);
        
        /// <summary>
        /// Deletes a "statistik counter".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="statisticCounterFilter">Filter criteria to use.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/DeleteStatisticCounterItems", ReplyAction="http://www.priterel.com/InfoShare/Common/DeleteStatisticCounterItemsResponse")]
        System.Threading.Tasks.Task DeleteStatisticCounterItemsAsync(string connectionId, JalraRex.Priterel5.StatisticCounterFilterContract statisticCounterFilter);
        
        /// <summary>
        /// Gets a list of all the "statistik counter description".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetStatisticCounterDescription", ReplyAction="http://www.priterel.com/InfoShare/Common/GetStatisticCounterDescriptionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetStatisticCounterDescription" +
            "ServiceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Servic" +
            "e.Fault")]
        JalraRex.Priterel5.StatisticCounterDescriptionContract[] GetStatisticCounterDescription(string connectionId);
        
        /// <summary>
        /// Gets a list of all the "statistik counter description".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetStatisticCounterDescription", ReplyAction="http://www.priterel.com/InfoShare/Common/GetStatisticCounterDescriptionResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.StatisticCounterDescriptionContract[]> GetStatisticCounterDescriptionAsync(string connectionId);
        
        /// <summary>
        /// Gets the audit configuration.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetAuditConfiguration", ReplyAction="http://www.priterel.com/InfoShare/Common/GetAuditConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetAuditConfigurationServiceE" +
            "xceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fau" +
            "lt")]
        JalraRex.Priterel5.AuditConfigurationContract GetAuditConfiguration(string connectionId);
        
        /// <summary>
        /// Gets the audit configuration.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetAuditConfiguration", ReplyAction="http://www.priterel.com/InfoShare/Common/GetAuditConfigurationResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.AuditConfigurationContract> GetAuditConfigurationAsync(string connectionId);
        
        /// <summary>
        /// Sets the audit configuration.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="auditConfiguration">
        /// "Audit configuration" to set.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/SetAuditConfiguration", ReplyAction="http://www.priterel.com/InfoShare/Common/SetAuditConfigurationResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/SetAuditConfigurationService" +
            "ExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fau" +
            "lt")]
        void SetAuditConfiguration(string connectionId, JalraRex.Priterel5.AuditConfigurationContract auditConfiguration);
        
        /// <summary>
        /// Sets the audit configuration.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="auditConfiguration">
        /// "Audit configuration" to set.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/SetAuditConfiguration", ReplyAction="http://www.priterel.com/InfoShare/Common/SetAuditConfigurationResponse")]
        System.Threading.Tasks.Task SetAuditConfigurationAsync(string connectionId, JalraRex.Priterel5.AuditConfigurationContract auditConfiguration);
        
        /// <summary>
        /// Gets the Workspace.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="preLoadOptions">
        /// "Pre load options" to use.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetWorkspace", ReplyAction="http://www.priterel.com/InfoShare/Common/GetWorkspaceResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetWorkspaceServiceExceptio" +
            "nFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fault")]
        JalraRex.Priterel5.WorkspaceContract GetWorkspace(string connectionId, JalraRex.Priterel5.WorkspacePreloadOptionsContract preLoadOptions);
        
        /// <summary>
        /// Gets the Workspace.
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="preLoadOptions">
        /// "Pre load options" to use.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetWorkspace", ReplyAction="http://www.priterel.com/InfoShare/Common/GetWorkspaceResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.WorkspaceContract> GetWorkspaceAsync(string connectionId, JalraRex.Priterel5.WorkspacePreloadOptionsContract preLoadOptions);
        
        /// <summary>
        /// Gets the "advanced process store".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetAdvancedProcessStore", ReplyAction="http://www.priterel.com/InfoShare/Common/GetAdvancedProcessStoreResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetAdvancedProcessStoreSe" +
            "rviceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Servic" +
            "e.Fault")]
        JalraRex.Priterel5.AdvancedProcessStoreContract GetAdvancedProcessStore(string connectionId);
        
        /// <summary>
        /// Gets the "advanced process store".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetAdvancedProcessStore", ReplyAction="http://www.priterel.com/InfoShare/Common/GetAdvancedProcessStoreResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.AdvancedProcessStoreContract> GetAdvancedProcessStoreAsync(string connectionId);
        
        /// <summary>
        /// Updates the "advanced process store".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="advancedProcessStore">
        /// "Advanced process store" to update.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateAdvancedProcessStore", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateAdvancedProcessStoreResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateAdvancedProcessStoreS" +
            "erviceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Servi" +
            "ce.Fault")]
        void UpdateAdvancedProcessStore(string connectionId, JalraRex.Priterel5.AdvancedProcessStoreContract advancedProcessStore);
        
        /// <summary>
        /// Updates the "advanced process store".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="advancedProcessStore">
        /// "Advanced process store" to update.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateAdvancedProcessStore", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateAdvancedProcessStoreResponse")]
        System.Threading.Tasks.Task UpdateAdvancedProcessStoreAsync(string connectionId, JalraRex.Priterel5.AdvancedProcessStoreContract advancedProcessStore);
        
        /// <summary>
        /// Gets the current "Workspace Session Counts".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetWorkspaceSessionCounts", ReplyAction="http://www.priterel.com/InfoShare/Common/GetWorkspaceSessionCountsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetWorkspaceSessionCountsSe" +
            "rviceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Servic" +
            "e.Fault")]
        JalraRex.Priterel5.WorkspaceSessionCountsContract GetWorkspaceSessionCounts(string connectionId);
        
        /// <summary>
        /// Gets the current "Workspace Session Counts".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetWorkspaceSessionCounts", ReplyAction="http://www.priterel.com/InfoShare/Common/GetWorkspaceSessionCountsResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.WorkspaceSessionCountsContract> GetWorkspaceSessionCountsAsync(string connectionId);
        
        /// <summary>
        /// Updates the "blob settings store".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="blobSettings">
        /// "Blob settings store" to update.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateBlobSettingsStore", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateBlobSettingsStoreResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/UpdateBlobSettingsStoreSer" +
            "viceExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Servic" +
            "e.Fault")]
        void UpdateBlobSettingsStore(string connectionId, JalraRex.Priterel5.BlobSettingsStoreContract blobSettings);
        
        /// <summary>
        /// Updates the "blob settings store".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        /// <param name="blobSettings">
        /// "Blob settings store" to update.
        /// </param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/UpdateBlobSettingsStore", ReplyAction="http://www.priterel.com/InfoShare/Common/UpdateBlobSettingsStoreResponse")]
        System.Threading.Tasks.Task UpdateBlobSettingsStoreAsync(string connectionId, JalraRex.Priterel5.BlobSettingsStoreContract blobSettings);
        
        /// <summary>
        /// Gets the "blob settings store".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetBlobSettingsStore", ReplyAction="http://www.priterel.com/InfoShare/Common/GetBlobSettingsStoreResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(JalraRex.Priterel5.ServiceException), Action="http://www.priterel.com/InfoShare/Common/GetBlobSettingsStoreService" +
            "ExceptionFault", Name="ServiceException", Namespace="http://schemas.datacontract.org/2004/07/Com.Priterel.Dcis.SubSystem.Service.Fau" +
            "lt")]
        JalraRex.Priterel5.BlobSettingsStoreContract GetBlobSettingsStore(string connectionId);
        
        /// <summary>
        /// Gets the "blob settings store".
        /// </summary>
        /// <param name="connectionId">Unique connection ID for Priterel.net 5.</param>
        [System.ServiceModel.OperationContractAttribute(Action="http://www.priterel.com/InfoShare/Common/GetBlobSettingsStore", ReplyAction="http://www.priterel.com/InfoShare/Common/GetBlobSettingsStoreResponse")]
        System.Threading.Tasks.Task<JalraRex.Priterel5.BlobSettingsStoreContract> GetBlobSettingsStoreAsync(string connectionId);
    }
}
