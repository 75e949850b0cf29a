/*
 * Workspace data record made of public fields with no initializers, so unset store objects and
 * arrays stay null rather than empty.
 */
namespace Com.Priterel.InfoShareService.Json {
	public class WorkspaceContract
	{
		public SchemaStoreContract SchemaStore;
		public InfoStoreContract[] InfoStores;
		public BlobStoreProviderContract[] BlobStoreProviders;
		public UserStoreContract UserStore;
		public CloudSchemaStoreContract CloudSchemaStore;
		public SecurityStoreContract SecurityStore;
		public UserInterfaceSettingsStoreContract UserInterfaceSettingsStoreContract;
		public GlobalSettingsContract GlobalSettings;
		/// <summary>
		/// Access rights come as plain strings, not an enum.
		/// </summary>
		public string[] UserAdminAccessRights;
		public ServerInfoContract ServerInfo;
		public ConvertingSettingsContract ConvertingSettings;
		public TaskTemplateSimpleContract[] TaskTemplates;
		public DocumentConvertingContract[] DocumentConvertingSettings;
		/// <summary>
		/// Each CurrentlyAllowed array is independent; the last two share ProtectionDomainContract
		/// as their element type.
		/// </summary>
		public ImportTemplateContract[] CurrentlyAllowedImportTemplatesForCreating;
		public InfoStoreContract[] CurrentlyAllowedInfoStoresForCreating;
		public ProtectionDomainContract[] CurrentlyAllowedProtectionDomainsForCreating;
		public ProtectionDomainContract[] CurrentlyAllowedProtectionDomainsForCreatingProcess;
	}
}
