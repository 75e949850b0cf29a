/*
 * Declares shared enums: error levels, export kinds and targets, document handling choices, field
 * types, file kinds, payment jokers and fee types. It also declares table schemas for
 * financial-ratio and cash-flow trees, ESR settings, stored files and fiscal-year views. Schema
 * enums carry TzSetupTable on the type and TzField, TzDescription, TzJoin or TzReference on their
 * members, so each column's layout is written as attributes. View enums point back at schema
 * members through TzItem. Many members are aliases: they reuse an earlier member's value, carry
 * none of its attributes, and are indistinguishable from it once held as a value. The file also
 * declares one delegate.
 */
namespace IxtaVik
{
    using System;
    using System.ComponentModel;
    using System.Linq;

    /// <summary>
    /// The values are not sequential. Casting any other integer to this enum succeeds without error
    /// but yields a value that matches no member.
    /// </summary>
    public enum TzDirectDebitPaymentRecordType
    {
        HeadRecord = 0,
        PostalRecord = 0x2f,
        TotalRecord = 0x61
    }

    /// <summary>
    /// Only the five base members, valued 0 to 4, carry localization texts. OP_INSERT, PostingOnly
    /// and TakeToDeal all equal New (0), so a 0 turned back into a name can return any of the four.
    /// Compare values, not names.
    /// </summary>
    public enum TzDocHandlingKind
	{
		[TzLocalizationAttribute(150307, "New Transaction", null)]
		New = 0,
		[TzLocalizationAttribute(150306, "Override Transaction", null)]
		Override = 1,
		[TzLocalizationAttribute(150311, "Use Existing Transaction", null)]
		UseExisting = 2,
		[TzLocalizationAttribute(150308, "Ignore Transaction", null)]
		Ignore = 3,
		[TzLocalizationAttribute(150385, "New All Transactions", null)]
		NewAll = 4,
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		OP_INSERT = New,
		Overwrite = Override,
		// TzDataManager (Vorgabe): nur mit dem bestehenden Beleg verknüpfen
		LinkOnly = UseExisting,
		// neue Buchung (Standard beim Übertragen von Datenansichts-Zeilen in andere Mandanten)
		PostingOnly = New,
		// Name, unter dem der Export von Datenansichten (015) die Belege mitnimmt (als neue)
		TakeToDeal = New,
	}

    /// <summary>
    /// Eleven base members run from 0 to 10, each with a localization text. None is another name
    /// for OK, so a level of 0 reads as either.
    /// </summary>
    public enum TzErrorLevel
    {
        [TzLocalizationAttribute(0x7a120, "Command result", null)]
        OK = 0,
        [TzLocalizationAttribute(0x7a121, "Help message", null)]
        Help = 1,
        [TzLocalizationAttribute(0x7a122, "OBBENIX Server information", null)]
        Information = 2,
        [TzLocalizationAttribute(0x7a123, "OBBENIX SQL Server information", null)]
        SQLInformation = 3,
        [TzLocalizationAttribute(0x7a124, "OBBENIX Server warning", null)]
        Warning = 4,
        [TzLocalizationAttribute(0x7a125, "OBBENIX Server error", null)]
        Error = 5,
        [TzLocalizationAttribute(0x7a126, "OBBENIX SQL Server error", null)]
        SQLError = 6,
        [TzLocalizationAttribute(0x7a127, "Unknown message", null)]
        Unknown = 7,
        [TzLocalizationAttribute(0x7a128, "Error Protocol", null)]
        ErrorProtocol = 8,
        [TzLocalizationAttribute(0x7a129, "Error Rights", null)]
        ErrorRights = 9,
        /// <summary>
        /// The localization IDs run consecutively from OK to ErrorRights. ErrorMessage's ID is
        /// three above ErrorRights' rather than one, so an ID cannot be derived from the level by
        /// adding a fixed offset.
        /// </summary>
        [TzLocalizationAttribute(0x7a12c, "Error with message", null)]
        ErrorMessage = 10,
        None = OK
    }

    /// <summary>
    /// Values are implicit, 0 to 3 in declaration order. Inserting a member shifts every later
    /// value for anything that keeps these as numbers.
    /// </summary>
    public enum TzExportFieldKind
	{
		Exportable,
		AutoExportable,
		AlwaysExportable,
		NotExportable
	}

