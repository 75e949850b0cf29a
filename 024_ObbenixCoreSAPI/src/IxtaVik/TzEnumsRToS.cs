/*
 * Declares enums for required states, restore actions, SQL operators, rights kinds, table columns,
 * settings keys and standing-order periods. Many members carry attributes holding display text,
 * localization numbers or SQL text. The table enums bind each member to a column name and field
 * type of the table named by TzSetupTable. Several enums add alias members set equal to an
 * existing member, so other spellings yield the same value. An alias shares only the value and
 * carries no attributes of its own.
 */
using System;


namespace IxtaVik
{
#pragma warning disable 1591

	/// <summary>
	/// Stored as uint so that both can be uint.MaxValue, which has every bit set; a bit test such
	/// as (both &amp; optional) != 0 or (both &amp; requiered) != 0 is therefore true, while none
	/// (0) matches neither.
	/// </summary>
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

	/// <summary>
	/// Add is 1 and Overwrite is 2; CreateNew is only a second name for 1, so once stored it cannot
	/// be told apart from Add and it has no localization attribute of its own.
	/// </summary>
	public enum TzRestoreDBAction
	{
		[TzLocalization(537800, "None")]
		None,

		[TzLocalization(537801, "Add")]
		Add,

		[TzLocalization(537802, "Overwrite")]
		Overwrite,

		// Name des Agenten (TzRestoreDBControl): die Sicherung als neue Datenbank hinzufügen
		CreateNew = Add
	}

