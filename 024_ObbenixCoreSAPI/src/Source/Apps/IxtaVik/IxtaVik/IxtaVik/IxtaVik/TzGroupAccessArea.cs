/*
 * Defines the access areas that group permissions are sorted into, as a tree. Each member carries
 * a display text and an area attribute naming the member itself and, optionally, its parent
 * member. Members with no parent argument (NONE, GENERAL_ACCESS_RIGHTS, CLIENT_ACCESS_RIGHTS,
 * MODUL_ACCESS_RIGHTS) are roots.
 */
namespace IxtaVik
{
	/// <summary>
	/// No values are given explicitly, so NONE is 0 and each later member is one more; inserting a
	/// member in the middle shifts the numbers of every member after it.
	/// </summary>
	public enum TzGroupAccessArea
	{
		[TzLocalization(533650, "None", null)]
		[TzGroupAccessArea(NONE)]
		NONE,

		[TzLocalization("General access rights")]
		[TzSimpleGroupAccessArea(GENERAL_ACCESS_RIGHTS)]
		GENERAL_ACCESS_RIGHTS,

		[TzLocalization("Menu")]
		[TzSimpleGroupAccessArea(MENU, GENERAL_ACCESS_RIGHTS)]
		MENU,

		[TzLocalization("File")]
		[TzSimpleGroupAccessArea(FILE, MENU)]
		FILE,

		[TzLocalization("Extras")]
		[TzSimpleGroupAccessArea(EXTRAS, MENU)]
		EXTRAS,

		/// <summary>
		/// Three levels deep: AUTO_CORRECTIONS sits under EXTRAS, then MENU, then
		/// GENERAL_ACCESS_RIGHTS.
		/// </summary>
		[TzLocalization("Auto corrections")]
		[TzSimpleGroupAccessArea(AUTO_CORRECTIONS, EXTRAS)]
		AUTO_CORRECTIONS,

		[TzLocalization("Tools")]
		[TzSimpleGroupAccessArea(TOOLS, MENU)]
		TOOLS,

		[TzLocalization("Database Backup / Restore")]
		[TzSimpleGroupAccessArea(DB_BACKUP_RESTORE, TOOLS)]
		DB_BACKUP_RESTORE,

		[TzLocalization("Client Backup / Restore")]
		[TzSimpleGroupAccessArea(CLIENT_BACKUP_RESTORE, TOOLS)]
		CLIENT_BACKUP_RESTORE,

		[TzLocalization("Synchronisation")]
		[TzSimpleGroupAccessArea(SYNCHRONISATION, TOOLS)]
		SYNCHRONISATION,

		[TzLocalization("Settings")]
		[TzSimpleGroupAccessArea(SETTINGS, TOOLS)]
		SETTINGS,

		/// <summary>
		/// The tree comes from the parent argument, not from declaration order: SECURITY sits
		/// between TOOLS children but hangs directly under GENERAL_ACCESS_RIGHTS.
		/// </summary>
		[TzLocalization(533652, "Security", null)]
		[TzSimpleGroupAccessArea(SECURITY, GENERAL_ACCESS_RIGHTS)]
		SECURITY,

		[TzLocalization("Automation")]
		[TzSimpleGroupAccessArea(AUTOMATION, TOOLS)]
		AUTOMATION,

		[TzLocalization(533663, "DMS", null)]
		[TzSimpleGroupAccessArea(DMS, GENERAL_ACCESS_RIGHTS)]
		DMS,

		/// <summary>
		/// From here on the plain area attribute is used instead of the simple one; each client
		/// area below has this root as its direct parent.
		/// </summary>
		[TzLocalization("Client access rights")]
		[TzGroupAccessArea(CLIENT_ACCESS_RIGHTS)]
		CLIENT_ACCESS_RIGHTS,

		[TzLocalization(533653, "Client", null)]
		[TzGroupAccessArea(CLIENT, CLIENT_ACCESS_RIGHTS)]
		CLIENT,

		[TzLocalization(533654, "Master Data", null)]
		[TzGroupAccessArea(MASTER_DATA, CLIENT_ACCESS_RIGHTS)]
		MASTER_DATA,

		[TzLocalization(533655, "COA", null)]
		[TzGroupAccessArea(COA, CLIENT_ACCESS_RIGHTS)]
		COA,

		[TzLocalization(533656, "Party/Address", null)]
		[TzGroupAccessArea(PARTY_ADDRESS, CLIENT_ACCESS_RIGHTS)]
		PARTY_ADDRESS,

		[TzLocalization(533657, "General Ledger", null)]
		[TzGroupAccessArea(GENERAL_LEDGER, CLIENT_ACCESS_RIGHTS)]
		GENERAL_LEDGER,

		[TzLocalization(533658, "Receivables", null)]
		[TzGroupAccessArea(RECEIVABLES, CLIENT_ACCESS_RIGHTS)]
		RECEIVABLES,

		[TzLocalization(533659, "Payables", null)]
		[TzGroupAccessArea(PAYABLES, CLIENT_ACCESS_RIGHTS)]
		PAYABLES,

		[TzLocalization(533662, "Consolidation", null)]
		[TzGroupAccessArea(CONSOLIDATION, CLIENT_ACCESS_RIGHTS)]
		CONSOLIDATION,

		[TzLocalization(533660, "Budgeting", null)]
		[TzGroupAccessArea(BUDGETING, CLIENT_ACCESS_RIGHTS)]
		BUDGETING,

		[TzLocalization(533661, "Reporting", null)]
		[TzGroupAccessArea(REPORTING, CLIENT_ACCESS_RIGHTS)]
		REPORTING,

		/// <summary>
		/// A root with no children declared in this enum.
		/// </summary>
		[TzLocalization("Modul access rights")]
		[TzGroupAccessArea(MODUL_ACCESS_RIGHTS)]
		MODUL_ACCESS_RIGHTS
	}
}
