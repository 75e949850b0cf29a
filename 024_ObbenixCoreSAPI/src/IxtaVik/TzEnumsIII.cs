using System;


namespace IxtaVik
{
#pragma warning disable 1591

	public enum TzRequieredState : uint
	{
		[TzText("none")]
		none = 0,

		[TzText("opt.")]
		optional = 1,

		[TzText("req.")]
		requiered = 2,

		[TzText("opt./req.")]
		both = uint.MaxValue,
	}

	public enum TzRestoreDBAction
	{
		[TzLocalization(537800, "None")]
		None,

		[TzLocalization(537801, "Add")]
		Add,

		[TzLocalization(537802, "Overwrite")]
		Overwrite
	}

	public enum TzSQLGroupOperator
	{
		[AlternateName("AND", "")]
		AND,

		[AlternateName("OR", "")]
		OR,

		[AlternateName("NOT", "NOT")]
		NOT,

		[AlternateName("EXISTS", "EXISTS")]
		EXISTS,

		[AlternateName("AND NOT", "NOT")]
		AND_NOT,

		[AlternateName("OR NOT", "NOT")]
		OR_NOT,

		[AlternateName("AND EXISTS", "EXISTS")]
		AND_EXISTS,

		[AlternateName("OR EXISTS", "EXISTS")]
		OR_EXISTS,
	}

	public enum TzSQLOperator
	{
		[Name("")]
		NONE,

		[Name("=")]
		EQUAL,

		[Name("!=")]
		NOT_EQUAL,

		[Name("<")]
		LESS,

		[Name("<=")]
		LESS_EQUAL,

		[Name(">")]
		MORE,

		[Name(">=")]
		MORE_EQUAL,

		[Name(" IN ")]
		IN,

		[Name(" NOT IN ")]
		NOT_IN,

		[Name(" LIKE ")]
		LIKE,

		[Name(" LIKE ")]
		LIKE_CS,

		[Name(" LIKE ")]
		LIKE_ESCAPE,

		[Name(" LIKE ")]
		LIKE_ESCAPE_CS,


		[Name(" LIKE ")]

		LIKE_NO_ESCAPE,


		[Name(" LIKE ")]

		LIKE_NO_ESCAPE_CS,
	}

	[Flags()]
	public enum TzSarKind
	{
		[TzLocalization(534250, "None")]
		None = 0,

		[TzLocalization(534251, "User Rights")]
		UserRights = 1,

		[TzLocalization(534252, "Client Rights")]
		ClientRights = 2,
	}

	//**********************************************************
	[TzSetupTable((TzTable)TzTable.SelectField)]
	public enum TzSelectFieldFilter
	{
		[TzField("selectFieldID", TzFieldType.Guid)]
		selectFieldID,

		[TzField("dataViewEnumFID", TzFieldType.Integer1m)]
		dataViewEnumFID,

		[TzJoin(TzUserAccountFilter.userID, TzRemoveConstraint.Auto)]
		[TzField("userFID", TzFieldType.Integer1m)]
		userFID,

		[TzField("clientFID", TzFieldType.Integer1m)]
		[TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
		clientFID,

		[TzField("itemFID", TzFieldType.Integer1m)]
		itemFID,

		[TzField("isVisible", TzFieldType.True)]
		isVisible,

		[TzField("fieldOrder", TzFieldType.Integer1m)]
		fieldOrder,

		[TzField("columnWidth", TzFieldType.Integer1m)]
		columnWidth,

		[TzField("dataViewFID", TzFieldType.Guid)]
		dataViewFID,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		ClientFID = clientFID,
		DataViewFID = dataViewFID,
		Guid = selectFieldID,
		FIELDclientFID = clientFID,
		FIELDdataViewEnumFID = dataViewEnumFID,
		FIELDdataViewID = dataViewFID,
		FIELDuserFID = userFID,
		UserFID = userFID,
		FieldOrKeyFID = itemFID,
		#endregion
	}

	//**********************************************************
	[TzSetupTable((TzTable)TzTable.SelectField, true)]
	public enum TzSelectFieldFrnFilter
	{
		[TzField("visibleOnInit", TzFieldType.False, false)]
		visibleOnInit
	}

	public enum TzServerServiceCommands
	{
		Start = 128,
		Stop,
		Restart,
		Check
	}

	[TzSetupTable((TzTable)TzTable.Settings)]
	public enum TzSettingsFilter 
	{
		[TzField("release", TzFieldType.True)]
		release,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		Release = release,
		#endregion
	}

	public enum TzSettingsKey
	{
		withPass = 0,
		withLocal,
		withBackupInfo,
		withBackupPath,
		withBackups,
		withChecked,
		withRestoreAction,
		withIsSetInactiveUsers,
		withoutDatabases
	}

	//**********************************************************
	public enum TzStandingOrderDataView
	{
		[TzItem(TzStandingOrderFilter.standingOrderID)]
		[TzSelectField(true, false,-1)]
		standingOrderID,

		[TzItem(TzStandingOrderFilter.startDate)]
		[TzSelectField(true, 0)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		startDate,

		[TzItem(TzStandingOrderFilter.name)]
		[TzSelectField(true, 1)]
		[TzTextCriteria(TzFilterDependentType.Client)]
		[TzOrderField]
		name,

		[TzItem(TzStandingOrderFilter.amount)]
		[TzSelectField(true, 2)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		amount,

		[TzItem(TzStandingOrderFilter.isDebit)]
		[TzSelectField(true, 3)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		isDebit,

		[TzItem(TzStandingOrderFilter.recurrence)]
		[TzSelectField(true, 4)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		recurrence,

		[TzItem(TzStandingOrderFilter.periodicity)]
		[TzSelectField(true, 5)]
		[TzCriteriaField(TzFilterDependentType.Client)]
		[TzOrderField]
		periodicity,
	}

	public enum TzStandingOrderPeriod
	{
		[TzLocalization(534600, "Weekly")]
		Weekly	=0,

		[TzLocalization(534601, "Monthly")]
		Monthly,

		[TzLocalization(534602, "Quarterly")]
		Quarterly,

		[TzLocalization(534603, "Half-Yearly")]
		HalfYearly,

		[TzLocalization(534604, "Yearly")]
		Yearly
	}
#pragma warning restore 1591
}