	/// <summary>
	/// The second AlternateName argument is empty for plain AND and OR, and holds NOT or EXISTS for
	/// each member whose phrase contains that word; the real members run 0 to 7 and every alias
	/// equals AND (0) or OR (1).
	/// </summary>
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
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		And = AND,
		AndOperator = AND,
		OpAnd = AND,
		and = AND,
		soAnd = AND,
		tzAnd = AND,
		tzopand = AND,
		Or = OR,
		OrOperator = OR,
		OpOr = OR,
		TzOr = OR,
		gpOR = OR,
		iOr = OR,
		kGroupOr = OR,
		or = OR,
		soOr = OR,
		tzOr = OR,
		/// <summary>
		/// A member appended after this line without an initializer would get OR + 1 = 2, the value
		/// of NOT, so new operators belong before the aliases or need an explicit value.
		/// </summary>
		tzopor = OR,
	}

	/// <summary>
	/// NONE is 0 and the real operators run from EQUAL (1) to LIKE_NO_ESCAPE_CS (14); the Name text
	/// for IN, NOT IN and LIKE has a space on each side, while the comparison symbols have none.
	/// </summary>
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

		/// <summary>
		/// All six LIKE variants share the Name " LIKE ", so that text cannot tell case sensitivity
		/// or escaping apart; only the enum value (9 to 14) does.
		/// </summary>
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
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		AreEqual = EQUAL,
		E = EQUAL,
		EQ = EQUAL,
		EQU = EQUAL,
		Eq = EQUAL,
		Equ = EQUAL,
		Equal = EQUAL,
		// TzBudgetReport.CreateFilter
		Equals = EQUAL,
		EqualTo = EQUAL,
		EqualsTo = EQUAL,
		Is = EQUAL,
		IsEqual = EQUAL,
		Is_Equal = EQUAL,
		OpEqual = EQUAL,
		PCompatibleEqual = EQUAL,
		S = EQUAL,
		TzEqual = EQUAL,
		TzEqualTo = EQUAL,
		eq = EQUAL,
		equal = EQUAL,
		iEqual = EQUAL,
		isEqual = EQUAL,
		opEQ = EQUAL,
		opEqual = EQUAL,
		opSQLEqual = EQUAL,
		soEQ = EQUAL,
		soEqual = EQUAL,
		sqlEqual = EQUAL,
		tzEqual = EQUAL,
		tzopEqual = EQUAL,
		tzopSame = EQUAL,
		tzsEqual = EQUAL,
		AreNotEqual = NOT_EQUAL,
		Different = NOT_EQUAL,
		DifferentThan = NOT_EQUAL,
		IsNot = NOT_EQUAL,
		Isnt = NOT_EQUAL,
		NE = NOT_EQUAL,
		NoEquel = NOT_EQUAL,
		NonEqual = NOT_EQUAL,
		NotEqual = NOT_EQUAL,
		NotEqualTo = NOT_EQUAL,
		OtherThan = NOT_EQUAL,
		Unequal = NOT_EQUAL,
		iNotEqual = NOT_EQUAL,
		notEqual = NOT_EQUAL,
		opNE = NOT_EQUAL,
		opNotEqual = NOT_EQUAL,
		opSQLNotEqual = NOT_EQUAL,
		soNE = NOT_EQUAL,
		soNotEqual = NOT_EQUAL,
		tzNotEqual = NOT_EQUAL,
		LSS = LESS,
		LT = LESS,
		Less = LESS,
		LessThan = LESS,
		Lt = LESS,
		opLESS = LESS,
		IsLessOrEqual = LESS_EQUAL,
		LE = LESS_EQUAL,
		LESS_OR_EQUAL = LESS_EQUAL,
		Le = LESS_EQUAL,
		LessEqual = LESS_EQUAL,
		LessOrEqual = LESS_EQUAL,
		LessThanEqual = LESS_EQUAL,
		LessThanOrEqual = LESS_EQUAL,
		LessThanOrEqualTo = LESS_EQUAL,
		LowerEqual = LESS_EQUAL,
		LtE = LESS_EQUAL,
		isLessEqual = LESS_EQUAL,
		lessOrEqual = LESS_EQUAL,
		lteq = LESS_EQUAL,
		opLessEqual = LESS_EQUAL,
		opLessOrEq = LESS_EQUAL,
		tzopLessOrEqual = LESS_EQUAL,
		SE = LESS_EQUAL,
		GT = MORE,
		Greater = MORE,
		GreaterThan = MORE,
		tzopGreater = MORE,
		GE = MORE_EQUAL,
		GEQ = MORE_EQUAL,
		GREATER_OR_EQUAL = MORE_EQUAL,
		Ge = MORE_EQUAL,
		GreaterEqual = MORE_EQUAL,
		GreaterOrEqual = MORE_EQUAL,
		GreaterOrEqualThan = MORE_EQUAL,
		GreaterThanEqualTo = MORE_EQUAL,
		GreaterThanOrEqual = MORE_EQUAL,
		GreaterThanOrEqualTo = MORE_EQUAL,
		GtE = MORE_EQUAL,
		MoreOrEqual = MORE_EQUAL,
		greaterOrEqual = MORE_EQUAL,
		gteq = MORE_EQUAL,
		isGreaterEqual = MORE_EQUAL,
		moreOrEqual = MORE_EQUAL,
		opGEQ = MORE_EQUAL,
		opGreatEqual = MORE_EQUAL,
		opGreaterEqual = MORE_EQUAL,
		opGreaterOrEq = MORE_EQUAL,
		tzGreaterEqual = MORE_EQUAL,
		tzLargerEqual = MORE_EQUAL,
		tzopGreaterOrEqual = MORE_EQUAL,
		EQUAL_OR = IN,
		EqualAny = IN,
		EqualOr = IN,
		EqualToMultiple = IN,
		/// <summary>
		/// Exists and contain both resolve to IN (7), not to a separate operator.
		/// </summary>
		Exists = IN,
		IIN = IN,
		In = IN,
		InList = IN,
		InTable = IN,
		IsIN = IN,
		IsIn = IN,
		MultipleValuesIn = IN,
		OpIn = IN,
		TzInList = IN,
		contain = IN,
		iInKWB = IN,
		isIn = IN,
		opFallsIn = IN,
		opIN = IN,
		opIn = IN,
		opSQLIn = IN,
		soIN = IN,
		soIn = IN,
		tzIN = IN,
		tzIn = IN,
		tzopIn = IN,
		NIN = NOT_IN,
		NotIN = NOT_IN,
		NotIn = NOT_IN,
		NotInList = NOT_IN,
		Like = LIKE,
		opLike = LIKE,
	}

	/// <summary>
	/// CATALOG is 3, which equals UserRights | ClientRights, so a bit test such as
	/// HasFlag(UserRights) is true for CATALOG; TOOLBAR is 4, a bit of its own.
	/// </summary>
	[Flags()]
	public enum TzSarKind
	{
		[TzLocalization(534250, "None")]
		None = 0,

		[TzLocalization(534251, "User Rights")]
		UserRights = 1,

		[TzLocalization(534252, "Client Rights")]
		ClientRights = 2,

		// Knotenarten der Rechtemaske (026 TzFormRights, älteres Rechtemodell): Menükatalog und Symbolleiste
		[TzLocalization("Catalog")]
		CATALOG = 3,

		[TzLocalization("Toolbar")]
		TOOLBAR = 4,

		// Name, unter dem 026 TzFormRights den Wert verwendet
		NONE = None,
	}

	//**********************************************************
	[TzSetupTable(TzTable.SelectField)]
	public enum TzSelectFieldFilter
	{
		/// <summary>
		/// Each member names a column and its field type; userFID and clientFID also carry a TzJoin
		/// to the user account and client key columns.
		/// </summary>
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
		/// <summary>
		/// Some aliases reach a column under another name: Guid is selectFieldID, FIELDdataViewID
		/// is dataViewFID and FieldOrKeyFID is itemFID.
		/// </summary>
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
	[TzSetupTable(TzTable.SelectField, true)]
	public enum TzSelectFieldFrnFilter
	{
		/// <summary>
		/// The only member, value 0; it names the same table as TzSelectFieldFilter, with a second
		/// TzSetupTable argument of true.
		/// </summary>
		[TzField("visibleOnInit", TzFieldType.False, false)]
		visibleOnInit
	}

	public enum TzServerServiceCommands
	{
		/// <summary>
		/// Numbering starts at 128, so Stop, Restart and Check are 129, 130 and 131; reordering the
		/// members changes these values.
		/// </summary>
		Start = 128,
		Stop,
		Restart,
		Check
	}

	[TzSetupTable(TzTable.Settings)]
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
		/// <summary>
		/// The with* keys run 0 to 8. Backup and DB both equal withBackupPath (3) and Status equals
		/// withBackupInfo (2). Base is withoutDatabases + 1 = 9, so it moves if keys are added
		/// before withoutDatabases.
		/// </summary>
		withPass = 0,
		withLocal,
		withBackupInfo,
		withBackupPath,
		withBackups,
		withChecked,
		withRestoreAction,
		withIsSetInactiveUsers,
		withoutDatabases,
		// Namen des Servers (Ergebnis der Sicherung): Pfad der Sicherung, Zustand (Fehler, Meldung, Grösse)
		Backup = withBackupPath,
		Status = withBackupInfo,
		// Name des Agenten (TzRestoreDBControl): Datenbanken mit Sicherungspfad zur Vorbereitung der Wiederherstellung
		DB = withBackupPath,
		// nur die Grundfelder (Verbindung der Datenbank), kein Zusatz: bllSetServerSettings vergleicht damit alte und neue Datenbanken
		Base = withoutDatabases + 1
	}

	//**********************************************************
	public enum TzStandingOrderDataView
	{
		/// <summary>
		/// TzItem ties each column to a TzStandingOrderFilter field. The visible columns take
		/// select positions 0 to 5 in declaration order, one less than their values 1 to 6.
		/// standingOrderID uses the three-argument TzSelectField with -1 and has no criteria or
		/// order attribute.
		/// </summary>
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
		Yearly,
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		Week = Weekly,
		Month = Monthly,
		Quarter = Quarterly,
		HalfYear = HalfYearly,
		Year = Yearly,
	}
#pragma warning restore 1591
}