	public enum TzExportKind
	{
		/// <summary>
		/// Values start at 1, with FISCAL_YEAR, MANDALINK and CUSTOM following as 2, 3 and 4.
		/// default(TzExportKind) is therefore 0, which matches no member.
		/// </summary>
		FULL_CLIENT = 1,
		FISCAL_YEAR,
		MANDALINK,
		CUSTOM,
		// Namen der Aufrufer (009 JalraRex): Export eines Mandanten, eines Geschäftsjahrs, bis zum Mandalink-Datum oder nach Tabellenfilter
		Client = FULL_CLIENT,
		Full = FULL_CLIENT,
		Complete = FULL_CLIENT,
		ExportKind_Client = FULL_CLIENT,
		AllFiscalYears = FULL_CLIENT,
		FiscalYear = FISCAL_YEAR,
		Fiscal_Year = FISCAL_YEAR,
		ExportKind_Year = FISCAL_YEAR,
		FiscalYearSummary = FISCAL_YEAR,
		tzexkDataFiscalYear = FISCAL_YEAR,
		tzExportFiscalYear = FISCAL_YEAR,
		tzGetFiscalYear = FISCAL_YEAR,
		eDays = FISCAL_YEAR,
		AllClients = FISCAL_YEAR,
		Normal = FISCAL_YEAR,
		ACCOUNTS_CHART = FISCAL_YEAR,
		TransitionalPeriod = FISCAL_YEAR,
		MandaLink = MANDALINK,
		Mandalink = MANDALINK,
		eMandalink = MANDALINK,
		ExportKind_MandaLink = MANDALINK,
		tzGetMandalink = MANDALINK,
		tzMandaLink = MANDALINK,
		MANDALINK_DOC_LIST = MANDALINK,
		MandalinkMonatsabschluss = MANDALINK,
		Archive = MANDALINK,
		AssignedClients = MANDALINK,
		OutboundDocuments = MANDALINK,
		Datafile = CUSTOM,
		Self = CUSTOM,
		Update = CUSTOM,
		WithSelectedData = CUSTOM,
		Dump = CUSTOM,
		/// <summary>
		/// ExportKind_Unknown also equals CUSTOM (4). OneVATPeriod has no initializer, so it takes
		/// the previous member's value plus one, giving 5. Moving, removing or adding a member just
		/// above it changes that number.
		/// </summary>
		All = CUSTOM,
		// TzDataManager: ohne besondere Art, Export nach Tabellenfilter
		ExportKind_Unknown = CUSTOM,
		// 009 TzVATRateManager/TzVATPeriodGroupManager: nur die Sätze und Gruppen der letzten MWST-Periode
		OneVATPeriod,
	}

	/// <summary>
	/// XML is 0. HRM2 has no initializer and follows as 1.
	/// </summary>
	public enum TzExportTarget
	{
		[TzLocalizationAttribute(150003, "XML", null)]
		XML = 0,
		/// <summary>
		/// Unlike XML's numeric ID, this localization attribute passes nulls for ID and text and
		/// supplies only a fourth string.
		/// </summary>
		[TzLocalizationAttribute(null, null, null, "ID_HRM2")]
		HRM2
	}

	/// <summary>
	/// Columns of the formula item table: each formula row belongs to one tree view row through
	/// frTreeViewFID.
	/// </summary>
	[TzSetupTable((object)TzTable.FRFormulaItem)]
	public enum TzFRFormulaItemFilter
	{
		[TzField("frFormulaItemID", TzFieldType.Integer1m, new object[] { })]
		frFormulaItemID = 0,
		/// <summary>
		/// This join points at TzFRTreeViewFilter.frTreeViewID, whose own TzJoin lists this column
		/// and TzFRGroupItemFilter.frTreeViewFID. The link is therefore declared from both sides.
		/// </summary>
		[TzField("frTreeViewFID", TzFieldType.Integer1m, new object[] { }), TzCoincedenceField, TzJoin(TzFRTreeViewFilter.frTreeViewID, TzRemoveConstraint.Auto)]
		[TzDescription("Link to FR TRee", TzRequieredState.requiered)]
		frTreeViewFID = 1,
		[TzField("formulaString", TzFieldType.String, new object[] { }), TzLocalizationAttribute(510133, "formula", null)]
		[TzDescription("Formula", TzRequieredState.optional)]
		formulaString = 2,
		[TzField("formulaType", TzFieldType.Integer0, new object[] { })]
		[TzDescription("Value Type", TzRequieredState.requiered)]
		formulaType = 3,
		[TzField("isDebit", TzFieldType.True, new object[] { })]
		[TzDescription("Whether formula on Debit, otherwise on credit", TzRequieredState.requiered)]
		isDebit = 4,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		FRTreeViewID = frTreeViewFID,
		/// <summary>
		/// FRTreeViewID, FRTreeViewFID and FrTreeViewFID all equal frTreeViewFID (1), so the
		/// ID-style names here still denote the foreign key. ID, by contrast, is frFormulaItemID
		/// (0).
		/// </summary>
		FRTreeViewFID = frTreeViewFID,
		FrTreeViewFID = frTreeViewFID,
		ID = frFormulaItemID,
		#endregion
		// Namen des Formelbaums im Client (015 TzFCRFormulasTree)
		Formula = formulaString,
		FormulaType = formulaType,
		IsDebit = isDebit,
	}

