/*
 * Per-store session counters as longs, each zero until set, plus a per-info-store array that stays
 * null.
 */
namespace Com.Priterel.InfoShareService.Json {
	public class WorkspaceSessionCountsContract
	{
		public long SchemaStoreSessionCount;
		public long UserStoreSessionCount;
		public long CloudSchemaStoreSessionCount;
		public long SecurityStoreSessionCount;
		public InfoStoreSessionCountContract[] InfoStoresSessionCount;
		public long ViewerSettingsStoreSessionCount;
		public long AdvancedSecurityStoreSessionCount;
		public long UserInterfaceSettingsStoreSessionCount;
	}
}
