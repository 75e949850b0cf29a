namespace JalraRex.Priterel5
{
    using System.Diagnostics;
    using System.ServiceModel;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class CommonClient : System.ServiceModel.ClientBase<JalraRex.Priterel5.Common>, JalraRex.Priterel5.Common
    {
        
        public CommonClient()
        {
        }
        
        public CommonClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public CommonClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public CommonClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public CommonClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        public InfoStoreContract[] GetInfoStores(string connectionId)
        {
            return base.Channel.GetInfoStores(connectionId);
        }
        
        public System.Threading.Tasks.Task<InfoStoreContract[]> GetInfoStoresAsync(string connectionId)
        {
            return base.Channel.GetInfoStoresAsync(connectionId);
        }
        
        public SchemaStoreContract GetSchemaStore(string connectionId)
        {
            return base.Channel.GetSchemaStore(connectionId);
        }
        
        public System.Threading.Tasks.Task<SchemaStoreContract> GetSchemaStoreAsync(string connectionId)
        {
            return base.Channel.GetSchemaStoreAsync(connectionId);
        }
        
        public UserStoreContract GetUserStore(string connectionId)
        {
            return base.Channel.GetUserStore(connectionId);
        }
        
        public System.Threading.Tasks.Task<UserStoreContract> GetUserStoreAsync(string connectionId)
        {
            return base.Channel.GetUserStoreAsync(connectionId);
        }
        
        public SecurityStoreContract GetSecurityStore(string connectionId)
        {
            return base.Channel.GetSecurityStore(connectionId);
        }
        
        public System.Threading.Tasks.Task<SecurityStoreContract> GetSecurityStoreAsync(string connectionId)
        {
            return base.Channel.GetSecurityStoreAsync(connectionId);
        }
        
        public BlobStoreProviderContract[] GetBlobStoreProviders(string connectionId)
        {
            return base.Channel.GetBlobStoreProviders(connectionId);
        }
        
        public System.Threading.Tasks.Task<BlobStoreProviderContract[]> GetBlobStoreProvidersAsync(string connectionId)
        {
            return base.Channel.GetBlobStoreProvidersAsync(connectionId);
        }
        
        public string CreateUser(string connectionId, UserContract user, string password)
        {
            return base.Channel.CreateUser(connectionId, user, password);
        }
        
        public System.Threading.Tasks.Task<string> CreateUserAsync(string connectionId, UserContract user, string password)
        {
            return base.Channel.CreateUserAsync(connectionId, user, password);
        }
        
        public void UpdateUser(string connectionId, UserContract user)
        {
            base.Channel.UpdateUser(connectionId, user);
        }
        
        public System.Threading.Tasks.Task UpdateUserAsync(string connectionId, UserContract user)
        {
            return base.Channel.UpdateUserAsync(connectionId, user);
        }
        
        public string CreateGroup(string connectionId, GroupContract group)
        {
            return base.Channel.CreateGroup(connectionId, group);
        }
        
        public System.Threading.Tasks.Task<string> CreateGroupAsync(string connectionId, GroupContract group)
        {
            return base.Channel.CreateGroupAsync(connectionId, group);
        }
        
        public void UpdateGroup(string connectionId, GroupContract group)
        {
            base.Channel.UpdateGroup(connectionId, group);
        }
        
        public System.Threading.Tasks.Task UpdateGroupAsync(string connectionId, GroupContract group)
        {
            return base.Channel.UpdateGroupAsync(connectionId, group);
        }
        
        public void DeleteGroup(string connectionId, string groupId)
        {
            base.Channel.DeleteGroup(connectionId, groupId);
        }
        
        public System.Threading.Tasks.Task DeleteGroupAsync(string connectionId, string groupId)
        {
            return base.Channel.DeleteGroupAsync(connectionId, groupId);
        }
        
        public void UpdatePasswordConfiguration(string connectionId, PasswordConfigurationContract passwordConfiguration)
        {
            base.Channel.UpdatePasswordConfiguration(connectionId, passwordConfiguration);
        }
        
        public System.Threading.Tasks.Task UpdatePasswordConfigurationAsync(string connectionId, PasswordConfigurationContract passwordConfiguration)
        {
            return base.Channel.UpdatePasswordConfigurationAsync(connectionId, passwordConfiguration);
        }
        
        public void SetUserPassword(string connectionId, string userId, string newPassword)
        {
            base.Channel.SetUserPassword(connectionId, userId, newPassword);
        }
        
        public System.Threading.Tasks.Task SetUserPasswordAsync(string connectionId, string userId, string newPassword)
        {
            return base.Channel.SetUserPasswordAsync(connectionId, userId, newPassword);
        }
        
        public void SetPassword(string connectionId, string oldPassword, string newPassword)
        {
            base.Channel.SetPassword(connectionId, oldPassword, newPassword);
        }
        
        public System.Threading.Tasks.Task SetPasswordAsync(string connectionId, string oldPassword, string newPassword)
        {
            return base.Channel.SetPasswordAsync(connectionId, oldPassword, newPassword);
        }
        
        public string CreateProtectionDomain(string connectionId, ProtectionDomainContract protectionDomain)
        {
            return base.Channel.CreateProtectionDomain(connectionId, protectionDomain);
        }
        
        public System.Threading.Tasks.Task<string> CreateProtectionDomainAsync(string connectionId, ProtectionDomainContract protectionDomain)
        {
            return base.Channel.CreateProtectionDomainAsync(connectionId, protectionDomain);
        }
        
        public void DeleteProtectionDomain(string connectionId, string protectionDomainId)
        {
            base.Channel.DeleteProtectionDomain(connectionId, protectionDomainId);
        }
        
        public System.Threading.Tasks.Task DeleteProtectionDomainAsync(string connectionId, string protectionDomainId)
        {
            return base.Channel.DeleteProtectionDomainAsync(connectionId, protectionDomainId);
        }
        
        public void UpdateProtectionDomain(string connectionId, ProtectionDomainContract protectionDomain)
        {
            base.Channel.UpdateProtectionDomain(connectionId, protectionDomain);
        }
        
        public System.Threading.Tasks.Task UpdateProtectionDomainAsync(string connectionId, ProtectionDomainContract protectionDomain)
        {
            return base.Channel.UpdateProtectionDomainAsync(connectionId, protectionDomain);
        }
        
        public string CreateRole(string connectionId, RoleContract role)
        {
            return base.Channel.CreateRole(connectionId, role);
        }
        
        public System.Threading.Tasks.Task<string> CreateRoleAsync(string connectionId, RoleContract role)
        {
            return base.Channel.CreateRoleAsync(connectionId, role);
        }
        
        public void UpdateRole(string connectionId, RoleContract role)
        {
            base.Channel.UpdateRole(connectionId, role);
        }
        
        public System.Threading.Tasks.Task UpdateRoleAsync(string connectionId, RoleContract role)
        {
            return base.Channel.UpdateRoleAsync(connectionId, role);
        }
        
        public string CreateInfoStore(string connectionId, InfoStoreContract infoStore)
        {
            return base.Channel.CreateInfoStore(connectionId, infoStore);
        }
        
        public System.Threading.Tasks.Task<string> CreateInfoStoreAsync(string connectionId, InfoStoreContract infoStore)
        {
            return base.Channel.CreateInfoStoreAsync(connectionId, infoStore);
        }
        
        public void DeleteInfoStore(string connectionId, string infoStoreId)
        {
            base.Channel.DeleteInfoStore(connectionId, infoStoreId);
        }
        
        public System.Threading.Tasks.Task DeleteInfoStoreAsync(string connectionId, string infoStoreId)
        {
            return base.Channel.DeleteInfoStoreAsync(connectionId, infoStoreId);
        }
        
        public void UpdateInfoStore(string connectionId, InfoStoreContract infoStore, bool doNotAttachBlobStoreProvider)
        {
            base.Channel.UpdateInfoStore(connectionId, infoStore, doNotAttachBlobStoreProvider);
        }
        
        public System.Threading.Tasks.Task UpdateInfoStoreAsync(string connectionId, InfoStoreContract infoStore, bool doNotAttachBlobStoreProvider)
        {
            return base.Channel.UpdateInfoStoreAsync(connectionId, infoStore, doNotAttachBlobStoreProvider);
        }
        
        public string CreatePropertyTypeCategory(string connectionId, PropertyTypeCategoryContract propertyTypeCategory)
        {
            return base.Channel.CreatePropertyTypeCategory(connectionId, propertyTypeCategory);
        }
        
        public System.Threading.Tasks.Task<string> CreatePropertyTypeCategoryAsync(string connectionId, PropertyTypeCategoryContract propertyTypeCategory)
        {
            return base.Channel.CreatePropertyTypeCategoryAsync(connectionId, propertyTypeCategory);
        }
        
        public void DeletePropertyTypeCategory(string connectionId, string propertyTypeCategoryId)
        {
            base.Channel.DeletePropertyTypeCategory(connectionId, propertyTypeCategoryId);
        }
        
        public System.Threading.Tasks.Task DeletePropertyTypeCategoryAsync(string connectionId, string propertyTypeCategoryId)
        {
            return base.Channel.DeletePropertyTypeCategoryAsync(connectionId, propertyTypeCategoryId);
        }
        
        public void UpdatePropertyTypeCategory(string connectionId, PropertyTypeCategoryContract propertyTypeCategory)
        {
            base.Channel.UpdatePropertyTypeCategory(connectionId, propertyTypeCategory);
        }
        
        public System.Threading.Tasks.Task UpdatePropertyTypeCategoryAsync(string connectionId, PropertyTypeCategoryContract propertyTypeCategory)
        {
            return base.Channel.UpdatePropertyTypeCategoryAsync(connectionId, propertyTypeCategory);
        }
        
        public string CreatePropertyType(string connectionId, PropertyTypeContract propertyType)
        {
            return base.Channel.CreatePropertyType(connectionId, propertyType);
        }
        
        public System.Threading.Tasks.Task<string> CreatePropertyTypeAsync(string connectionId, PropertyTypeContract propertyType)
        {
            return base.Channel.CreatePropertyTypeAsync(connectionId, propertyType);
        }
        
        public void UpdatePropertyType(string connectionId, PropertyTypeContract propertyType)
        {
            base.Channel.UpdatePropertyType(connectionId, propertyType);
        }
        
        public System.Threading.Tasks.Task UpdatePropertyTypeAsync(string connectionId, PropertyTypeContract propertyType)
        {
            return base.Channel.UpdatePropertyTypeAsync(connectionId, propertyType);
        }
        
        public string CreatePropertyPageTemplate(string connectionId, PropertyPageTemplateContract propertyPageTemplate)
        {
            return base.Channel.CreatePropertyPageTemplate(connectionId, propertyPageTemplate);
        }
        
        public System.Threading.Tasks.Task<string> CreatePropertyPageTemplateAsync(string connectionId, PropertyPageTemplateContract propertyPageTemplate)
        {
            return base.Channel.CreatePropertyPageTemplateAsync(connectionId, propertyPageTemplate);
        }
        
        public void DeletePropertyPageTemplate(string connectionId, string propertyPageTemplateId)
        {
            base.Channel.DeletePropertyPageTemplate(connectionId, propertyPageTemplateId);
        }
        
        public System.Threading.Tasks.Task DeletePropertyPageTemplateAsync(string connectionId, string propertyPageTemplateId)
        {
            return base.Channel.DeletePropertyPageTemplateAsync(connectionId, propertyPageTemplateId);
        }
        
        public void UpdatePropertyPageTemplate(string connectionId, PropertyPageTemplateContract propertyPageTemplate)
        {
            base.Channel.UpdatePropertyPageTemplate(connectionId, propertyPageTemplate);
        }
        
        public System.Threading.Tasks.Task UpdatePropertyPageTemplateAsync(string connectionId, PropertyPageTemplateContract propertyPageTemplate)
        {
            return base.Channel.UpdatePropertyPageTemplateAsync(connectionId, propertyPageTemplate);
        }
        
        public string CreateImportTemplate(string connectionId, ImportTemplateContract importTemplate)
        {
            return base.Channel.CreateImportTemplate(connectionId, importTemplate);
        }
        
        public System.Threading.Tasks.Task<string> CreateImportTemplateAsync(string connectionId, ImportTemplateContract importTemplate)
        {
            return base.Channel.CreateImportTemplateAsync(connectionId, importTemplate);
        }
        
        public void DeleteImportTemplate(string connectionId, string importTemplateId)
        {
            base.Channel.DeleteImportTemplate(connectionId, importTemplateId);
        }
        
        public System.Threading.Tasks.Task DeleteImportTemplateAsync(string connectionId, string importTemplateId)
        {
            return base.Channel.DeleteImportTemplateAsync(connectionId, importTemplateId);
        }
        
        public void UpdateImportTemplate(string connectionId, ImportTemplateContract importTemplate)
        {
            base.Channel.UpdateImportTemplate(connectionId, importTemplate);
        }
        
        public System.Threading.Tasks.Task UpdateImportTemplateAsync(string connectionId, ImportTemplateContract importTemplate)
        {
            return base.Channel.UpdateImportTemplateAsync(connectionId, importTemplate);
        }
        
        public string CreateSigningProfile(string connectionId, SigningProfileContract signingProfile)
        {
            return base.Channel.CreateSigningProfile(connectionId, signingProfile);
        }
        
        public System.Threading.Tasks.Task<string> CreateSigningProfileAsync(string connectionId, SigningProfileContract signingProfile)
        {
            return base.Channel.CreateSigningProfileAsync(connectionId, signingProfile);
        }
        
        public void DeleteSigningProfile(string connectionId, string signingProfileId)
        {
            base.Channel.DeleteSigningProfile(connectionId, signingProfileId);
        }
        
        public System.Threading.Tasks.Task DeleteSigningProfileAsync(string connectionId, string signingProfileId)
        {
            return base.Channel.DeleteSigningProfileAsync(connectionId, signingProfileId);
        }
        
        public void UpdateSigningProfile(string connectionId, SigningProfileContract signingProfile)
        {
            base.Channel.UpdateSigningProfile(connectionId, signingProfile);
        }
        
        public System.Threading.Tasks.Task UpdateSigningProfileAsync(string connectionId, SigningProfileContract signingProfile)
        {
            return base.Channel.UpdateSigningProfileAsync(connectionId, signingProfile);
        }
        
        public string CreateLanguageCode(string connectionId, LanguageCodeContract languageCode)
        {
            return base.Channel.CreateLanguageCode(connectionId, languageCode);
        }
        
        public System.Threading.Tasks.Task<string> CreateLanguageCodeAsync(string connectionId, LanguageCodeContract languageCode)
        {
            return base.Channel.CreateLanguageCodeAsync(connectionId, languageCode);
        }
        
        public void UpdateLanguageCode(string connectionId, LanguageCodeContract languageCode)
        {
            base.Channel.UpdateLanguageCode(connectionId, languageCode);
        }
        
        public System.Threading.Tasks.Task UpdateLanguageCodeAsync(string connectionId, LanguageCodeContract languageCode)
        {
            return base.Channel.UpdateLanguageCodeAsync(connectionId, languageCode);
        }
        
        public void DeleteLanguageCode(string connectionId, string languageCodeId)
        {
            base.Channel.DeleteLanguageCode(connectionId, languageCodeId);
        }
        
        public System.Threading.Tasks.Task DeleteLanguageCodeAsync(string connectionId, string languageCodeId)
        {
            return base.Channel.DeleteLanguageCodeAsync(connectionId, languageCodeId);
        }
        
        public string CreateLifeCycleState(string connectionId, LifeCycleStateContract lifeCycleState)
        {
            return base.Channel.CreateLifeCycleState(connectionId, lifeCycleState);
        }
        
        public System.Threading.Tasks.Task<string> CreateLifeCycleStateAsync(string connectionId, LifeCycleStateContract lifeCycleState)
        {
            return base.Channel.CreateLifeCycleStateAsync(connectionId, lifeCycleState);
        }
        
        public void UpdateLifeCycleState(string connectionId, LifeCycleStateContract lifeCycleState)
        {
            base.Channel.UpdateLifeCycleState(connectionId, lifeCycleState);
        }
        
        public System.Threading.Tasks.Task UpdateLifeCycleStateAsync(string connectionId, LifeCycleStateContract lifeCycleState)
        {
            return base.Channel.UpdateLifeCycleStateAsync(connectionId, lifeCycleState);
        }
        
        public void DeleteLifeCycleState(string connectionId, string lifeCycleStateId)
        {
            base.Channel.DeleteLifeCycleState(connectionId, lifeCycleStateId);
        }
        
        public System.Threading.Tasks.Task DeleteLifeCycleStateAsync(string connectionId, string lifeCycleStateId)
        {
            return base.Channel.DeleteLifeCycleStateAsync(connectionId, lifeCycleStateId);
        }
        
        public string CreateLifeCycleStart(string connectionId, LifeCycleStartContract lifeCycleStart)
        {
            return base.Channel.CreateLifeCycleStart(connectionId, lifeCycleStart);
        }
        
        public System.Threading.Tasks.Task<string> CreateLifeCycleStartAsync(string connectionId, LifeCycleStartContract lifeCycleStart)
        {
            return base.Channel.CreateLifeCycleStartAsync(connectionId, lifeCycleStart);
        }
        
        public void UpdateLifeCycleStart(string connectionId, LifeCycleStartContract lifeCycleStart)
        {
            base.Channel.UpdateLifeCycleStart(connectionId, lifeCycleStart);
        }
        
        public System.Threading.Tasks.Task UpdateLifeCycleStartAsync(string connectionId, LifeCycleStartContract lifeCycleStart)
        {
            return base.Channel.UpdateLifeCycleStartAsync(connectionId, lifeCycleStart);
        }
        
        public void DeleteLifeCycleStart(string connectionId, string lifeCycleStartId)
        {
            base.Channel.DeleteLifeCycleStart(connectionId, lifeCycleStartId);
        }
        
        public System.Threading.Tasks.Task DeleteLifeCycleStartAsync(string connectionId, string lifeCycleStartId)
        {
            return base.Channel.DeleteLifeCycleStartAsync(connectionId, lifeCycleStartId);
        }
        
        public FolderSystemContract[] GetFolderSystems(string connectionId)
        {
            return base.Channel.GetFolderSystems(connectionId);
        }
        
        public System.Threading.Tasks.Task<FolderSystemContract[]> GetFolderSystemsAsync(string connectionId)
        {
            return base.Channel.GetFolderSystemsAsync(connectionId);
        }
        
        public string CreateFolderSystem(string connectionId, FolderSystemContract folderSystem)
        {
            return base.Channel.CreateFolderSystem(connectionId, folderSystem);
        }
        
        public System.Threading.Tasks.Task<string> CreateFolderSystemAsync(string connectionId, FolderSystemContract folderSystem)
        {
            return base.Channel.CreateFolderSystemAsync(connectionId, folderSystem);
        }
        
        public void UpdateFolderSystem(string connectionId, FolderSystemContract folderSystem)
        {
            base.Channel.UpdateFolderSystem(connectionId, folderSystem);
        }
        
        public System.Threading.Tasks.Task UpdateFolderSystemAsync(string connectionId, FolderSystemContract folderSystem)
        {
            return base.Channel.UpdateFolderSystemAsync(connectionId, folderSystem);
        }
        
        public void DeleteFolderSystem(string connectionId, string folderSystemId)
        {
            base.Channel.DeleteFolderSystem(connectionId, folderSystemId);
        }
        
        public System.Threading.Tasks.Task DeleteFolderSystemAsync(string connectionId, string folderSystemId)
        {
            return base.Channel.DeleteFolderSystemAsync(connectionId, folderSystemId);
        }
        
        public SMTPSettingsContract GetSMTPSettings(string connectionId)
        {
            return base.Channel.GetSMTPSettings(connectionId);
        }
        
        public System.Threading.Tasks.Task<SMTPSettingsContract> GetSMTPSettingsAsync(string connectionId)
        {
            return base.Channel.GetSMTPSettingsAsync(connectionId);
        }
        
        public void UpdateSMTPSettings(string connectionId, SMTPSettingsContract smtpSettings)
        {
            base.Channel.UpdateSMTPSettings(connectionId, smtpSettings);
        }
        
        public System.Threading.Tasks.Task UpdateSMTPSettingsAsync(string connectionId, SMTPSettingsContract smtpSettings)
        {
            return base.Channel.UpdateSMTPSettingsAsync(connectionId, smtpSettings);
        }
        
        public string CreateMailTemplate(string connectionId, MailTemplateContract mailTemplate)
        {
            return base.Channel.CreateMailTemplate(connectionId, mailTemplate);
        }
        
        public System.Threading.Tasks.Task<string> CreateMailTemplateAsync(string connectionId, MailTemplateContract mailTemplate)
        {
            return base.Channel.CreateMailTemplateAsync(connectionId, mailTemplate);
        }
        
        public void DeleteMailTemplate(string connectionId, string mailTemplateId)
        {
            base.Channel.DeleteMailTemplate(connectionId, mailTemplateId);
        }
        
        public System.Threading.Tasks.Task DeleteMailTemplateAsync(string connectionId, string mailTemplateId)
        {
            return base.Channel.DeleteMailTemplateAsync(connectionId, mailTemplateId);
        }
        
        public void UpdateMailTemplate(string connectionId, MailTemplateContract mailTemplate)
        {
            base.Channel.UpdateMailTemplate(connectionId, mailTemplate);
        }
        
        public System.Threading.Tasks.Task UpdateMailTemplateAsync(string connectionId, MailTemplateContract mailTemplate)
        {
            return base.Channel.UpdateMailTemplateAsync(connectionId, mailTemplate);
        }
        
        public void SendMail(string connectionId, SendMailParameterContract sendMailParameter)
        {
            base.Channel.SendMail(connectionId, sendMailParameter);
        }
        
        public System.Threading.Tasks.Task SendMailAsync(string connectionId, SendMailParameterContract sendMailParameter)
        {
            return base.Channel.SendMailAsync(connectionId, sendMailParameter);
        }
        
        public void UpdateAbonnementMailTemplateId(string connectionId, string mailTemplateId)
        {
            base.Channel.UpdateAbonnementMailTemplateId(connectionId, mailTemplateId);
        }
        
        public System.Threading.Tasks.Task UpdateAbonnementMailTemplateIdAsync(string connectionId, string mailTemplateId)
        {
            return base.Channel.UpdateAbonnementMailTemplateIdAsync(connectionId, mailTemplateId);
        }
        
        public void UpdateProcessSettings(string connectionId, ProcessSettingsContract processSettings)
        {
            base.Channel.UpdateProcessSettings(connectionId, processSettings);
        }
        
        public System.Threading.Tasks.Task UpdateProcessSettingsAsync(string connectionId, ProcessSettingsContract processSettings)
        {
            return base.Channel.UpdateProcessSettingsAsync(connectionId, processSettings);
        }
        
        public void UpdateGlobalImportSettings(string connectionId, GlobalImportSettingsContract globalImportSettings)
        {
            base.Channel.UpdateGlobalImportSettings(connectionId, globalImportSettings);
        }
        
        public System.Threading.Tasks.Task UpdateGlobalImportSettingsAsync(string connectionId, GlobalImportSettingsContract globalImportSettings)
        {
            return base.Channel.UpdateGlobalImportSettingsAsync(connectionId, globalImportSettings);
        }
        
        public GlobalSettingsContract GetGlobalSettings(string connectionId)
        {
            return base.Channel.GetGlobalSettings(connectionId);
        }
        
        public System.Threading.Tasks.Task<GlobalSettingsContract> GetGlobalSettingsAsync(string connectionId)
        {
            return base.Channel.GetGlobalSettingsAsync(connectionId);
        }
        
        public void UpdateGlobalSettings(string connectionId, GlobalSettingsContract globalSettings)
        {
            base.Channel.UpdateGlobalSettings(connectionId, globalSettings);
        }
        
        public System.Threading.Tasks.Task UpdateGlobalSettingsAsync(string connectionId, GlobalSettingsContract globalSettings)
        {
            return base.Channel.UpdateGlobalSettingsAsync(connectionId, globalSettings);
        }
        
        public void UpdateSearchSettings(string connectionId, SearchSettingsContract searchSettings)
        {
            base.Channel.UpdateSearchSettings(connectionId, searchSettings);
        }
        
        public System.Threading.Tasks.Task UpdateSearchSettingsAsync(string connectionId, SearchSettingsContract searchSettings)
        {
            return base.Channel.UpdateSearchSettingsAsync(connectionId, searchSettings);
        }
        
        public RemoteFolderSystemContract[] GetRemoteFolderSystems(string connectionId)
        {
            return base.Channel.GetRemoteFolderSystems(connectionId);
        }
        
        public System.Threading.Tasks.Task<RemoteFolderSystemContract[]> GetRemoteFolderSystemsAsync(string connectionId)
        {
            return base.Channel.GetRemoteFolderSystemsAsync(connectionId);
        }
        
        public string CreateRemoteFolderSystem(string connectionId, RemoteFolderSystemContract remoteFolderSystem)
        {
            return base.Channel.CreateRemoteFolderSystem(connectionId, remoteFolderSystem);
        }
        
        public System.Threading.Tasks.Task<string> CreateRemoteFolderSystemAsync(string connectionId, RemoteFolderSystemContract remoteFolderSystem)
        {
            return base.Channel.CreateRemoteFolderSystemAsync(connectionId, remoteFolderSystem);
        }
        
        public void UpdateRemoteFolderSystem(string connectionId, RemoteFolderSystemContract remoteFolderSystem)
        {
            base.Channel.UpdateRemoteFolderSystem(connectionId, remoteFolderSystem);
        }
        
        public System.Threading.Tasks.Task UpdateRemoteFolderSystemAsync(string connectionId, RemoteFolderSystemContract remoteFolderSystem)
        {
            return base.Channel.UpdateRemoteFolderSystemAsync(connectionId, remoteFolderSystem);
        }
        
        public void DeleteRemoteFolderSystem(string connectionId, string remoteFolderSystemId)
        {
            base.Channel.DeleteRemoteFolderSystem(connectionId, remoteFolderSystemId);
        }
        
        public System.Threading.Tasks.Task DeleteRemoteFolderSystemAsync(string connectionId, string remoteFolderSystemId)
        {
            return base.Channel.DeleteRemoteFolderSystemAsync(connectionId, remoteFolderSystemId);
        }
        
        public string CreatePropertyFiller(string connectionId, PropertyFillerContract propertyFiller)
        {
            return base.Channel.CreatePropertyFiller(connectionId, propertyFiller);
        }
        
        public System.Threading.Tasks.Task<string> CreatePropertyFillerAsync(string connectionId, PropertyFillerContract propertyFiller)
        {
            return base.Channel.CreatePropertyFillerAsync(connectionId, propertyFiller);
        }
        
        public void UpdatePropertyFiller(string connectionId, PropertyFillerContract propertyFiller)
        {
            base.Channel.UpdatePropertyFiller(connectionId, propertyFiller);
        }
        
        public System.Threading.Tasks.Task UpdatePropertyFillerAsync(string connectionId, PropertyFillerContract propertyFiller)
        {
            return base.Channel.UpdatePropertyFillerAsync(connectionId, propertyFiller);
        }
        
        public void DeletePropertyFiller(string connectionId, string propertyFillerId)
        {
            base.Channel.DeletePropertyFiller(connectionId, propertyFillerId);
        }
        
        public System.Threading.Tasks.Task DeletePropertyFillerAsync(string connectionId, string propertyFillerId)
        {
            return base.Channel.DeletePropertyFillerAsync(connectionId, propertyFillerId);
        }
        
        public void DeleteProcessTemplate(string connectionId, string processTemplateId)
        {
            base.Channel.DeleteProcessTemplate(connectionId, processTemplateId);
        }
        
        public System.Threading.Tasks.Task DeleteProcessTemplateAsync(string connectionId, string processTemplateId)
        {
            return base.Channel.DeleteProcessTemplateAsync(connectionId, processTemplateId);
        }
        
        public string CreateProcessTemplate(string connectionId, ProcessTemplateContract processTemplate)
        {
            return base.Channel.CreateProcessTemplate(connectionId, processTemplate);
        }
        
        public System.Threading.Tasks.Task<string> CreateProcessTemplateAsync(string connectionId, ProcessTemplateContract processTemplate)
        {
            return base.Channel.CreateProcessTemplateAsync(connectionId, processTemplate);
        }
        
        public void UpdateProcessTemplate(string connectionId, ProcessTemplateContract processTemplate)
        {
            base.Channel.UpdateProcessTemplate(connectionId, processTemplate);
        }
        
        public System.Threading.Tasks.Task UpdateProcessTemplateAsync(string connectionId, ProcessTemplateContract processTemplate)
        {
            return base.Channel.UpdateProcessTemplateAsync(connectionId, processTemplate);
        }
        
        public int GetUserLogItemsCount(string connectionId, string userId)
        {
            return base.Channel.GetUserLogItemsCount(connectionId, userId);
        }
        
        public System.Threading.Tasks.Task<int> GetUserLogItemsCountAsync(string connectionId, string userId)
        {
            return base.Channel.GetUserLogItemsCountAsync(connectionId, userId);
        }
        
        public UserLogEntryContract[] GetUserLogEntries(string connectionId, string userId, int startIndex, int endIndex)
        {
            return base.Channel.GetUserLogEntries(connectionId, userId, startIndex, endIndex);
        }
        
        public System.Threading.Tasks.Task<UserLogEntryContract[]> GetUserLogEntriesAsync(string connectionId, string userId, int startIndex, int endIndex)
        {
            return base.Channel.GetUserLogEntriesAsync(connectionId, userId, startIndex, endIndex);
        }
        
        public UserSettingsContract GetUserSettings(string connectionId, string userId)
        {
            return base.Channel.GetUserSettings(connectionId, userId);
        }
        
        public System.Threading.Tasks.Task<UserSettingsContract> GetUserSettingsAsync(string connectionId, string userId)
        {
            return base.Channel.GetUserSettingsAsync(connectionId, userId);
        }
        
        public void UpdateUserSettings(string connectionId, string userId, UserSettingsContract newUserSettings)
        {
            base.Channel.UpdateUserSettings(connectionId, userId, newUserSettings);
        }
        
        public System.Threading.Tasks.Task UpdateUserSettingsAsync(string connectionId, string userId, UserSettingsContract newUserSettings)
        {
            return base.Channel.UpdateUserSettingsAsync(connectionId, userId, newUserSettings);
        }
        
        public string[] GetUserAdminAccessRights(string connectionId, string userId)
        {
            return base.Channel.GetUserAdminAccessRights(connectionId, userId);
        }
        
        public System.Threading.Tasks.Task<string[]> GetUserAdminAccessRightsAsync(string connectionId, string userId)
        {
            return base.Channel.GetUserAdminAccessRightsAsync(connectionId, userId);
        }
        
        public CloudSchemaStoreContract GetCloudSchemaStore(string connectionId)
        {
            return base.Channel.GetCloudSchemaStore(connectionId);
        }
        
        public System.Threading.Tasks.Task<CloudSchemaStoreContract> GetCloudSchemaStoreAsync(string connectionId)
        {
            return base.Channel.GetCloudSchemaStoreAsync(connectionId);
        }
        
        public void DeleteCloudDocumentType(string connectionId, string cloudDocumentTypeId)
        {
            base.Channel.DeleteCloudDocumentType(connectionId, cloudDocumentTypeId);
        }
        
        public System.Threading.Tasks.Task DeleteCloudDocumentTypeAsync(string connectionId, string cloudDocumentTypeId)
        {
            return base.Channel.DeleteCloudDocumentTypeAsync(connectionId, cloudDocumentTypeId);
        }
        
        public void UpdateCloudDocumentType(string connectionId, CloudDocumentTypeContract cloudDocumentType)
        {
            base.Channel.UpdateCloudDocumentType(connectionId, cloudDocumentType);
        }
        
        public System.Threading.Tasks.Task UpdateCloudDocumentTypeAsync(string connectionId, CloudDocumentTypeContract cloudDocumentType)
        {
            return base.Channel.UpdateCloudDocumentTypeAsync(connectionId, cloudDocumentType);
        }
        
        public string CreateCloudDocumentType(string connectionId, CloudDocumentTypeContract cloudDocumentType)
        {
            return base.Channel.CreateCloudDocumentType(connectionId, cloudDocumentType);
        }
        
        public System.Threading.Tasks.Task<string> CreateCloudDocumentTypeAsync(string connectionId, CloudDocumentTypeContract cloudDocumentType)
        {
            return base.Channel.CreateCloudDocumentTypeAsync(connectionId, cloudDocumentType);
        }
        
        public string[] GetAllTenantNames()
        {
            return base.Channel.GetAllTenantNames();
        }
        
        public System.Threading.Tasks.Task<string[]> GetAllTenantNamesAsync()
        {
            return base.Channel.GetAllTenantNamesAsync();
        }
        
        public string GetUserConfigData(string connectionId, string configId)
        {
            return base.Channel.GetUserConfigData(connectionId, configId);
        }
        
        public System.Threading.Tasks.Task<string> GetUserConfigDataAsync(string connectionId, string configId)
        {
            return base.Channel.GetUserConfigDataAsync(connectionId, configId);
        }
        
        public void SetUserConfigData(string connectionId, string configId, string value)
        {
            base.Channel.SetUserConfigData(connectionId, configId, value);
        }
        
        public System.Threading.Tasks.Task SetUserConfigDataAsync(string connectionId, string configId, string value)
        {
            return base.Channel.SetUserConfigDataAsync(connectionId, configId, value);
        }
        
        public SAPConfigContract GetSAPSchemaStore(string connectionId)
        {
            return base.Channel.GetSAPSchemaStore(connectionId);
        }
        
        public System.Threading.Tasks.Task<SAPConfigContract> GetSAPSchemaStoreAsync(string connectionId)
        {
            return base.Channel.GetSAPSchemaStoreAsync(connectionId);
        }
        
        public void UpdateSAPSchemaStore(string connectionId, SAPConfigContract sapSchemaStore)
        {
            base.Channel.UpdateSAPSchemaStore(connectionId, sapSchemaStore);
        }
        
        public System.Threading.Tasks.Task UpdateSAPSchemaStoreAsync(string connectionId, SAPConfigContract sapSchemaStore)
        {
            return base.Channel.UpdateSAPSchemaStoreAsync(connectionId, sapSchemaStore);
        }
        
        public void SetPasswordHash(string connectionId, string oldPasswordHashed, string newPasswordHashed)
        {
            base.Channel.SetPasswordHash(connectionId, oldPasswordHashed, newPasswordHashed);
        }
        
        public System.Threading.Tasks.Task SetPasswordHashAsync(string connectionId, string oldPasswordHashed, string newPasswordHashed)
        {
            return base.Channel.SetPasswordHashAsync(connectionId, oldPasswordHashed, newPasswordHashed);
        }
        
        public void SetUserPasswordHashed(string connectionId, string userId, string newPasswordHashed)
        {
            base.Channel.SetUserPasswordHashed(connectionId, userId, newPasswordHashed);
        }
        
        public System.Threading.Tasks.Task SetUserPasswordHashedAsync(string connectionId, string userId, string newPasswordHashed)
        {
            return base.Channel.SetUserPasswordHashedAsync(connectionId, userId, newPasswordHashed);
        }
        
        public string[] GetPropertyTypeProposal(string connectionId, string propertyTypeId, string inputValue, int maxCount)
        {
            return base.Channel.GetPropertyTypeProposal(connectionId, propertyTypeId, inputValue, maxCount);
        }
        
        public System.Threading.Tasks.Task<string[]> GetPropertyTypeProposalAsync(string connectionId, string propertyTypeId, string inputValue, int maxCount)
        {
            return base.Channel.GetPropertyTypeProposalAsync(connectionId, propertyTypeId, inputValue, maxCount);
        }
        
        public SecurityConfigDefinitionContract[] GetSecurityConfigDefinitions(string connectionId)
        {
            return base.Channel.GetSecurityConfigDefinitions(connectionId);
        }
        
        public System.Threading.Tasks.Task<SecurityConfigDefinitionContract[]> GetSecurityConfigDefinitionsAsync(string connectionId)
        {
            return base.Channel.GetSecurityConfigDefinitionsAsync(connectionId);
        }
        
        public string CreateSecurityConfigDefinition(string connectionId, SecurityConfigDefinitionContract securityConfigDefinition)
        {
            return base.Channel.CreateSecurityConfigDefinition(connectionId, securityConfigDefinition);
        }
        
        public System.Threading.Tasks.Task<string> CreateSecurityConfigDefinitionAsync(string connectionId, SecurityConfigDefinitionContract securityConfigDefinition)
        {
            return base.Channel.CreateSecurityConfigDefinitionAsync(connectionId, securityConfigDefinition);
        }
        
        public void UpdateSecurityConfigDefinition(string connectionId, SecurityConfigDefinitionContract securityConfigDefinition)
        {
            base.Channel.UpdateSecurityConfigDefinition(connectionId, securityConfigDefinition);
        }
        
        public System.Threading.Tasks.Task UpdateSecurityConfigDefinitionAsync(string connectionId, SecurityConfigDefinitionContract securityConfigDefinition)
        {
            return base.Channel.UpdateSecurityConfigDefinitionAsync(connectionId, securityConfigDefinition);
        }
        
        public void DeleteSecurityConfigDefinition(string connectionId, string securityConfigDefinitionId)
        {
            base.Channel.DeleteSecurityConfigDefinition(connectionId, securityConfigDefinitionId);
        }
        
        public System.Threading.Tasks.Task DeleteSecurityConfigDefinitionAsync(string connectionId, string securityConfigDefinitionId)
        {
            return base.Channel.DeleteSecurityConfigDefinitionAsync(connectionId, securityConfigDefinitionId);
        }
        
        public AnnotationSettingsContract GetAnnotationSettingsGlobal(string connectionId)
        {
            return base.Channel.GetAnnotationSettingsGlobal(connectionId);
        }
        
        public System.Threading.Tasks.Task<AnnotationSettingsContract> GetAnnotationSettingsGlobalAsync(string connectionId)
        {
            return base.Channel.GetAnnotationSettingsGlobalAsync(connectionId);
        }
        
        public void SetAnnotationSettingsGlobal(string connectionId, AnnotationSettingsContract annotationSettings)
        {
            base.Channel.SetAnnotationSettingsGlobal(connectionId, annotationSettings);
        }
        
        public System.Threading.Tasks.Task SetAnnotationSettingsGlobalAsync(string connectionId, AnnotationSettingsContract annotationSettings)
        {
            return base.Channel.SetAnnotationSettingsGlobalAsync(connectionId, annotationSettings);
        }
        
        public AnnotationSettingsContract GetAnnotationSettingsForUser(string connectionId, string userId)
        {
            return base.Channel.GetAnnotationSettingsForUser(connectionId, userId);
        }
        
        public System.Threading.Tasks.Task<AnnotationSettingsContract> GetAnnotationSettingsForUserAsync(string connectionId, string userId)
        {
            return base.Channel.GetAnnotationSettingsForUserAsync(connectionId, userId);
        }
        
        public void SetAnnotationSettingsForUser(string connectionId, string userId, AnnotationSettingsContract annotationSettings)
        {
            base.Channel.SetAnnotationSettingsForUser(connectionId, userId, annotationSettings);
        }
        
        public System.Threading.Tasks.Task SetAnnotationSettingsForUserAsync(string connectionId, string userId, AnnotationSettingsContract annotationSettings)
        {
            return base.Channel.SetAnnotationSettingsForUserAsync(connectionId, userId, annotationSettings);
        }
        
        public void DeleteRole(string connectionId, string roleId)
        {
            base.Channel.DeleteRole(connectionId, roleId);
        }
        
        public System.Threading.Tasks.Task DeleteRoleAsync(string connectionId, string roleId)
        {
            return base.Channel.DeleteRoleAsync(connectionId, roleId);
        }
        
        public byte[] ExportConfiguration(string connectionId)
        {
            return base.Channel.ExportConfiguration(connectionId);
        }
        
        public System.Threading.Tasks.Task<byte[]> ExportConfigurationAsync(string connectionId)
        {
            return base.Channel.ExportConfigurationAsync(connectionId);
        }
        
        public void ImportConfiguration(string connectionId, byte[] zipFile, ImportParameterContract importParameter)
        {
            base.Channel.ImportConfiguration(connectionId, zipFile, importParameter);
        }
        
        public System.Threading.Tasks.Task ImportConfigurationAsync(string connectionId, byte[] zipFile, ImportParameterContract importParameter)
        {
            return base.Channel.ImportConfigurationAsync(connectionId, zipFile, importParameter);
        }
        
        public StatisticCounterConfigurationContract[] GetStatisticCounterConfiguration(string connectionId)
        {
            return base.Channel.GetStatisticCounterConfiguration(connectionId);
        }
        
        public System.Threading.Tasks.Task<StatisticCounterConfigurationContract[]> GetStatisticCounterConfigurationAsync(string connectionId)
        {
            return base.Channel.GetStatisticCounterConfigurationAsync(connectionId);
        }
        
        public void UpdateStatisticCounterConfiguration(string connectionId, StatisticCounterConfigurationContract configuration)
        {
            base.Channel.UpdateStatisticCounterConfiguration(connectionId, configuration);
        }
        
        public System.Threading.Tasks.Task UpdateStatisticCounterConfigurationAsync(string connectionId, StatisticCounterConfigurationContract configuration)
        {
            return base.Channel.UpdateStatisticCounterConfigurationAsync(connectionId, configuration);
        }
        
        public void DeleteStatisticCounterConfiguration(string connectionId, long id)
        {
            base.Channel.DeleteStatisticCounterConfiguration(connectionId, id);
        }
        
        public System.Threading.Tasks.Task DeleteStatisticCounterConfigurationAsync(string connectionId, long id)
        {
            return base.Channel.DeleteStatisticCounterConfigurationAsync(connectionId, id);
        }
        
        public StatisticCounterItemContract[] GetStatisticCounter(string connectionId, StatisticCounterFilterContract statisticCounterFilter)
        {
            return base.Channel.GetStatisticCounter(connectionId, statisticCounterFilter);
        }
        
        public System.Threading.Tasks.Task<StatisticCounterItemContract[]> GetStatisticCounterAsync(string connectionId, StatisticCounterFilterContract statisticCounterFilter)
        {
            return base.Channel.GetStatisticCounterAsync(connectionId, statisticCounterFilter);
        }
        
        public void DeleteStatisticCounterItems(string connectionId, StatisticCounterFilterContract statisticCounterFilter)
        {
            base.Channel.DeleteStatisticCounterItems(connectionId, statisticCounterFilter);
        }
        
        public System.Threading.Tasks.Task DeleteStatisticCounterItemsAsync(string connectionId, StatisticCounterFilterContract statisticCounterFilter)
        {
            return base.Channel.DeleteStatisticCounterItemsAsync(connectionId, statisticCounterFilter);
        }
        
        public StatisticCounterDescriptionContract[] GetStatisticCounterDescription(string connectionId)
        {
            return base.Channel.GetStatisticCounterDescription(connectionId);
        }
        
        public System.Threading.Tasks.Task<StatisticCounterDescriptionContract[]> GetStatisticCounterDescriptionAsync(string connectionId)
        {
            return base.Channel.GetStatisticCounterDescriptionAsync(connectionId);
        }
        
        public AuditConfigurationContract GetAuditConfiguration(string connectionId)
        {
            return base.Channel.GetAuditConfiguration(connectionId);
        }
        
        public System.Threading.Tasks.Task<AuditConfigurationContract> GetAuditConfigurationAsync(string connectionId)
        {
            return base.Channel.GetAuditConfigurationAsync(connectionId);
        }
        
        public void SetAuditConfiguration(string connectionId, AuditConfigurationContract auditConfiguration)
        {
            base.Channel.SetAuditConfiguration(connectionId, auditConfiguration);
        }
        
        public System.Threading.Tasks.Task SetAuditConfigurationAsync(string connectionId, AuditConfigurationContract auditConfiguration)
        {
            return base.Channel.SetAuditConfigurationAsync(connectionId, auditConfiguration);
        }
        
        public WorkspaceContract GetWorkspace(string connectionId, WorkspacePreloadOptionsContract preLoadOptions)
        {
            return base.Channel.GetWorkspace(connectionId, preLoadOptions);
        }
        
        public System.Threading.Tasks.Task<WorkspaceContract> GetWorkspaceAsync(string connectionId, WorkspacePreloadOptionsContract preLoadOptions)
        {
            return base.Channel.GetWorkspaceAsync(connectionId, preLoadOptions);
        }
        
        public AdvancedProcessStoreContract GetAdvancedProcessStore(string connectionId)
        {
            return base.Channel.GetAdvancedProcessStore(connectionId);
        }
        
        public System.Threading.Tasks.Task<AdvancedProcessStoreContract> GetAdvancedProcessStoreAsync(string connectionId)
        {
            return base.Channel.GetAdvancedProcessStoreAsync(connectionId);
        }
        
        public void UpdateAdvancedProcessStore(string connectionId, AdvancedProcessStoreContract advancedProcessStore)
        {
            base.Channel.UpdateAdvancedProcessStore(connectionId, advancedProcessStore);
        }
        
        public System.Threading.Tasks.Task UpdateAdvancedProcessStoreAsync(string connectionId, AdvancedProcessStoreContract advancedProcessStore)
        {
            return base.Channel.UpdateAdvancedProcessStoreAsync(connectionId, advancedProcessStore);
        }
        
        public WorkspaceSessionCountsContract GetWorkspaceSessionCounts(string connectionId)
        {
            return base.Channel.GetWorkspaceSessionCounts(connectionId);
        }
        
        public System.Threading.Tasks.Task<WorkspaceSessionCountsContract> GetWorkspaceSessionCountsAsync(string connectionId)
        {
            return base.Channel.GetWorkspaceSessionCountsAsync(connectionId);
        }
        
        public void UpdateBlobSettingsStore(string connectionId, BlobSettingsStoreContract blobSettings)
        {
            base.Channel.UpdateBlobSettingsStore(connectionId, blobSettings);
        }
        
        public System.Threading.Tasks.Task UpdateBlobSettingsStoreAsync(string connectionId, BlobSettingsStoreContract blobSettings)
        {
            return base.Channel.UpdateBlobSettingsStoreAsync(connectionId, blobSettings);
        }
        
        public BlobSettingsStoreContract GetBlobSettingsStore(string connectionId)
        {
            return base.Channel.GetBlobSettingsStore(connectionId);
        }
        
        public System.Threading.Tasks.Task<BlobSettingsStoreContract> GetBlobSettingsStoreAsync(string connectionId)
        {
            return base.Channel.GetBlobSettingsStoreAsync(connectionId);
        }
    }
}