	/// <summary>
	/// Columns taken from related tables. Each TzReference names the resulting column, the local
	/// key to follow and the target column, and the members take implicit values 0 to 2.
	/// </summary>
	[TzSetupTable((object)TzTable.FRFormulaItem, true)]
	public enum TzFRFormulaItemFrnFilter
	{
		/// <summary>
		/// clientFID takes two hops. It goes from the formula item through frTreeViewFID to the
		/// tree view. Then it goes through TzFRTreeViewFrnFilter.clientFID, which follows frTreeFID
		/// to TzFRTreeFilter.clientFID.
		/// </summary>
		[TzReference("clientFID", TzFRFormulaItemFilter.frTreeViewFID, TzFRTreeViewFrnFilter.clientFID)]
		clientFID,
		[TzReference("frTreeFID", TzFRFormulaItemFilter.frTreeViewFID, TzFRTreeViewFilter.frTreeFID)]
		frTreeFID,
		[TzReference("itemType", TzFRFormulaItemFilter.frTreeViewFID, TzFRTreeViewFilter.itemType)]
		itemType,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		FRTreeFID = frTreeFID,
		/// <summary>
		/// FRTreeViewType equals frTreeFID (1), not itemType (2).
		/// </summary>
		FRTreeViewType = frTreeFID,
		#endregion
	}

	/// <summary>
	/// Structure is 0 and SubStructure is 1. Group and Formula are only other names for them.
	/// </summary>
	public enum TzFRFormulaItemTreeType
	{
		Structure,
		SubStructure,
		// Namen der Knotenarten des Formelbaums im Client (015 TzFCRFormulasTree)
		Group = Structure,
		Formula = SubStructure,
	}

	/// <summary>
	/// Values start at 1, so 0 matches no member. TzFRTreeViewFrnFilter.formulaType falls back to
	/// '0' through IsNull, a value none of these members has.
	/// </summary>
	public enum TzFRFormulaType
	{
		[TzLocalizationAttribute(534300, "Amount", null)]
		Amount = 1,
		[TzLocalizationAttribute(534301, "Percentage", null)]
		Percentage = 2,
		[TzLocalizationAttribute(534302, "Absolute", null)]
		Absolute = 3,
		// Formeln der Finanzberichte (015 TzFormFCRFormulas): Anzeige des Ergebnisses als Betrag, Prozent, ganze Zahl
		Decimal = Amount,
		Percent = Percentage,
		Integer = Absolute,
	}

	/// <summary>
	/// Columns of the group item table: a group row belongs to one tree view row, like a formula
	/// row, and holds a flag and five label texts.
	/// </summary>
	[TzSetupTable((object)TzTable.FRGroupItem)]
	public enum TzFRGroupItemFilter
	{
		[TzField("frGroupItemID", TzFieldType.Integer1m, new object[] { })]
		frGroupItemID = 0,
		[TzField("frTreeViewFID", TzFieldType.Integer1m, new object[] { }), TzCoincedenceField, TzJoin(TzFRTreeViewFilter.frTreeViewID, TzRemoveConstraint.Auto)]
		[TzDescription("Link to FR/CF TRee", TzRequieredState.requiered)]
		frTreeViewFID = 1,
		[TzField("isFound", TzFieldType.True, new object[] { })]
		[TzDescription("Is Founds", TzRequieredState.requiered)]
		isFound = 2,
		[TzField("increase", TzFieldType.String, 0, 0x100)]
		[TzDescription("Increase text", TzRequieredState.requiered)]
		increase = 3,
		[TzField("decrease", TzFieldType.String, 0, 0x100)]
		[TzDescription("decrease text", TzRequieredState.requiered)]
		decrease = 4,
		[TzField("openingBalance", TzFieldType.String, 0, 0x100)]
		[TzDescription("openingBalance text", TzRequieredState.requiered)]
		openingBalance = 5,
		[TzField("closingBalance", TzFieldType.String, 0, 0x100)]
		[TzDescription("closingBalance text", TzRequieredState.requiered)]
		closingBalance = 6,
		[TzField("total", TzFieldType.String, 0, 0x100)]
		[TzDescription("total text", TzRequieredState.requiered)]
		total = 7,
		[TzField("changeOfFounds", TzFieldType.String, 0, 0x100)]
		[TzDescription("changeOfFounds text", TzRequieredState.requiered)]
		changeOfFounds = 8,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		FRTreeViewID = frTreeViewFID,
		FRTreeViewFID = frTreeViewFID,
		ID = frGroupItemID,
		FrTreeViewFID = frTreeViewFID,
		#endregion
		// Namen des Formelbaums im Client (015 TzFCRFormulasTree)
		IsFounds = isFound,
		Increase = increase,
		Decrease = decrease,
		Total = total,
		// Gruppen-Dialog des Formelbaums (015 TzFormFCRGroup)
		IsFunds = isFound,
	}

	/// <summary>
	/// Like the formula item references, clientFID reaches the tree's client in two hops through
	/// the tree view. The other three columns read the tree view row directly, and name also
	/// carries a localization attribute.
	/// </summary>
	[TzSetupTable((object)TzTable.FRGroupItem, true)]
	public enum TzFRGroupItemFrnFilter
	{
		[TzReference("clientFID", TzFRGroupItemFilter.frTreeViewFID, TzFRTreeViewFrnFilter.clientFID)]
		clientFID,
		[TzReference("itemType", TzFRGroupItemFilter.frTreeViewFID, TzFRTreeViewFilter.itemType)]
		itemType,
		[TzReference("name", TzFRGroupItemFilter.frTreeViewFID, TzFRTreeViewFilter.name)]
		[TzLocalizationAttribute(510132, "name", null)]
		name,
		[TzReference("description", TzFRGroupItemFilter.frTreeViewFID, TzFRTreeViewFilter.description)]
		description
	}

