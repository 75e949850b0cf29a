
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

		/// <summary>Filter for a 'currIsDefaultFID' field of type 'integer' (default values of the client).</summary>
		[TzField("currIsDefaultFID", TzFieldType.Integer1m)]
		currIsDefaultFID,

		/// <summary>Whether the feature 'buy online' is bought for the users of this client</summary>
		[TzDescription("Whether the feature 'buy online' is bought for the users of this client", TzRequieredState.optional)]
		[TzField("buyOnline", TzFieldType.False)]
		buyOnline,

		/// <summary>Whether the feature 'buy rule based' is bought for the users of this client</summary>
		[TzDescription("Whether the feature 'buy rule based' is bought for the users of this client", TzRequieredState.optional)]
		[TzField("buyRuleBased", TzFieldType.False)]
		buyRuleBased,

		/// <summary>Whether the feature 'side project' is bought for the users of this client</summary>
		[TzDescription("Whether the feature 'side project' is bought for the users of this client", TzRequieredState.optional)]
		[TzField("sideProject", TzFieldType.False)]
		sideProject,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		ClientLogOnTime = useTime,
		ClientID = clientFID,
		UserFID = userFID,
		CurrentFiscalYearFID = currFiscalYearFID,
		ID = userClientID,
		User = userFID,
		UserID = userFID,
		VATPeriodFID = currVatPeriodFID,
		fiscalYearFID = currFiscalYearFID,
		ClientFID = clientFID,
		Config = config,
		CurrentVATPeriodFID = currVatPeriodFID,
		UserClientID = userClientID,
		lastLogin = useTime,
		vatperiodID = currVatPeriodFID,
		CountAccess = useTime,
		CurrentRepLanguageFID = currRepLanguageFID,
		DMS = useDMS,
		DefaultViewDateTime = useTime,
		Docuware = useDocuWare,
		EInvoice = useEInvoice,
		FKUserClientFID = clientFID,
		ObbenixArchive = useObbenixArchive,
		TordaVo = useTordaVo,
		UsedTime = useTime,
		clientID = clientFID,
		iuclClientNum = clientFID,
		Client = clientFID,
		CurrLanguage = currRepLanguageFID,
		CurrVATPeriod = currVatPeriodFID,
		CurrYearFiscalYear = currFiscalYearFID,
		CurrentClientConfig = config,
		CurrentLanguageFID = currRepLanguageFID,
		DefaultFiscalYearID = currFiscalYearFID,
		DefaultVATPeriodID = currVatPeriodFID,
		FKUserFID = userFID,
		FiscalYearFID = currFiscalYearFID,
		Key = userClientID,
		RefreshTime = useTime,
		ReportLanguageFID = currRepLanguageFID,
		UseEInvoice = useEInvoice,
		UseTordaVo = useTordaVo,
		VatPeriodFID = currVatPeriodFID,
		iuclFiscalYearNum = currFiscalYearFID,
		iuclUserNum = userFID,
		iuclVATPeriodNum = currVatPeriodFID,
		userclientID = userClientID,
		DefaultIsDefaultID = currIsDefaultFID,
		BuyOnline = buyOnline,
		BuyRuleBased = buyRuleBased,
		SideProject = sideProject,
		#endregion
		// Name, unter dem das Hauptfenster (015, zuletzt geöffnete Mandanten) den Mandanten liest
		ForeignClientFID = clientFID,
		// Name, unter dem die Prüfung der Datenbank (CheckDatabase) die jüngste Zuordnung eines Benutzers sucht
		UserClientCreated = useTime,
	}

}
