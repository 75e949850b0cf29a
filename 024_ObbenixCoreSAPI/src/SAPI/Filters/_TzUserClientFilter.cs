using ObbenixLogLib;

namespace IxtaVik
{
	/// <summary>Record-/Table filter for filtering instances of <see cref="TzRecord"/>, that are located in the database table 'db_user_clients'.</summary><remarks>Auto-generated summary.</remarks>
	[TzSetupTable(TzTable.UserClient)]
	public enum TzUserClientFilter // : int
	{
		/// <summary>Filter for a 'userClientID' field of type 'integer'.</summary>
		[TzField("userClientID", TzFieldType.Integer1m)]
		userClientID,

		/// <summary>Filter for foreign key field 'userFID'.</summary>
		[TzCoincedenceField()]
		[TzField("userFID", TzFieldType.Integer1m)]
		[TzJoin(TzUserAccountFilter.userID)]
		userFID,

		/// <summary>Filter for foreign key field 'clientFID'.</summary>
		[TzCoincedenceField()]
		[TzField("clientFID", TzFieldType.Integer1m)]
		[TzJoin(TzClientFilter.clientID)]
		clientFID,

		/// <summary>Filter for a 'currFiscalYearFID' field of type 'integer'.</summary>
		[TzField("currFiscalYearFID", TzFieldType.Integer1m)]
		[TzJoin(TzFiscalYearFilter.fiscalYearID, TzRemoveConstraint.Ignore)]
		currFiscalYearFID,

		/// <summary>Filter for a 'currVatPeriodFID' field of type 'integer'.</summary>
		[TzField("currVatPeriodFID", TzFieldType.Integer1m)]
		[TzJoin(TzVATPeriodFilter.vatPeriodID, TzRemoveConstraint.Resolve)]
		currVatPeriodFID,

		/// <summary>Filter for a 'currRepLanguageFID' field of type 'integer'.</summary>
		[TzField("currRepLanguageFID", TzFieldType.Integer1m)]
		[TzJoin(TzRepLanguageFilter.repLanguageID, TzRemoveConstraint.Resolve)]
		currRepLanguageFID,

		/// <summary>Filter for a 'useTime' field of type 'sqlDateMin'.</summary>
		[TzField("useTime", TzFieldType.SqlDateMin)]
		useTime,

		/// <summary>XML Client config (handled by the system)</summary>
		[TzDescription("XML Client config (handled by the system)", TzRequieredState.none)]
		[TzField("config", TzFieldType.Array)]
		config,

		/// <summary>Whether to use Obbenix Scan in this client</summary>
		[TzDescription("Whether to use Obbenix Scan in this client", TzRequieredState.optional)]
		[TzField("useTordaVo", TzFieldType.False)]
		useTordaVo,

		/// <summary>Whether to use eInvoces in this client</summary>
		[TzDescription("Whether to use eInvoces in this client", TzRequieredState.optional)]
		[TzField("useEInvoice", TzFieldType.False)]
		useEInvoice,

		/// <summary>Whether to use docuware in this client</summary>
		[TzDescription("Whether to use docuware in this client", TzRequieredState.optional)]
		[TzField("useDocuWare", TzFieldType.False)]
		useDocuWare,

		/// <summary>Whether to use Obbenix DMS viewer in this client</summary>
		[TzDescription("Whether to use Obbenix DMS viewer in this client", TzRequieredState.optional)]
		[TzField("useDMSViewer", TzFieldType.False)]
		useDMSViewer,

		/// <summary>Whether to use Obbenix ARchive this client</summary>
		[TzDescription("Whether to use Obbenix ARchive this client", TzRequieredState.optional)]
		[TzField("useObbenixArchive", TzFieldType.False)]
		useObbenixArchive,

		/// <summary>Whether to use DMS this client</summary>
		[TzDescription("Whether to use DMS this client", TzRequieredState.optional)]
		[TzField("useDMS", TzFieldType.False)]
		useDMS,
	}

	/// <summary>Filter for combination of fields from <see cref="TzUserClient"/> or joined or combined
	/// tables, which can be referenced only in QueryRecordTable(), ExportTable() and
	/// ReportQuery() operations.</summary><remarks>Auto-generated summary.</remarks>
	[TzSetupTable(TzTable.UserClient, true)]
	public enum TzUserClientFrnFilter // : int
	{
		/// <summary>Foreign key field 'lastTimestamp' (of type 'sqlDateMin') of the table 'ai_client' of referenced 
		/// record of <see cref="TzUserClient"/>.</summary>
		[TzReference("lastTimestamp", TzUserClientFilter.clientFID, TzClientFilter.lastTimestamp)]
		lastTimestamp,

		/// <summary>Foreign key field 'userGroupFID' (of type 'integer') of the table 'db_users' of referenced 
		/// record of <see cref="TzUserClient"/>.</summary>
		[TzReference("userGroupFID", TzUserClientFilter.userFID, TzUserAccountFilter.userGroupFID)]
		userGroupFID,

		/// <summary>Foreign key field 'sar' (of type 'integer') of the table 'db_users' of referenced 
		/// record of <see cref="TzUserClient"/>.</summary>
		[TzReference("sar", TzUserClientFilter.userFID, TzUserAccountFrnFilter.sar)]
		sar,

		/// <summary>Is a name of client, created in the table 'ai_client'. </summary>
        [TzLocalization(3001, "client name")]
		[TzReference("clientName", TzUserClientFilter.clientFID, TzClientFilter.name)]
		clientName,

		/// <summary>Foreign key field 'dmsProvider' (of type 'integer') of the table 'ai_client' of referenced 
		/// record of <see cref="TzUserClient"/>.</summary>
		[TzReference("dmsProvider", TzUserClientFilter.clientFID, TzClientFilter.dmsProvider)]
		dmsProvider,

		/// <summary>Is a login of user, created in the table 'db_user'. </summary>
		[TzReference("userLogin", TzUserClientFilter.userFID, TzUserAccountFilter.login)]
		userLogin,

		/// <summary>Is a name of user, created in the table 'db_user'. </summary>
		[TzLocalization(3072, "user name")]
        [TzReference("userName", TzUserClientFilter.userFID, TzUserAccountFilter.name)]
		userName,

		/// <summary>Name of license, attached to user.</summary>
		[TzReference("licenseName", TzUserClientFilter.userFID, TzUserAccountFilter.licenseName)]
		licenseName,

		/// <summary>Foreign key field 'GUID' (of type 'string') of the table 'ai_client' of referenced 
		/// record of <see cref="TzUserClient"/>.</summary>
		[TzReference("clientGUID", TzUserClientFilter.clientFID, TzClientFilter.GUID)]
		clientGUID,

		/// <summary>Foreign key field 'name' (of type 'name') of the table 'db_user_groups' of referenced 
		/// record of <see cref="TzUserClient"/>.</summary>
		[TzReference("userGroupName", TzUserClientFilter.userFID, TzUserAccountFrnFilter.userGroupName)]
		userGroupName,

		/// <summary>Filter for a 'dbID' field of type 'string'.</summary>
		[TzField("dbID", TzFieldType.String, false)]
		dbID,

		/// <summary>Filter for a 'set' field of type 'bool'.</summary>
		[TzField("set", TzFieldType.True, false)]
		set,

		/// <summary>Filter for a 'loginTime' field of type 'sqlDateMin'.</summary>
		[TzField("loginTime", TzFieldType.SqlDateMin, false)]
		loginTime,
	}

}