	/// <summary>
	/// Columns of the tree table: each tree belongs to a client and has an order, a name, a
	/// description and a type.
	/// </summary>
	[TzSetupTable((object)TzTable.FRTree)]
	public enum TzFRTreeFilter
	{
		[TzField("frTreeID", TzFieldType.Integer1m, new object[] { })]
		frTreeID = 0,
		[TzField("clientFID", TzFieldType.Integer1m, new object[] { }), TzCoincedenceField, TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
		[TzDescription("Link to Client", TzRequieredState.optional)]
		clientFID = 1,
		[TzField("treeOrder", TzFieldType.Integer0, new object[] { })]
		treeOrder = 2,
		[TzField("name", TzFieldType.String, 1, 0x80), TzCoincedenceField, TzLocalizationAttribute(510132, "name", null)]
		[TzDescription("name", TzRequieredState.optional)]
		name = 3,
		[TzField("description", TzFieldType.String, 0, 0x100)]
		[TzDescription("description", TzRequieredState.optional)]
		description = 4,
		[TzField("treeType", TzFieldType.Integer1m, new object[] { }), TzCoincedenceField]
		treeType = 5,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		Position = treeOrder,
		ID = frTreeID,
		ClientFID = clientFID,
		Sequence = treeOrder,
		ClientID = clientFID,
		ListPos = treeOrder,
		FRTreeType = treeType,
		SortNumber = treeOrder,
		Type = treeType,
		#endregion
		// Name der Formelseite des Hauptfensters (015 TzMISNavPane)
		Name = name,
	}

	/// <summary>
	/// FinancialRatio is 0 and is therefore the default value. CashFlow is 1, and every alias below
	/// equals one of these two.
	/// </summary>
	public enum TzFRTreeType
	{
		FinancialRatio,
		CashFlow,
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		Cash_Flow = CashFlow,
		// Namen des Formelbaums im Client (015 TzFCRFormulasTree)
		CashFlowStatement = CashFlow,
		// Kennzahlen-Baum (015 TzFormFCRGroup: ohne Fonds-Angaben)
		FCR = FinancialRatio,
		// Namen der Formelseite des Hauptfensters (015 TzMISNavPane): Kennzahlen- und Geldflussbaum
		frtFR = FinancialRatio,
		frtCF = CashFlow,
	}

	/// <summary>
	/// This view's only column is frTreeFID, which serves as a client-dependent criterion. Its two
	/// aliases are also 0.
	/// </summary>
	public enum TzFRTreeViewDataView
	{
		[TzItem(TzFRTreeViewFilter.frTreeFID), TzCriteriaField(TzFilterDependentType.Client)]
		frTreeFID = 0,
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		FRTreeViewFID = frTreeFID,
		// Namen des Formelbaums im Client (015 TzFCRFormulasTree)
		FRTreeFID = frTreeFID,
	}

	/// <summary>
	/// Columns of the tree view table: each row belongs to one tree, points to a parent row, has an
	/// order and a type, and may have formula or group details.
	/// </summary>
	[TzSetupTable((object)TzTable.FRTreeView)]
	public enum TzFRTreeViewFilter
	{
		/// <summary>
		/// This join lists the two detail tables' frTreeViewFID columns, the reverse side of the
		/// joins those tables declare back to this column.
		/// </summary>
		[TzField("frTreeViewID", TzFieldType.Integer1m, new object[] { }), TzJoin(new object[] { TzFRFormulaItemFilter.frTreeViewFID, TzFRGroupItemFilter.frTreeViewFID })]
		frTreeViewID = 0,
		[TzField("frTreeFID", TzFieldType.Integer1m, new object[] { }), TzCoincedenceField, TzJoin(TzFRTreeFilter.frTreeID, TzRemoveConstraint.Auto)]
		[TzDescription("Link to FR/CF tree", TzRequieredState.requiered)]
		frTreeFID = 1,
		[TzField("parentItemFID", TzFieldType.Integer1m, new object[] { })]
		parentItemFID = 2,
		[TzField("itemOrder", TzFieldType.Integer0, new object[] { })]
		itemOrder = 3,
		[TzField("name", TzFieldType.String, 1, 0x80), TzCoincedenceField, TzLocalizationAttribute(510132, "name", null)]
		[TzDescription("name", TzRequieredState.optional)]
		name = 4,
		[TzField("description", TzFieldType.String, 0, 0x100)]
		[TzDescription("description", TzRequieredState.optional)]
		description = 5,
		[TzField("itemType", TzFieldType.Integer1m, new object[] { })]
		itemType = 6,
		[TzField("isExapnded", TzFieldType.True, new object[] { })]
		isExapnded = 7,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		FRTreeFID = frTreeFID,
		/// <summary>
		/// Type, RowType and TreeType all equal itemType (6). ID, Entry_ID and ID_FS_Row all equal
		/// frTreeViewID (0).
		/// </summary>
		Type = itemType,
		ID = frTreeViewID,
		Entry_ID = frTreeViewID,
		ParentFID = parentItemFID,
		ParentID = parentItemFID,
		RowType = itemType,
		#endregion
		// Namen des Formelbaums im Client (015 TzFCRFormulasTree)
		TreeType = itemType,
		Order = itemOrder,
		Name = name,
		Description = description,
		// Gruppen-Dialog (015 TzFormFCRGroup): gespeicherte Zeile (-1: neu, noch ohne Ergebnis)
		ID_FS_Row = frTreeViewID,
	}

