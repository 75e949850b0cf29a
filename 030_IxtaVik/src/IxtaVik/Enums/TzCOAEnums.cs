/*
 * Declares six enums whose members stand for the columns of the tables tagged by each TzSetupTable
 * attribute. Field members carry a TzField with the column string and field type, and most add
 * descriptions, joins, references or localization ids that point at members of this file's and
 * other enums. For example, the grid-column reference chain runs through fiscalYearFID to
 * TzFiscalYearFilter.dateFrom. After the attributed fields, most enums list alias members that
 * reuse a field's value, so one column answers to many names. There is no runtime state; only
 * declaration order matters, because it fixes each field's integer value.
 */
using System;

namespace IxtaVik
{
    //---------------------------------------------------------------------------
    [TzSetupTable(TzTable.COA)]
    public enum TzCOAFilter
    {
        //  COA table fields
        //
        [TzField("coaID", TzFieldType.Integer1m)]
        [TzDescription("COA unique identifier", TzRequieredState.requiered)]
        coaID = 0,
        /// <summary>
        /// With coaID set to 0, the following fields take implicit values: clientFID 1, name 2,
        /// isMaster 3 and creationDate 4. Inserting or reordering field members shifts these
        /// numbers, and every alias that names a field moves with it, but integers held outside the
        /// enum would then denote a different column.
        /// </summary>
        [TzField("clientFID", TzFieldType.Integer1m)]
        [TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField()]
        [TzDescription("Link to Client", TzRequieredState.optional)]
        clientFID,
        // =============================================================
        [TzField("name", TzFieldType.String, 1, 50)]
        [TzCoincedenceField()]
        [TzDescription("COA name", TzRequieredState.requiered)]
        [TzLocalization(510128, "name", null)]
        name,
        // =============================================================
        [TzField("isMaster", TzFieldType.True)]
        [TzCoincedenceField()]
        [TzValidationRedirectField(true)]
        [TzDescription("Shows is this COA master(true = 1) or not (false = 0)", TzRequieredState.requiered)]
        isMaster,
        // =============================================================
        [TzField("creationDate", TzFieldType.DateTime)]
        [TzDescription("COA creation date", TzRequieredState.requiered)]
        creationDate,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        COAID = coaID,
        /// <summary>
        /// Each alias takes the value of the field it names, so COAID, ID, tintCOAID and PKey all
        /// equal coaID (0). Since several names share one value, Enum.ToString on such a value may
        /// return any of them, and two aliases of the same field cannot both be case labels in one
        /// switch.
        /// </summary>
        COAClientID = clientFID,
        COAName = name,
        ID = coaID,
        ClientID = clientFID,
        tblnMaster = isMaster,
        flCLI_ID = clientFID,
        tintCOAID = coaID,
        tstrAcctCOADescription = name,
        ClID = clientFID,
        Name = name,
        clientID = clientFID,
        flREC_ID = coaID,
        tintClientID = clientFID,
        COAFID = coaID,
        COAFItem = clientFID,
        COAGUID = coaID,
        COA_Name = name,
        ClientFID = clientFID,
        ClientId = clientFID,
        Description = name,
        FYGUID = clientFID,
        IsDefault = isMaster,
        IsPrimary = isMaster,
        PKey = coaID,
        Standard = isMaster,
        agencyFID = clientFID,
        #endregion

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        IsCompanyCOA = isMaster,
        /// <summary>
        /// IsCompanyCOA is another name for isMaster (3), alongside IsDefault, IsPrimary and
        /// Standard, while coaYear is simply creationDate (4).
        /// </summary>
        coaYear = creationDate,
        #endregion
        // Namen des Dialogs "Neuer Kontenplan" (015 TzFormCOAWizard)
        NAME = name,
        // Spaltennamen der Sage-Migration (015 Target-Mapper)
        ctName = name,
        /// <summary>
        /// New field members belong above the alias lists. A member without an initializer placed
        /// after ctCreationDate would get creationDate + 1 = 5, which is free here, but in other
        /// enums the same step lands on an existing field's value.
        /// </summary>
        ctIsMaster = isMaster,
        ctCreationDate = creationDate,
    }
    //---------------------------------------------------------------------------
    [TzSetupTable(TzTable.COA, true)]
    public enum TzCOAFrnFilter
    {
        //  Link to template
        //
        [TzField("templateFID", TzFieldType.Integer1m, false)]
        templateFID = 0,
        //  Client GUID
        //
        [TzValidationOption(UseInValidation = false)]
        [TzReference("clientGUID", TzCOAFilter.clientFID, TzClientFilter.GUID)]
        clientGUID,
        // Name, unter dem der Kontenplan-Baum (015 TzCOATree) den Kontenplan als Vorlage (Master) verknüpft
        MasterCOAFID = templateFID,
        // TzFormCOAWizard: Kontenplan, von dem der neue kopiert wird (-1: leer)
        FRN_COA_ID = templateFID,
    }
    //---------------------------------------------------------------------------
    [TzSetupTable(TzTable.COAGridColumn)]
    public enum TzCOAGridColumnFilter
    {
        //  COA Grid Column table fields
        //
        [TzField("coaGridColumnID", TzFieldType.Integer1m)]
        [TzDescription("COA Grid Column unique identifier", TzRequieredState.requiered)]
        coaGridColumnID = 0,
        /// <summary>
        /// Unlike clientFID in TzCOAFilter, the client link here is marked requiered, though it
        /// joins TzClientFilter.clientID with the same TzRemoveConstraint.Auto.
        /// </summary>
        [TzField("clientFID", TzFieldType.Integer1m)]
        [TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField()]
        [TzDescription("Link to Client", TzRequieredState.requiered)]
        clientFID,
        /// <summary>
        /// Both the fiscal-year and budget links are optional. TzCOAGridColumnFrnFilter follows
        /// each of them to a start date.
        /// </summary>
        [TzField("fiscalYearFID", TzFieldType.Integer1m)]
        [TzJoin(TzFiscalYearFilter.fiscalYearID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField()]
        [TzDescription("Link to Fiscal Year", TzRequieredState.optional)]
        fiscalYearFID,
        [TzField("budgetFID", TzFieldType.Integer1m)]
        [TzJoin(TzBudgetFilter.budgetID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField()]
        [TzDescription("Link to Budget", TzRequieredState.optional)]
        budgetFID,
        /// <summary>
        /// columnType uses Integer1m while columnOrder uses Integer0, so the two are declared with
        /// different field types even though both are requiered.
        /// </summary>
        [TzField("columnType", TzFieldType.Integer1m)]
        [TzCoincedenceField()]
        [TzDescription("Column type", TzRequieredState.requiered)]
        columnType,
        /// <summary>
        /// columnOrder and columnName are the only grid-column fields besides the key without
        /// TzCoincedenceField.
        /// </summary>
        [TzField("columnOrder", TzFieldType.Integer0)]
        [TzDescription("Column oder", TzRequieredState.requiered)]
        columnOrder,
        /// <summary>
        /// The three flags isPreviousYear, isBalanceCF and isPercentage use TzFieldType.False.
        /// </summary>
        [TzField("isPreviousYear", TzFieldType.False)]
        [TzCoincedenceField()]
        [TzDescription("Whether column is for previous fiscal year", TzRequieredState.optional)]
        isPreviousYear,
        [TzField("isBalanceCF", TzFieldType.False)]
        [TzCoincedenceField()]
        [TzDescription("Whether column is for balance CF", TzRequieredState.optional)]
        isBalanceCF,
        [TzField("isPercentage", TzFieldType.False)]
        [TzCoincedenceField()]
        [TzDescription("Whether formula column is for percentage", TzRequieredState.optional)]
        isPercentage,
        /// <summary>
        /// dateFrom and dateUntil differ in field type (DateMin and DateMax), and each names itself
        /// in TzXmlDateReplaceField.
        /// </summary>
        [TzField("dateFrom", TzFieldType.DateMin)]
        [TzCoincedenceField()]
        [TzXmlDateReplaceField(TzCOAGridColumnFilter.dateFrom)]
        [TzDescription("Date from", TzRequieredState.optional)]
        dateFrom,
        [TzField("dateUntil", TzFieldType.DateMax)]
        [TzCoincedenceField()]
        [TzXmlDateReplaceField(TzCOAGridColumnFilter.dateUntil)]
        [TzDescription("Date until", TzRequieredState.optional)]
        dateUntil,
        /// <summary>
        /// The two joker strings are declared with 0 and 64, beside the dateFrom and dateUntil
        /// fields they mirror by name.
        /// </summary>
        [TzField("dateFromJoker", TzFieldType.String, 0, 64)]
        [TzCoincedenceField()]
        [TzDescription("Date joker from", TzRequieredState.optional)]
        dateFromJoker,
        [TzField("dateUntilJoker", TzFieldType.String, 0, 64)]
        [TzCoincedenceField()]
        [TzDescription("Date joker until", TzRequieredState.optional)]
        dateUntilJoker,
        /// <summary>
        /// value and the two title strings pass no numbers after TzFieldType.String, unlike the
        /// joker fields above.
        /// </summary>
        [TzField("value", TzFieldType.String)]
        [TzCoincedenceField()]
        [TzDescription("Value of column. F.ex. formula", TzRequieredState.optional)]
        value,
        [TzField("balanceTitle", TzFieldType.String)]
        [TzCoincedenceField()]
        [TzDescription("Column title for balance area", TzRequieredState.optional)]
        balanceTitle,
        [TzField("nominalTitle", TzFieldType.String)]
        [TzCoincedenceField()]
        [TzDescription("Column title for nominal area", TzRequieredState.optional)]
        nominalTitle,
        /// <summary>
        /// columnName is the last field, with value 16, counting from coaGridColumnID 0.
        /// </summary>
        [TzField("columnName", TzFieldType.String)]
        [TzDescription("Generated column name", TzRequieredState.optional)]
        columnName,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ColumnOrder = columnOrder,
        /// <summary>
        /// Several aliases overlap: ColumnOrder, WithOrder and OrderIndex are all columnOrder (5),
        /// and ColumnType, Type and AmountReportColumnType are all columnType (4). Unlike
        /// TzCOAFilter, where Description is name, Description here is columnName (16).
        /// </summary>
        ID = coaGridColumnID,
        ClientFID = clientFID,
        DateFromJoker = dateFromJoker,
        DateUntilJoker = dateUntilJoker,
        WithOrder = columnOrder,
        DateFrom = dateFrom,
        DateUntil = dateUntil,
        ColumnType = columnType,
        Value = value,
        CalcFormulaAmount = value,
        FiscalYearFID = fiscalYearFID,
        Type = columnType,
        AmountReportColumnType = columnType,
        ColumnIsPY = isPreviousYear,
        ColumnName = columnName,
        BalanceColumnText = balanceTitle,
        COAGridColumnID = coaGridColumnID,
        ClientID = clientFID,
        ClientId = clientFID,
        ColumnIsCF = isBalanceCF,
        ColumnIsPercentage = isPercentage,
        Description = columnName,
        IncomeExpenseColumnText = nominalTitle,
        OrderIndex = columnOrder,
        Template = balanceTitle,
        /// <summary>
        /// Title is nominalTitle (15), so a member without an initializer added after it would get
        /// 16, the same value as columnName. Fields therefore have to be added above the alias
        /// region.
        /// </summary>
        Title = nominalTitle,
        #endregion
    }
    //---------------------------------------------------------------------------
    [TzSetupTable(TzTable.COAGridColumn, true)]
    public enum TzCOAGridColumnFrnFilter
    {
        //  Date from of fiscal year
        //
        [TzReference("fiscalYearDateFrom", TzCOAGridColumnFilter.fiscalYearFID, TzFiscalYearFilter.dateFrom)]
        fiscalYearDateFrom = 0,
        //  Date from of budget fiscal year
        //
        [TzReference("budgetFiscalYearDateFrom", TzCOAGridColumnFilter.budgetFID, TzBudgetFrnFilter.fiscalYearDateFrom)]
        budgetFiscalYearDateFrom,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        MtaDate = fiscalYearDateFrom,
        /// <summary>
        /// MtaDate is fiscalYearDateFrom (0) and MtbDate is budgetFiscalYearDateFrom (1). The
        /// second reaches its date through budgetFID and a member of TzBudgetFrnFilter rather than
        /// a plain field.
        /// </summary>
        MtbDate = budgetFiscalYearDateFrom,
        #endregion
    }
    //---------------------------------------------------------------------------
    [TzSetupTable(TzTable.COATreeView)]
    public enum TzCOATreeViewFilter
    {
        //  COA TreeView table fields
        //
        [TzField("coaTreeViewID", TzFieldType.Integer1m)]
        [TzJoin(new object[] { TzAssignmentFilter.coaTreeViewFID, TzCounterDetailFilter.coaTreeViewFID })]
        [TzDescription("COA TreeView unique identifier", TzRequieredState.requiered)]
        coaTreeViewID = 0,
        /// <summary>
        /// coaFID joins TzCOAFilter.coaID and is marked AutoExportable, whereas compareFID below is
        /// NotExportable.
        /// </summary>
        [TzField("coaFID", TzFieldType.Integer1m)]
        [TzJoin(TzCOAFilter.coaID)]
        [TzCoincedenceField()]
        [TzDescription("Link to COA", TzRequieredState.requiered)]
        [TzExportField(TzExportFieldKind.AutoExportable)]
        coaFID,
        /// <summary>
        /// The account-area and account links each carry their own validation-info attribute ahead
        /// of TzField.
        /// </summary>
        [TzCOAAccAreaValidationInfo]
        [TzField("accAreaFID", TzFieldType.Integer1m)]
        [TzJoin(TzAccountAreaFilter.accAreaID)]
        [TzCoincedenceField()]
        [TzDescription("Link to Account Area", TzRequieredState.requiered)]
        accAreaFID,
        /// <summary>
        /// accountFID uses TzRequieredState.both, a state shared in this enum only with name2.
        /// </summary>
        [TzAccountCOAVTreeViewalidationInfo]
        [TzField("accountFID", TzFieldType.Integer1m)]
        [TzJoin(TzAccountFilter.accountID)]
        [TzDescription("Link to Account", TzRequieredState.both)]
        accountFID,
        /// <summary>
        /// parentID and groupID both join this enum's own coaTreeViewID. The distinct strings
        /// "COATreeViewParent" and "COATreeViewGroup" tell the two self-joins apart.
        /// </summary>
        [TzField("parentID", TzFieldType.Integer1m)]
        [TzJoin(TzCOATreeViewFilter.coaTreeViewID, "COATreeViewParent")]
        [TzDescription("Link to previous tree item", TzRequieredState.requiered)]
        parentID,
        /// <summary>
        /// groupID, like parentID, is requiered; the file's note at PreviousID describes how the
        /// two differ.
        /// </summary>
        [TzField("groupID", TzFieldType.Integer1m)]
        [TzJoin(TzCOATreeViewFilter.coaTreeViewID, "COATreeViewGroup")]
        [TzDescription("Link to tree group which contains this item", TzRequieredState.requiered)]
        groupID,
        /// <summary>
        /// compareFID is a third self-join to coaTreeViewID, but it passes no name string and is
        /// optional.
        /// </summary>
        [TzField("compareFID", TzFieldType.Integer1m)]
        [TzJoin(TzCOATreeViewFilter.coaTreeViewID)]
        [TzDescription("COA TreeView item with which current item will compare balance", TzRequieredState.optional)]
        [TzExportField(TzExportFieldKind.NotExportable)]
        compareFID,
        /// <summary>
        /// type is stored as Byte0, and the codes listed in its description run from 1 to 7.
        /// </summary>
        [TzField("type", TzFieldType.Byte0)]
        [TzCoincedenceField()]
        [TzDescription("Type od COA item (Account = 1, AccountGroup = 2, AccountCopy = 3, AccountMirror = 4, Comment = 5, Counter = 6, Result = 7)", TzRequieredState.requiered)]
        type,
        [TzField("linesBefore", TzFieldType.Integer0)]
        [TzDescription("Number of empty lines before this item in reports", TzRequieredState.optional)]
        linesBefore,
        /// <summary>
        /// code is declared with 2 and 22, and name with 1 and 255. Both carry TzCoincedenceField
        /// and a TzLocalization id.
        /// </summary>
        [TzField("code", TzFieldType.String, 2, 22)]
        [TzCoincedenceField()]
        [TzDescription("Code of COA item", TzRequieredState.requiered)]
        [TzLocalization(510127, "code", null)]
        code,
        /// <summary>
        /// name and name2 are the only tree-view fields marked TzAnonymizedField.
        /// </summary>
        [TzField("name", TzFieldType.String, 1, 255)]
        [TzCoincedenceField()]
        [TzDescription("Name of COA item", TzRequieredState.requiered)]
        [TzAnonymizedField()]
        [TzLocalization(510129, "name", null)]
        name,
        /// <summary>
        /// name2 is declared with 0 and 255, while remarks below is declared with 0 and 256.
        /// </summary>
        [TzField("name2", TzFieldType.String, 0, 255)]
        [TzDescription("Name2 of COA item", TzRequieredState.both)]
        [TzAnonymizedField()]
        name2,
        /// <summary>
        /// remarks carries no TzCoincedenceField, and neither do the report-layout fields and flags
        /// that follow it.
        /// </summary>
        [TzField("remarks", TzFieldType.String, 0, 256)]
        [TzDescription("Remarks for item", TzRequieredState.optional)]
        remarks,
        /// <summary>
        /// name2usage selects between name and name2 in reports, as its description states, and is
        /// typed TzFieldType.False.
        /// </summary>
        [TzField("name2usage", TzFieldType.False)]
        [TzDescription("Shows to use name2 instead name in reports(true = 1) or not (false = 0)", TzRequieredState.optional)]
        name2usage,
        /// <summary>
        /// The flags isInvisible, pageBefore, isCredit and noAccBalance also use TzFieldType.False.
        /// Only isCredit is requiered.
        /// </summary>
        [TzField("isInvisible", TzFieldType.False)]
        [TzDescription("Shows is COA item visible in reports (false = 0)", TzRequieredState.optional)]
        isInvisible,
        [TzField("pageBefore", TzFieldType.False)]
        [TzDescription("Shows is page break in reports before this COA item (true = 1)", TzRequieredState.optional)]
        pageBefore,
        /// <summary>
        /// isCredit holds the sign used in reports.
        /// </summary>
        [TzField("isCredit", TzFieldType.False)]
        [TzDescription("Sign in report", TzRequieredState.requiered)]
        isCredit,
        /// <summary>
        /// noAccBalance is described only as reserved.
        /// </summary>
        [TzField("noAccBalance", TzFieldType.False)]
        [TzDescription("Reserved", TzRequieredState.optional)]
        noAccBalance,
        /// <summary>
        /// The user link joins with TzRemoveConstraint.Resolve, whereas the client links in the
        /// grid-column and COA enums use Auto.
        /// </summary>
        [TzField("userFID", TzFieldType.Integer1m)]
        [TzJoin(TzUserAccountFilter.userID, TzRemoveConstraint.Resolve)]
        [TzDescription("Link to user which edit instance last time", TzRequieredState.optional)]
        userFID,
        /// <summary>
        /// modifyDate is the only field here with TzDateFieldIncrease, passed false. Its value, 19,
        /// is the highest in this enum.
        /// </summary>
        [TzField("modifyDate", TzFieldType.DateTime)]
        [TzDateFieldIncrease(false)]
        [TzDescription("Date of last instance modifying", TzRequieredState.optional)]
        modifyDate,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ID = coaTreeViewID,
        /// <summary>
        /// Field values run from coaTreeViewID 0 to modifyDate 19. ID, Rowguid, PKey and
        /// COATreeViewID are all 0, while Type, TreeType, typeFID, coaBook and Kind are all type
        /// (7).
        /// </summary>
        ParentID = parentID,
        Type = type,
        TreeType = type,
        Coa_TreeViewID = parentID,
        COATreeViewType = type,
        GroupID = groupID,
        AccountFID = accountFID,
        AccID = accountFID,
        AccountID = accountFID,
        COAFID = coaFID,
        CodeID = code,
        AccAreaFID = accAreaFID,
        Code = code,
        FrnID = coaFID,
        Name = name,
        Rowguid = coaTreeViewID,
        CompareAccountID = compareFID,
        typeFID = type,
        COAID = coaFID,
        COATreeViewID = coaTreeViewID,
        PKey = coaTreeViewID,
        Tz_Code = code,
        COATreeViewFID = coaTreeViewID,
        COA_TreeViewID = coaTreeViewID,
        TreeItemType = type,
        TreeItemTypeID = type,
        AccountingAreaID = accAreaFID,
        COAViewID = parentID,
        CoaFID = coaFID,
        Description = name,
        /// <summary>
        /// MasterRecordID, COAViewID and ParentFID all resolve to parentID (4), not to groupID.
        /// </summary>
        MasterRecordID = parentID,
        AccountAreaFID = accAreaFID,
        COAAccountID = accountFID,
        CompareFID = compareFID,
        tCOATreeViewID = coaTreeViewID,
        COATreeItemID = coaTreeViewID,
        COATreeViewParentID = parentID,
        COA_TreeViewName2 = name2,
        ParentCOATreeID = parentID,
        Tz_AccountNumber = code,
        AccountCode = code,
        COA_AccountID = accountFID,
        COA_TreeViewCode = code,
        COA_TreeViewName = name,
        IsCredit = isCredit,
        Name2 = name2,
        Remarks = remarks,
        TreeItemName = name,
        Tz_Name = name,
        /// <summary>
        /// coaID here names the COA link coaFID (1), not the tree item's own key, whereas
        /// TzCOAFilter.coaID is that table's key (0). The same name therefore means different
        /// columns in the two enums.
        /// </summary>
        coaID = coaFID,
        flCOATREEVIEW_ID = coaTreeViewID,
        AccAreaID = accAreaFID,
        COA_ID = coaFID,
        ParentFID = parentID,
        Title = name,
        coaBook = type,
        coaTreeViewParentID = parentID,
        flACC_AREA_ID = accAreaFID,
        flCVIEW_ID = coaFID,
        /// <summary>
        /// lastUsedDateTime is modifyDate (19) and updateUserFID is userFID (18).
        /// </summary>
        lastUsedDateTime = modifyDate,
        updateUserFID = userFID,
        #endregion
        // Namen, unter denen der Kontenplan-Baum (015 TzCOATreeView) die Werte verwendet
        Name2Usage = name2usage,
        /// <summary>
        /// cCode is one more name for code (9), alongside CodeID, Tz_Code, AccountCode and
        /// COA_TreeViewCode.
        /// </summary>
        cCode = code,
        // der Vorgänger des Knotens in seiner Gruppe (parentID; die Gruppe selbst ist groupID)
        PreviousID = parentID,

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        COAItemType = type,
        /// <summary>
        /// ModulType, AreaID and ctAccountAreaFID all resolve to accAreaFID (2).
        /// </summary>
        ModulType = accAreaFID,
        Kind = type,
        AreaID = accAreaFID,
        Text = name,
        Text2 = name2,
        COATreeView_Account = code,
        COATreeView_AccountText = name,
        COATreeView_AccountText2 = name2,
        ctAccountAreaFID = accAreaFID,
        ctCode = code,
        ctCompareFID = compareFID,
        ctIsCredit = isCredit,
        ctIsInvisible = isInvisible,
        ctLinesBefore = linesBefore,
        /// <summary>
        /// ctName2 is name (10), while ctName2Info is name2 (11).
        /// </summary>
        ctName2 = name,
        ctName2Info = name2,
        ctName2UsageFormular = name2usage,
        ctNoAccBalance = noAccBalance,
        ctPageBefore = pageBefore,
        ctRemark = remarks,
        ctType = type,
        /// <summary>
        /// TreeInfoID is coaFID (1), the COA link.
        /// </summary>
        TreeInfoID = coaFID,
        #endregion
        // Bilanz mit mehreren Beträgen (015 TzBalanceSheet): Konto des Elements (auch des Spiegelkontos), Code, Name
        Configid = accountFID,
        /// <summary>
        /// Configcode and Configname reuse code (9) and name (10).
        /// </summary>
        Configcode = code,
        Configname = name,
        // Spaltennamen der Sage-Migration (015 Target-Mapper): Gruppe und Vorgänger im Baum
        ctAccID = accountFID,
        /// <summary>
        /// ctCOAFID is coaFID (1).
        /// </summary>
        ctCOAFID = coaFID,
        /// <summary>
        /// The group and predecessor columns of the migration map to groupID (5) and parentID (4).
        /// </summary>
        ctCOATIDGroupFID = groupID,
        ctCOATIDBeforeFID = parentID,
        // Namen, unter denen der Editor des Kontenplan-Elements (015 TzCOAElementEditor) die Spalten anspricht
        Filter_parentFID = parentID,
        /// <summary>
        /// Filter_modifyDate is modifyDate (19), so an unassigned member added after it would take
        /// 20, which no field uses.
        /// </summary>
        Filter_modifyDate = modifyDate,
    }
    //---------------------------------------------------------------------------
    [TzSetupTable(TzTable.COABalance)]
    public enum TzCOABalanceFilter
    {
        /// <summary>
        /// This enum has no descriptions, joins or aliases. Its members count up implicitly from
        /// balance 0 to startingBalance 11.
        /// </summary>
        [TzField("balance", TzFieldType.Decimal0)]
        balance,
        /// <summary>
        /// balancePY, balanceFC, balanceCF and balanceCFFC are further Decimal0 amounts at values 1
        /// to 4.
        /// </summary>
        [TzField("balancePY", TzFieldType.Decimal0)]
        balancePY,
        [TzField("balanceFC", TzFieldType.Decimal0)]
        balanceFC,
        [TzField("balanceCF", TzFieldType.Decimal0)]
        balanceCF,
        [TzField("balanceCFFC", TzFieldType.Decimal0)]
        balanceCFFC,
        /// <summary>
        /// budget (5) sits between the balances and the debit and credit amounts (6 and 7).
        /// </summary>
        [TzField("budget", TzFieldType.Decimal0)]
        budget,
        [TzField("amountDebit", TzFieldType.Decimal0)]
        amountDebit,
        [TzField("amountCredit", TzFieldType.Decimal0)]
        amountCredit,
        /// <summary>
        /// The three counters numDebit, numCredit and numBalance are Integer0 at values 8 to 10,
        /// unlike the Decimal0 amounts around them.
        /// </summary>
        [TzField("numDebit", TzFieldType.Integer0)]
        numDebit,
        [TzField("numCredit", TzFieldType.Integer0)]
        numCredit,
        [TzField("numBalance", TzFieldType.Integer0)]
        numBalance,
        /// <summary>
        /// startingBalance has no trailing comma, so a member appended after it needs one added
        /// here first.
        /// </summary>
        [TzField("startingBalance", TzFieldType.Decimal0)]
        startingBalance
    }
}
