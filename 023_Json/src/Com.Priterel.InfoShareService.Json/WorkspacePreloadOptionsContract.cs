/*
 * Preload choices as booleans that all start false, so a new instance selects nothing until fields
 * are set.
 */
namespace Com.Priterel.InfoShareService.Json {
	public class WorkspacePreloadOptionsContract
	{
		/// <summary>
		/// PreloadAll is kept separately from the per-part flags, and setting it does not change
		/// them here.
		/// </summary>
		public bool PreloadAll;
		public bool SchemaStore;
		public bool InfoStores;
		public bool BlobStoreProviders;
		public bool UserStore;
		public bool CloudSchemaStore;
		public bool SecurityStore;
		public bool UserInterfaceSettingsStore;
		public bool GlobalSettings;
		public bool UserAdminAccessRights;
		public bool ServerInfo;
		public bool ConvertingSettings;
		public bool DocumentConvertingSettings;
		public bool TaskTemplates;
		public bool CurrentlyAllowedImportTemplatesForCreating;
		public bool CurrentlyAllowedInfoStoresForCreating;
		public bool CurrentlyAllowedProtectionDomainsForCreating;
		public bool CurrentlyAllowedProtectionDomainsForCreatingProcess;
	}
}