	/// <summary>
	/// Columns added to tree view rows from the tree, formula item and group item tables, with
	/// implicit values 0 to 9.
	/// </summary>
	[TzSetupTable((object)TzTable.FRTreeView, true)]
	public enum TzFRTreeViewFrnFilter
	{
		[TzReference("clientFID", TzFRTreeViewFilter.frTreeFID, TzFRTreeFilter.clientFID)]
		clientFID,
		[TzReference("treeName", TzFRTreeViewFilter.frTreeFID, TzFRTreeFilter.name)]
		treeName,
		/// <summary>
		/// The second argument wraps the referenced value in IsNull, so a null formulaString reads
		/// as '', formulaType as '0', and isDebit and isFound as 1. decrease, increase and total
		/// have no such fallback.
		/// </summary>
		[TzReference("formulaString", "IsNull(<?>, '')", TzFRTreeViewFilter.frTreeViewID, TzFRFormulaItemFilter.formulaString)]
		formulaString,
		[TzReference("formulaType", "IsNull(<?>, '0')", TzFRTreeViewFilter.frTreeViewID, TzFRFormulaItemFilter.formulaType)]
		formulaType,
		[TzReference("isDebit", "IsNull(<?>, 1)", TzFRTreeViewFilter.frTreeViewID, TzFRFormulaItemFilter.isDebit)]
		isDebit,
		[TzReference("isFound", "IsNull(<?>, 1)", TzFRTreeViewFilter.frTreeViewID, TzFRGroupItemFilter.isFound)]
		isFound,
		[TzReference("decrease", TzFRTreeViewFilter.frTreeViewID, TzFRGroupItemFilter.decrease)]
		decrease,
		[TzReference("increase", TzFRTreeViewFilter.frTreeViewID, TzFRGroupItemFilter.increase)]
		increase,
		[TzReference("total", TzFRTreeViewFilter.frTreeViewID, TzFRGroupItemFilter.total)]
		total,
		/// <summary>
		/// result is the only member declared with TzField rather than TzReference. Its value is 9,
		/// which Result and TotalEndPeriod share.
		/// </summary>
		[TzField("result", TzFieldType.Decimal0, false)]
		result,

		#region Aliasnamen (009_JalraRex)
		// Namen, unter denen 009_JalraRex die Spalten anspricht
		Expression = formulaString,
		Expression2 = formulaString,
		ClientFID = clientFID,
		Result = result,
		#endregion
		// Namen des Formelbaums im Client (015 TzFCRFormulasTree)
		IsFounds = isFound,
		// Gruppen-Dialog (015 TzFormFCRGroup): Soll/Haben und Ergebnis der Zeile
		ID_Base_Type_Balance = isDebit,
		TotalEndPeriod = result,
	}

    /// <summary>
    /// Columns of the ESR settings table: number positions within ESR files, search switches,
    /// trimming switches and tolerances for each client.
    /// </summary>
    [TzSetupTable((object)TzTable.ESRDetail)]
    public enum TzESRDetailFilter
    {
        [TzField("esrDetailID", TzFieldType.Integer1m, new object[] { })]
        [TzDescription("ESRDetail unique identifier", TzRequieredState.optional)]
        esrDetailID = 0,
        /// <summary>
        /// The attributes here appear in a different order from the other clientFID columns. C#
        /// attribute order carries no meaning, so this column is declared the same way as they are.
        /// </summary>
        [TzCoincedenceField, TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto), TzField("clientFID", TzFieldType.Integer1m, new object[] { })]
        [TzDescription("Link to Client", TzRequieredState.optional)]
        clientFID = 1,
        [TzField("partyNumIndex", TzFieldType.Integer0, new object[] { })]
        [TzDescription("Index in ESR file from where party num begin", TzRequieredState.requiered)]
        partyNumIndex = 2,
        [TzField("partyNumLength", TzFieldType.Integer0, new object[] { })]
        [TzDescription("Length of party number within ESR file", TzRequieredState.requiered)]
        partyNumLength = 3,
        [TzField("invoiceNumIndex", TzFieldType.Integer0, new object[] { })]
        [TzDescription("Index in ESR file from where invoice num begin", TzRequieredState.requiered)]
        invoiceNumIndex = 4,
        [TzField("invoiceNumLength", TzFieldType.Integer0, new object[] { })]
        [TzDescription("Length of invoice number within ESR file", TzRequieredState.requiered)]
        invoiceNumLength = 5,
        [TzField("useReferenceNumber", TzFieldType.True, new object[] { })]
        [TzDescription("Whether the reference number used to search invoice", TzRequieredState.requiered)]
        useReferenceNumber = 6,
        [TzField("useInvoiceFreeNumber", TzFieldType.False, new object[] { })]
        [TzDescription("Whether the invocie free number used to search invoice", TzRequieredState.requiered)]
        useInvoiceFreeNumber = 7,
        [TzField("usePartyFreeNumber", TzFieldType.False, new object[] { })]
        [TzDescription("Whether the party free number used to search invoice", TzRequieredState.requiered)]
        usePartyFreeNumber = 8,
        [TzField("discountToleranceAmount", TzFieldType.Decimal0, new object[] { })]
        [TzDescription("Amount used for automatic discount calculation", TzRequieredState.optional)]
        discountToleranceAmount = 9,
        [TzField("writeOffToleranceAmount", TzFieldType.Decimal0, new object[] { })]
        [TzDescription("Amount used for automatic write off calculation", TzRequieredState.optional)]
        writeOffToleranceAmount = 10,
        [TzField("trimPartyFreeNumber", TzFieldType.False, new object[] { })]
        [TzDescription("Whether the to trim party free number to search invoice", TzRequieredState.requiered)]
        trimPartyFreeNumber = 11,
        [TzField("trimInvoiceFreeNumber", TzFieldType.False, new object[] { })]
        [TzDescription("Whether the to trim invoice free number to search invoice", TzRequieredState.requiered)]
        trimInvoiceFreeNumber = 12,
        /// <summary>
        /// toleranceDays is the only column here without a TzDescription.
        /// </summary>
        [TzField("toleranceDays", TzFieldType.Integer0, new object[] { })]
        toleranceDays = 13,
        // Spaltennamen der Aufrufer (009 und ältere Schemata)
        ClientFID = clientFID,
        DiscountToleranceAmount = discountToleranceAmount,
        esrDetailFID = esrDetailID,
        InvoiceNumIndex = invoiceNumIndex,
        InvoiceNumLength = invoiceNumLength,
        PartyNumIndex = partyNumIndex,
        PartyNumLength = partyNumLength,
        ToleranceDays = toleranceDays,
        TrimInvoiceFreeNumber = trimInvoiceFreeNumber,
        TrimPartyFreeNumber = trimPartyFreeNumber,
        UseInvoiceFreeNumber = useInvoiceFreeNumber,
        UsePartyFreeNumber = usePartyFreeNumber,
        UseReferenceNumber = useReferenceNumber,
        WriteOffToleranceAmount = writeOffToleranceAmount,
        InvoiceNumberIndex = invoiceNumIndex,
        InvoiceNumberLength = invoiceNumLength,
        PartyNumberIndex = partyNumIndex,
        PartyNumberLength = partyNumLength,
    }

    /// <summary>
    /// Each value equals the digit in its $ token; for example, invoiceNum is 3 with "$3".
    /// </summary>
    public enum TzESRJokers
	{
		[TzFieldJoker(530400, "$1", "Party Short Name", TzInvoiceFrnFilter.partyShortName)]
		partyShortName = 1,
		/// <summary>
		/// numberOfPostings names its source with the string "postingNumber", while the other
		/// jokers name a filter member.
		/// </summary>
		[TzFieldJoker(530401, "$2", "Number of postings", "postingNumber")]
		numberOfPostings = 2,
		[TzFieldJoker(530402, "$3", "Invoice#", TzInvoiceFilter.invoiceNum)]
		invoiceNum = 3,
		[TzFieldJoker(530403, "$4", "Party#", TzInvoiceFrnFilter.partyNum)]
		partyNum = 4,
		[TzFieldJoker(530004, "$5", "Free#", TzInvoiceFilter.freeInvoiceNum)]
		invoiceFreeNum = 5,
		[TzFieldJoker(530404, "$6", "Party Name", TzInvoiceFrnFilter.partyName)]
		partyName = 6,
		/// <summary>
		/// remarks uses the same localization ID and source column as TzEZAGJokers.remarks.
		/// </summary>
		[TzFieldJoker(530307, "$7", "Remarks", TzInvoiceFilter.remarks)]
		remarks = 7
	}

	/// <summary>
	/// Issuer is 0 and therefore the default value, with text "OUR". Payee is 1, with text "BEN".
	/// </summary>
	public enum TzEZAGFeeChargeType
	{
		[TzText("OUR")]
		Issuer,
		[TzText("BEN")]
		Payee,
		// Namen der EZAG-Einstellungen (027 PayblesOrderSettings_EZAG: Vorgabe "zu Lasten unserer Bank" = OUR,
		// 015 PaymentOrderSettingsControl_Payables_EZAG: Gebühren beim Auftraggeber bzw. beim Begünstigten)
		ZuLastenUnsererBank = Issuer,
		EZAG_Issuer = Issuer,
		EZAG_Payee = Payee
	}

	/// <summary>
	/// Values 1 to 7 match their $ tokens, as in TzESRJokers.
	/// </summary>
	public enum TzEZAGJokers
	{
		[TzFieldJoker(530600, "$1", "Invoice Date", TzInvoiceFilter.invoiceDate)]
		invoiceDate = 1,
		[TzFieldJoker(530601, "$2", "Our Customer#", TzInvoiceFrnFilter.ourCustomerNum)]
		ourCustomerNum = 2,
		[TzFieldJoker(530602, "$3", "Invoice Text", TzInvoiceFilter.text)]
		invoiceText = 3,
		/// <summary>
		/// supplierInvoiceNum reads TzInvoiceFilter.freeInvoiceNum, the same column as
		/// TzESRJokers.invoiceFreeNum.
		/// </summary>
		[TzFieldJoker(530603, "$4", "Supplier Invoice#", TzInvoiceFilter.freeInvoiceNum)]
		supplierInvoiceNum = 4,
		[TzFieldJoker(530604, "$5", "Invoice#", TzInvoiceFilter.invoiceNum)]
		invoiceNum = 5,
		[TzFieldJoker(530605, "$6", "Payslip Code", TzInvoiceFilter.payslipCode)]
		payslipCode = 6,
		[TzFieldJoker(530307, "$7", "Remarks", TzInvoiceFilter.remarks)]
		remarks = 7
	}

	/// <summary>
	/// Parameter names given by the Name attribute, with values 0 to 16 in declaration order. Only
	/// these base members carry a Name, and the aliases below carry none.
	/// </summary>
	public enum TzFieldParam
	{
		[Name("")]
		NONE,
		[Name("clientFID")]
		clientFID,
		[Name("fiscalYearFID")]
		fiscalYearFID,
		[Name("accAreaFID")]
		accAreaFID,
		[Name("coaViewFID")]
		coaViewFID,
		[Name("userFID")]
		userFID,
		[Name("userGroupFID")]
		userGroupFID,
		[Name("type")]
		type,
		[Name("discountDate")]
		discountDate,
		[Name("accountFID")]
		accountFID,
		[Name("transactionType")]
		transactionType,
		[Name("vatPeriodFID")]
		vatPeriodFID,
		[Name("periodFrom")]
		periodFrom,
		[Name("periodUntil")]
		periodUntil,
		[Name("executionDate")]
		executionDate,
		/// <summary>
		/// Only dailyRounding and currentPaymentId have names that begin with @. The rest are bare
		/// column names.
		/// </summary>
		[Name("@dailyRounding")]
		dailyRounding,
		/// <summary>
		/// currentPaymentId is the only member with a DefaultValue attribute, and that attribute is
		/// typed as Guid.
		/// </summary>
		[Name("@currentPaymentId"), DefaultValue(typeof(Guid), "00000000-0000-0000-0000-000000000000")]
		currentPaymentId,
		// Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
		ClientID = clientFID,
		CompanyID = clientFID,
		EntityID = clientFID,
		ImpClientID = clientFID,
		CalBalanceFiscalYearFID = fiscalYearFID,
		Client = fiscalYearFID,
		FinYearID = fiscalYearFID,
		FISCAL_YEAR_ID = fiscalYearFID,
		FiscalYear = fiscalYearFID,
		FiscalYearDB = fiscalYearFID,
		FiscalYearEnd = fiscalYearFID,
		FiscalYearFID = fiscalYearFID,
		FiscalYearFilter = fiscalYearFID,
		FiscalYearID = fiscalYearFID,
		FISCALYEARID = fiscalYearFID,
		fiscalYearID = fiscalYearFID,
		fldFISCALYEARID = fiscalYearFID,
		fldparamFiscalYearId = fiscalYearFID,
		FY = fiscalYearFID,
		GlobalPeriodYearFID = fiscalYearFID,
		ParamFiscalYear = fiscalYearFID,
		P02 = fiscalYearFID,
		UseExeRate = fiscalYearFID,
		Value2 = fiscalYearFID,
		SubId = coaViewFID,
		AssignedAccInfo = userFID,
		CurrentAppLoginIgnoreCase1 = userFID,
		P05 = userFID,
		P10 = type,
		AccountingDate = discountDate,
		AsOfDate = discountDate,
		baseDate = discountDate,
		Date = discountDate,
		DateParam = discountDate,
		Date_BeginningCapitalization = discountDate,
		fldDATUMTO = discountDate,
		fldparamDate1 = discountDate,
		OverdueDate = discountDate,
		ParamDate = discountDate,
		TransDate = discountDate,
		tzParamDate1 = discountDate,
		VATPeriod_vatperiodID = vatPeriodFID,
		VatPeriodID = vatPeriodFID,
		Date_BeginningAccountPlan = periodFrom,
		StaticDate2 = periodFrom,
		LowerLimitDate = periodFrom,
		Date_EndAccountPlan = periodUntil,
		StaticDate1 = periodUntil,
		StaticDate3 = periodUntil,
		ExecutionDate = executionDate,
		DailyRounding = dailyRounding,
		TextValue = dailyRounding,
		SelectId = currentPaymentId,
	}

	/// <summary>
	/// Implicit values run in declaration order, from False = 0 to VarBinary = 20, with no aliases.
	/// Anything that keeps these as numbers depends on this order.
	/// </summary>
	public enum TzFieldType
	{
		False,
		True,
		String,
		StringNoTrim,
		Version,
		Byte0,
		Byte1,
		Integer0,
		Integer1,
		Integer1m,
		Decimal0,
		Decimal1,
		Decimal100,
		DateTime,
		Date,
		DateMin,
		DateMax,
		SqlDateMin,
		Guid,
		Array,
		VarBinary
	}

	/// <summary>
	/// Unknown is 0 and so the default value. The others follow in order up to Xll = 11.
	/// </summary>
	public enum TzFileEnum
	{
		Unknown,
		Exe,
		Dll,
		Lng,
		Llx,
		Ocx,
		Cpl,
		Xml,
		ClientXML,
		ReportXML,
		LocalizationJson,
		Xll
	}

    /// <summary>
    /// Unlike the usual event handler pattern, this delegate takes no sender, only the event data.
    /// </summary>
    public delegate void TzFileProcessEventHandler(TzFileProcessEventArg e);

    /// <summary>
    /// Columns of the stored files table: a string id and an Array-typed content column.
    /// </summary>
    [TzSetupTable((object)TzTable.Files)]
	public enum TzFilesFilter
	{
		[TzField("id", TzFieldType.String, 0x20, 0), TzDescription("Files unique identifier", TzRequieredState.requiered)]
		id = 0,
		[TzField("content", TzFieldType.Array, new object[] { })]
		[TzDescription("Compressed file content", TzRequieredState.requiered)]
		content = 1
	}

	/// <summary>
	/// Passed to TzCriteriaField and TzTextCriteria in the data views here. Every use in these
	/// files passes Client (0).
	/// </summary>
	public enum TzFilterDependentType
	{
		Client,
		FiscalYear
	}

	public enum TzFiscalYearDataView
	{
		/// <summary>
		/// fiscalYearID and resultAccountFID use TzSelectField(true, false, -1). The other nine
		/// columns have select positions 0 to 8 in declaration order.
		/// </summary>
		[TzItem(TzFiscalYearFilter.fiscalYearID), TzSelectField(true, false, -1)]
		fiscalYearID = 0,
		[TzItem(TzFiscalYearFilter.name), TzOrderField, TzTextCriteria(TzFilterDependentType.Client), TzSelectField(true, new object[] { 0 })]
		name = 1,
		[TzItem(TzFiscalYearFilter.dateFrom), TzOrderField, TzCriteriaField(TzFilterDependentType.Client), TzSelectField(true, new object[] { 1 })]
		dateFrom = 2,
		[TzItem(TzFiscalYearFilter.dateUntil), TzOrderField, TzCriteriaField(TzFilterDependentType.Client), TzSelectField(true, new object[] { 2 })]
		dateUntil = 3,
		[TzItem(TzFiscalYearFilter.docdateFrom), TzOrderField, TzCriteriaField(TzFilterDependentType.Client), TzSelectField(true, new object[] { 3 })]
		docdateFrom = 4,
		[TzItem(TzFiscalYearFilter.docdateUntil), TzOrderField, TzCriteriaField(TzFilterDependentType.Client), TzSelectField(true, new object[] { 4 })]
		docdateUntil = 5,
		[TzItem(TzFiscalYearFilter.closedFlag), TzOrderField, TzCriteriaField(TzFilterDependentType.Client), TzSelectField(true, new object[] { 5 })]
		closedFlag = 6,
		/// <summary>
		/// Value 7 is skipped, so accountCode is 8. The members therefore reach 11 although there
		/// are only eleven of them, and their select positions stay 0 to 8 without a gap.
		/// </summary>
		[TzItem(TzFiscalYearFrnFilter.accountCode), TzOrderField, TzCriteriaField(TzFilterDependentType.Client), TzSelectField(true, new object[] { 6 })]
		accountCode = 8,
		[TzItem(TzFiscalYearFilter.resultAccountFID), TzSelectField(true, false, -1)]
		resultAccountFID = 9,
		/// <summary>
		/// name, modifyDate and userName use TzTextCriteria. The other listed columns use
		/// TzCriteriaField.
		/// </summary>
		[TzItem(TzFiscalYearFilter.modifyDate), TzOrderField, TzSelectField(true, new object[] { 7 }), TzTextCriteria(TzFilterDependentType.Client)]
		modifyDate = 10,
		[TzItem(TzFiscalYearFrnFilter.userName), TzOrderField, TzSelectField(true, new object[] { 8 }), TzTextCriteria(TzFilterDependentType.Client)]
		userName = 11,

		// Geschäftsjahr-Liste (015)
		Name = name,
		DateFrom = dateFrom,
		DateUntil = dateUntil,
		DocDateFrom = docdateFrom,
		DocDateUntil = docdateUntil,
		ClosedFlag = closedFlag,
		/// <summary>
		/// ResultAccount equals accountCode (8), the code taken from TzFiscalYearFrnFilter, not
		/// resultAccountFID (9).
		/// </summary>
		ResultAccount = accountCode,
		ModifyDate = modifyDate,
		UserName = userName,
	}
}
