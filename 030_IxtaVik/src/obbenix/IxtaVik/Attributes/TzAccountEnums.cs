/*
 * Declares, as attributed enums, the columns of the account area, account, account type,
 * assignment, auto text and balance setup tables, plus view and value enums for account types,
 * amount report columns and bank accounts. In each Filter enum the base members are numbered from
 * 0 upward, and each names a column through TzField and carries description, join and matching
 * attributes. Where a Frn enum exists, it is marked with the same TzTable plus true. Its values
 * are either TzReference entries reached through a link column of the Filter enum or TzField
 * entries tied to a TzCriteriaFilter or given false. DataView enums pick Filter and Frn members
 * through TzItem. In every enum the later members are aliases set from a base member, so each
 * shares that integer and carries none of its attributes.
 */
using System;

namespace IxtaVik
{
    #region AccountArea
    /// <summary>
    /// TzAccountAreaFilter has four stored columns, 0 to 3, and every alias below reduces to one of
    /// these, so the enum holds exactly four distinct values despite its many names.
    /// </summary>
    [TzSetupTable(TzTable.AccountArea)]
    public enum TzAccountAreaFilter
    {
        /// <summary>
        /// accAreaID carries no TzJoin and no TzCoincedenceField, while the other three columns are
        /// all marked TzCoincedenceField.
        /// </summary>
        [TzDescription("Account Area unique identifier", TzRequieredState.requiered)]
        [TzField("accAreaID", TzFieldType.Integer1m)]
        accAreaID = 0,

        /// <summary>
        /// This is the area's only join and uses TzRemoveConstraint.Auto; it is declared optional
        /// even though it belongs to the coincidence set with name and balanceOrNominal.
        /// </summary>
        [TzDescription("Link to Client", TzRequieredState.optional)]
        [TzField("clientFID", TzFieldType.Integer1m)]
        [TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField]
        clientFID = 1,

        /// <summary>
        /// The two numbers after TzFieldType.String are 1 and 30 here; compare 0 and 20 for the
        /// auto text name and 1 and 22 for the account type name.
        /// </summary>
        [TzDescription("Name of Account Area", TzRequieredState.requiered)]
        [TzField("name", TzFieldType.String, 1, 30)]
        [TzCoincedenceField]
        name = 2,
        /// <summary>
        /// TzValidationRedirectField takes a single true here, the same form used for
        /// TzAccountFrnFilter.isMaster, while the account's isInactiv passes false twice.
        /// </summary>
        [TzDescription("Shows Account Area is balance (true = 1) or nominal (false = 0)", TzRequieredState.requiered)]
        [TzField("balanceOrNominal", TzFieldType.False)]
        [TzValidationRedirectField(true)]
        [TzCoincedenceField]
        balanceOrNominal = 3,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ID = accAreaID,
        /// <summary>
        /// An alias compiles to the same integer as its target: tblnBalance is 3, so Enum.Parse of
        /// "tblnBalance" and of "balanceOrNominal" yields equal values, and a switch cannot list
        /// both as separate cases.
        /// </summary>
        tblnBalance = balanceOrNominal,
        /// <summary>
        /// An alias name does not change its target: this description-style name is name (2), while
        /// AccountGUID and tzID further down are accAreaID (0) and FYGUID and YearID are clientFID
        /// (1).
        /// </summary>
        tstrAccountAreaDescription = name,
        BalanceOrNominal = balanceOrNominal,
        ClientID = clientFID,
        /// <summary>
        /// When an area value is turned back into text with ToString or Enum.GetName, .NET returns
        /// one of the names sharing that integer, with no guarantee which. Code that needs the
        /// TzField column name should therefore read it from the base member.
        /// </summary>
        flREC_ID = accAreaID,
        AccAreaID = accAreaID,
        Name = name,
        flCLI_ID = clientFID,
        flNAME = name,
        tintAccountAreaID = accAreaID,
        tintClientID = clientFID,
        tzID = accAreaID,
        /// <summary>
        /// AccAreaFID is accAreaID (0), the area's own key, not clientFID.
        /// </summary>
        AccAreaFID = accAreaID,
        AccountAreaClientID = clientFID,
        AccountAreaID = accAreaID,
        AccountGUID = accAreaID,
        /// <summary>
        /// COAFID, ClID and ClientFID all resolve to clientFID (1).
        /// </summary>
        COAFID = clientFID,
        ClID = clientFID,
        ClientFID = clientFID,
        Description = name,
        FYGUID = clientFID,
        IsBalance = balanceOrNominal,
        /// <summary>
        /// YearID, like FYGUID above, is value 1, the clientFID column.
        /// </summary>
        YearID = clientFID,
        tzClient_ID = clientFID,
        // TzAccountAreaManager.OnUpdateRow: Art des Bereichs (Bilanz/Erfolg), die sich nicht ändern darf, solange Konten ihn nutzen
        tzDefault = balanceOrNominal,
        // TzBudgetReport.CreateFilter: der erste Bereich der Erfolgsrechnung (kein Bilanzbereich)
        Base = balanceOrNominal,
        #endregion

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        RecID = accAreaID,
        /// <summary>
        /// NameA and afName both map to name (2), and afShowBalance maps to balanceOrNominal (3).
        /// </summary>
        NameA = name,
        afName = name,
        afShowBalance = balanceOrNominal,
        #endregion
    }
    #endregion

    #region Account
    /// <summary>
    /// TzAccountFilter has sixteen stored columns, 0 to 15, and each later member aliases one of
    /// them, so no value above 15 occurs in this enum.
    /// </summary>
    [TzSetupTable(TzTable.Account)]
    public enum TzAccountFilter
    {
        /// <summary>
        /// accountID is the only account column marked TzExportField(NotExportable). Its TzJoin
        /// points at TzCOATreeViewFilter.accountFID, while coaTreeViewFID below joins
        /// TzCOATreeViewFilter.coaTreeViewID.
        /// </summary>
        [TzDescription("Account unique identifier", TzRequieredState.requiered)]
        [TzField("accountID", TzFieldType.Integer1m)]
        [TzJoin(TzCOATreeViewFilter.accountFID)]
        [TzExportField(TzExportFieldKind.NotExportable)]
        accountID = 0,

        /// <summary>
        /// The numbers in this description match TzAccountTypeEnum further down: Assets 1,
        /// Liabilities 2, Revenue 3 and Cost 4, with 0 as None.
        /// </summary>
        [TzDescription("Account type (Assets = 1, Liabiliies = 2, Revenue = 3 or Cost = 4)", TzRequieredState.requiered)]
        [TzField("accTypeFID", TzFieldType.Integer1m)]
        [TzJoin(TzAccountTypeFilter.accTypeID)]
        accTypeFID = 1,

        /// <summary>
        /// The required currency link passes false instead of a TzRemoveConstraint. The optional
        /// vat and cost center links below pass Resolve, and the required tree link passes Auto.
        /// </summary>
        [TzDescription("Link to Currency", TzRequieredState.requiered)]
        [TzField("currencyFID", TzFieldType.Integer1m)]
        [TzJoin(TzCurrencyFilter.currencyID, false)]
        currencyFID = 2,

        [TzDescription("Link to VAT which will be used as default", TzRequieredState.optional)]
        [TzField("vatFID", TzFieldType.Integer1m)]
        [TzJoin(TzVATFilter.vatID, TzRemoveConstraint.Resolve)]
        vatFID = 3,

        /// <summary>
        /// This default link and vatFID are mirrored in TzAccountFrnFilter by costCenterCode and
        /// vatCode, which read the code column through these keys.
        /// </summary>
        [TzDescription("Link to Cost Center which will be used as default", TzRequieredState.optional)]
        [TzField("costCenterFID", TzFieldType.Integer1m)]
        [TzJoin(TzCostCenterFilter.costcenterID, TzRemoveConstraint.Resolve)]
        costCenterFID = 4,

        /// <summary>
        /// coaTreeViewFID is the account's only coincidence field and the only member with
        /// TzCOAAccountValidationInfo. It is also the route for most TzAccountFrnFilter references:
        /// client, code, names, area, isMaster and interest.
        /// </summary>
        [TzDescription("Link to Master COA TreeView", TzRequieredState.requiered)]
        [TzField("coaTreeViewFID", TzFieldType.Integer1m)]
        [TzJoin(TzCOATreeViewFilter.coaTreeViewID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField]
        [TzCOAAccountValidationInfo]
        coaTreeViewFID = 5,

        /// <summary>
        /// isMoneyAcc through isInactiv are flags of TzFieldType.False; inclInValuation below is
        /// the only account flag typed TzFieldType.True.
        /// </summary>
        [TzDescription("Shows whether it's money account( true = 1) or not (false = 0)", TzRequieredState.optional)]
        [TzField("isMoneyAcc", TzFieldType.False)]
        isMoneyAcc = 6,

        [TzDescription("Shows whether account details will be shown in account statement report( true = 1) or not (false = 0)", TzRequieredState.optional)]
        [TzField("noAccDetails", TzFieldType.False)]
        noAccDetails = 7,

        [TzDescription("Shows whether cost center requiered for posting with this account( true = 1) or not (false = 0)", TzRequieredState.optional)]
        [TzField("isCcRequired", TzFieldType.False)]
        isCcRequired = 8,

        [TzDescription("Shows whether zero balance will be printed", TzRequieredState.optional)]
        [TzField("noZeroPrint", TzFieldType.False)]
        noZeroPrint = 9,

        [TzDescription("Shows whether it's possible to make direct posting", TzRequieredState.optional)]
        [TzField("noDirectPosting", TzFieldType.False)]
        noDirectPosting = 10,

        /// <summary>
        /// isInactiv is the only account flag with TzValidationRedirectField, here with two false
        /// arguments.
        /// </summary>
        [TzDescription("Shows whether this account selectable for posting", TzRequieredState.optional)]
        [TzField("isInactiv", TzFieldType.False)]
        [TzValidationRedirectField(false,false)]
        isInactiv = 11,

        /// <summary>
        /// startingBalance and startingBalanceFC are the only Decimal0 columns of the account. Many
        /// modules alias the FC column, among them tzaCarryForwardBalanceFC, BalanceRolloverFC and
        /// actStartingBalanceCC.
        /// </summary>
        [TzDescription("Starting balance of the account (only for first fiscal year)", TzRequieredState.optional)]
        [TzField("startingBalance", TzFieldType.Decimal0)]
        startingBalance = 12,

        [TzDescription("Starting balance of the account in foreign currency", TzRequieredState.optional)]
        [TzField("startingBalanceFC", TzFieldType.Decimal0)]
        startingBalanceFC = 13,

        [TzDescription("Include account in FC valuation", TzRequieredState.optional)]
        [TzField("inclInValuation", TzFieldType.True)]
        inclInValuation = 14,

        /// <summary>
        /// syncTemplate is the only string column of the account and has no alias.
        /// </summary>
        [TzDescription("Synchronization temaplte", TzRequieredState.optional)]
        [TzField("syncTemplate", TzFieldType.String, 1, 512)]
        syncTemplate = 15,
        // Spaltennamen des älteren Schemas (009 BizBus.cs, TzFiscalYearBalance)
        Account_ID = accountID,
        /// <summary>
        /// Type is value 1 here, but in TzAccountFrnFilter the name Type resolves to the reference
        /// value type (7), so the same alias name stands for different values in the two enums.
        /// </summary>
        Type = accTypeFID,
        StartingBalance = startingBalance,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ID = accountID,
        /// <summary>
        /// AccountID, AccountFID, tPKey and PKey all name the account's own key (0).
        /// </summary>
        AccountID = accountID,
        AccountFID = accountID,
        AccountTypeID = accTypeFID,
        CurrencyFID = currencyFID,
        flt_StartingBalance = startingBalance,
        /// <summary>
        /// accTypeFID has the largest set of aliases in this enum, from flt_Type to TZ_ACC_TYPE,
        /// and each of them equals 1.
        /// </summary>
        flt_Type = accTypeFID,
        tPKey = accountID,
        COATreeViewFID = coaTreeViewFID,
        TypeFID = accTypeFID,
        AccountType = accTypeFID,
        tAccountID = accountID,
        tzaAccountType = accTypeFID,
        CyFID = currencyFID,
        fldCURRENCYFID = currencyFID,
        fldTYPEFID = accTypeFID,
        flt_FID = accountID,
        /// <summary>
        /// tzaCarryForwardBalance resolves to startingBalance (12), so the carry-forward and
        /// opening-balance names address one column.
        /// </summary>
        tzaCarryForwardBalance = startingBalance,
        tzaCarryForwardBalanceFC = startingBalanceFC,
        tzaKontoID = accountID,
        AccountsPkey = accountID,
        CoaTreeViewID = coaTreeViewFID,
        /// <summary>
        /// VATRateFID is the vat link vatFID (3).
        /// </summary>
        VATRateFID = vatFID,
        flREC_ID = accountID,
        tAccountStartingBalance = startingBalance,
        AccType = accTypeFID,
        AccTypeFID = accTypeFID,
        AccountTypeFID = accTypeFID,
        COATreeViewID = coaTreeViewFID,
        CoACoaTreeID = coaTreeViewFID,
        CurrencyID = currencyFID,
        Entry_ID = accountID,
        /// <summary>
        /// Id and ID differ only in case and both are 0.
        /// </summary>
        Id = accountID,
        IsMoneyAcc = isMoneyAcc,
        IsMoneyAccount = isMoneyAcc,
        OpeningBalance = startingBalance,
        PKey = accountID,
        /// <summary>
        /// STARTINGBALANCE, StartingBalance and startingBalance also differ only in case and all
        /// equal 12; STARTINGBALANCEFC and StartingBalanceFC likewise both equal 13.
        /// </summary>
        STARTINGBALANCE = startingBalance,
        STARTINGBALANCEFC = startingBalanceFC,
        StartingBalanceFC = startingBalanceFC,
        TZ_ACC_TYPE = accTypeFID,
        VATFID = vatFID,
        accountCurrencyFID = currencyFID,
        flACC_TYPE_ID = accTypeFID,
        fldACCOUNTID = accountID,
        /// <summary>
        /// fldCURRENCYVALUATION is the only alias of inclInValuation (14).
        /// </summary>
        fldCURRENCYVALUATION = inclInValuation,
        ftPkey = accountID,
        tintAccountID = accountID,
        tzID = accountID,
        // TzResultManager.SetStartingBalance: Anfangssaldo in Fremdwährung eines Kontos in der Leitwährung
        flt_StartingBalanceForFirmAccount = startingBalanceFC,
        // TzFiscalYearManager: Kontoart 1/2 (Aktiven/Passiven) wird ins neue Jahr vorgetragen
        CumulationType = accTypeFID,
        // bllNewAccount: Kontoart des neuen Kontos
        BalanceType = accTypeFID,
        #endregion
        // Namen, unter denen der Kontenplan-Baum (015 TzCOATreeView) die Werte verwendet
        VATID = vatFID,
        /// <summary>
        /// NoDirectPosting, UserLocked, Account_Lock and actNoDirectPosting all equal
        /// noDirectPosting (10).
        /// </summary>
        NoDirectPosting = noDirectPosting,
        // Buchungsmasken (015): vom Benutzer für direkte Buchungen gesperrtes Konto
        UserLocked = noDirectPosting,
        /// <summary>
        /// NoAccDetails is noAccDetails (7); Inactiv and Inactive further down both resolve to
        /// isInactiv (11).
        /// </summary>
        NoAccDetails = noAccDetails,
        Inactiv = isInactiv,
        /// <summary>
        /// CostCenterFID, iFID_Costs1 and actCCFID all resolve to costCenterFID (4).
        /// </summary>
        CostCenterFID = costCenterFID,
        /// <summary>
        /// CcRequired, NeedCostCenter, Accredit and actCCRequired all equal isCcRequired (8).
        /// </summary>
        CcRequired = isCcRequired,
        // Buchungsmasken (015): das Konto verlangt eine Kostenstelle
        NeedCostCenter = isCcRequired,

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        AccountNr = coaTreeViewFID,
        /// <summary>
        /// ExportGroupID, VatId, VATID, VATFID, VATRateFID, iFID_AUSVATS and actVATFID all resolve
        /// to vatFID (3).
        /// </summary>
        ExportGroupID = vatFID,
        VatId = vatFID,
        CurId = currencyFID,
        AccId = accountID,
        /// <summary>
        /// AccountNr and AreaId both resolve to coaTreeViewFID (5), the tree link, not to the
        /// account key or to an area column.
        /// </summary>
        AreaId = coaTreeViewFID,
        /// <summary>
        /// BalanceRolloverFC is startingBalanceFC (13).
        /// </summary>
        BalanceRolloverFC = startingBalanceFC,
        // Konten 1000-1080 (flüssige Mittel) im Standard-TAF
        BSRelevance = isMoneyAcc,
        #endregion
        // Name, unter dem die Geldseite des Clients (015 TzMoneyNavPane) ein inaktives Konto prüft
        Inactive = isInactiv,
        // Namen der Sammelbuchung (015 TzCompoundTransactionEditor); gesperrt: keine direkte Buchung
        Account_IsMoneyAccount = isMoneyAcc,
        Account_Lock = noDirectPosting,
        /// <summary>
        /// Account_CurrencyFID, CyFID, CurId, iFID_FRNCurrency and actCurrencyFID are all
        /// currencyFID (2).
        /// </summary>
        Account_CurrencyFID = currencyFID,
        // Namen der Abgleichs- und Zahlungsmasken (015 ReconciliationManager, TzGridPayMethod): Konto, Geldkonto
        FID = accountID,
        /// <summary>
        /// equivalent is isMoneyAcc (6), as are IsMoneyAcc, IsMoneyAccount, BSRelevance,
        /// Account_IsMoneyAccount and actMoneyAccount.
        /// </summary>
        equivalent = isMoneyAcc,
        // Fremdwährungsbewertung (015 TzValuationFCAccountsNavPane): Konto verlangt eine Kostenstelle
        Accredit = isCcRequired,
        // Namen der wiederkehrenden Buchung (015 TzRecurrentTransactionEditor)
        afAccountFID = accountID,
        // Namen, unter denen das Buchungsmodell der Belegmasken (015 PelvaTor.Features.Transactions) die Werte verwendet
        iFID_FRNCurrency = currencyFID,
        iFID_AUSVATS = vatFID,
        iFID_Costs1 = costCenterFID,
        // Spaltennamen der Sage-Migration (015 Target-Mapper)
        actTypeFID = accTypeFID,
        /// <summary>
        /// actCOAFID is the tree link (5), as are COATreeViewFID, CoaTreeViewID, COATreeViewID and
        /// CoACoaTreeID.
        /// </summary>
        actCOAFID = coaTreeViewFID,
        actCCFID = costCenterFID,
        actCurrencyFID = currencyFID,
        actCCRequired = isCcRequired,
        actMoneyAccount = isMoneyAcc,
        actNoAccDetails = noAccDetails,
        actNoDirectPosting = noDirectPosting,
        actNoZeroPrint = noZeroPrint,
        actStartingBalance = startingBalance,
        /// <summary>
        /// actStartingBalanceCC resolves to startingBalanceFC (13), not to a cost center column.
        /// </summary>
        actStartingBalanceCC = startingBalanceFC,
        /// <summary>
        /// A member added after this line without an initializer would take 4, one above vatFID
        /// (3), and so silently become another name for costCenterFID. New aliases therefore need
        /// an explicit assignment from a base member.
        /// </summary>
        actVATFID = vatFID,
    }
    /// <summary>
    /// TzAccountFrnFilter is bound to the Account table with the extra true and has values 0 to 41.
    /// Each is either a TzReference that starts from a link column of TzAccountFilter and names a
    /// member of the target enum, or a TzField whose third argument is a TzCriteriaFilter or false.
    /// </summary>
    [TzSetupTable(TzTable.Account,true)]
    public enum TzAccountFrnFilter
    {
        /// <summary>
        /// clientFID goes through coaTreeViewFID into TzCOATreeViewFrnFilter.clientFID, itself a
        /// Frn value, because TzAccountFilter declares no client column.
        /// </summary>
        [TzReference("clientFID", TzAccountFilter.coaTreeViewFID, TzCOATreeViewFrnFilter.clientFID)]
        clientFID = 0,

        /// <summary>
        /// clientGUID takes the same route but is set UseInValidation = false.
        /// </summary>
        [TzReference("clientGUID", TzAccountFilter.coaTreeViewFID, TzCOATreeViewFrnFilter.clientGUID)]
        [TzValidationOption(UseInValidation = false)]
        clientGUID = 1,

        /// <summary>
        /// code is the only member here with a TzLocalization. Its value 2 is aliased as the
        /// account number under many names: Code, FullNumber, AccountNumber, AccountCode, Number,
        /// AccountNum, AccountNm and more.
        /// </summary>
        [TzDescription("Code of linked COA element", TzRequieredState.optional)]
        [TzReference("code", TzAccountFilter.coaTreeViewFID, TzCOATreeViewFilter.code)]
        [TzLocalization(510127, "code", null)]
        [TzValidationField]
        code = 2,

        /// <summary>
        /// name, name2 and name2usage all come from the tree element. Description, Title, Text1 and
        /// FrnAccountDescription resolve to name (3), while Text2 and afrnAccAccountDescriptions
        /// resolve to name2 (4).
        /// </summary>
        [TzDescription("Name of linked COA element", TzRequieredState.optional)]
        [TzReference("name", TzAccountFilter.coaTreeViewFID, TzCOATreeViewFilter.name)]
        [TzValidationField]
        name = 3,

        [TzReference("name2", TzAccountFilter.coaTreeViewFID, TzCOATreeViewFilter.name2)]
        [TzDescription("name2", TzRequieredState.optional)]
        [TzValidationField]
        name2 = 4,

        [TzReference("name2usage", TzAccountFilter.coaTreeViewFID, TzCOATreeViewFilter.name2usage)]
        name2usage = 5,

        /// <summary>
        /// isCredit, type and coaFID are read from TzCOATreeViewFilter with no description or
        /// validation attribute.
        /// </summary>
        [TzReference("isCredit", TzAccountFilter.coaTreeViewFID, TzCOATreeViewFilter.isCredit)]
        isCredit = 6,

        [TzReference("type", TzAccountFilter.coaTreeViewFID, TzCOATreeViewFilter.type)]
        type = 7,

        [TzReference("coaFID", TzAccountFilter.coaTreeViewFID, TzCOATreeViewFilter.coaFID)]
        coaFID = 8,

        /// <summary>
        /// accAreaFID reaches the area only through the tree element. TzBalanceFrnFilter.accAreaFID
        /// reads this member through its own accountFID link, so an area lookup from a balance row
        /// crosses balance, account and tree element.
        /// </summary>
        [TzDescription("Link to Account area through the COA element", TzRequieredState.optional)]
        [TzReference("accAreaFID", TzAccountFilter.coaTreeViewFID, TzCOATreeViewFilter.accAreaFID)]
        accAreaFID = 9,

        /// <summary>
        /// accAreaName comes from TzCOATreeViewFrnFilter, not from TzAccountAreaFilter.
        /// </summary>
        [TzDescription("Name of account area in which linked COA element presented", TzRequieredState.optional)]
        [TzReference("accAreaName", TzAccountFilter.coaTreeViewFID, TzCOATreeViewFrnFilter.accAreaName)]
        [TzValidationField]
        accAreaName = 10,

        [TzReference("isMaster", TzAccountFilter.coaTreeViewFID, TzCOATreeViewFrnFilter.isMaster)]
        [TzValidationRedirectField(true)]
        [TzDescription("isMaster property of COA to which item linked", TzRequieredState.optional)]
        isMaster = 11,

        /// <summary>
        /// currencyCode through currencyUnit, the profit and loss account links and isKCAccount all
        /// start from currencyFID; currencyCode reads TzCurrencyFilter.isoCode.
        /// </summary>
        [TzDescription("Code of linked currency", TzRequieredState.optional)]
        [TzReference("currencyCode", TzAccountFilter.currencyFID, TzCurrencyFilter.isoCode)]
        [TzValidationField]
        currencyCode = 12,

        [TzReference("currencyRate", TzAccountFilter.currencyFID, TzCurrencyFilter.rate)]
        currencyRate = 13,

        [TzReference("currencyUnit", TzAccountFilter.currencyFID, TzCurrencyFilter.unit)]
        currencyUnit = 14,

        /// <summary>
        /// accTypeName reads locName, a TzFieldType.String value, so it holds text rather than the
        /// integer stored in accTypeFID.
        /// </summary>
        [TzReference("accTypeName", TzAccountFilter.accTypeFID, TzAccountTypeFrnFilter.locName)]
        accTypeName = 15,

        [TzReference("vatCode", TzAccountFilter.vatFID, TzVATFilter.code)]
        [TzDescription("Code of linked VAT", TzRequieredState.optional)]
        [TzValidationField]
        vatCode = 16,

        [TzReference("costCenterCode", TzAccountFilter.costCenterFID, TzCostCenterFilter.code)]
        [TzDescription("Code of linked cost center", TzRequieredState.optional)]
        [TzValidationField]
        costCenterCode = 17,

        /// <summary>
        /// Among the TzField members, balance, balanceFC, creditAmount, debitAmount and
        /// isPaymentAccount each name a TzCriteriaFilter, and the rest pass false.
        /// </summary>
        [TzField("balance", TzFieldType.Decimal0, TzCriteriaFilter.accountBalance)]
        balance = 18,

        [TzField("balanceFC", TzFieldType.Decimal0, TzCriteriaFilter.accountBalanceFC)]
        balanceFC = 19,

        [TzField("creditAmount", TzFieldType.Decimal0, TzCriteriaFilter.accountCreditAmount)]
        creditAmount = 20,

        /// <summary>
        /// creditAmountFC and debitAmountFC pass false, unlike their base-currency counterparts,
        /// which each name a TzCriteriaFilter.
        /// </summary>
        [TzField("creditAmountFC", TzFieldType.Decimal0, false)]
        creditAmountFC = 21,

        [TzField("debitAmount", TzFieldType.Decimal0, TzCriteriaFilter.accountDebitAmount)]
        debitAmount = 22,

        [TzField("debitAmountFC", TzFieldType.Decimal0, false)]
        debitAmountFC = 23,

        [TzField("budgetAmount", TzFieldType.Decimal0, false)]
        budgetAmount = 24,

        [TzField("budgetAmount2", TzFieldType.Decimal0, false)]
        budgetAmount2 = 25,

        [TzField("previousBalance", TzFieldType.Decimal0, false)]
        previousBalance = 26,

        /// <summary>
        /// numCredit and numDebit are Integer0, as are the three postings counts further down.
        /// </summary>
        [TzField("numCredit", TzFieldType.Integer0, false)]
        numCredit = 27,

        [TzField("numDebit", TzFieldType.Integer0, false)]
        numDebit = 28,

        [TzReference("profitCurrencyAccountFID", TzAccountFilter.currencyFID, TzCurrencyFilter.profitAccountFID)]
        profitCurrencyAccountFID = 29,

        [TzReference("lossCurrencyAccountFID", TzAccountFilter.currencyFID, TzCurrencyFilter.lossAccountFID)]
        lossCurrencyAccountFID = 30,

        [TzField("isPaymentAccount", TzFieldType.False, TzCriteriaFilter.isPaymentAccount)]
        isPaymentAccount = 31,

        /// <summary>
        /// noAccBalance is again a TzReference through the tree element; ReadOnlyTranGroup resolves
        /// to it (32).
        /// </summary>
        [TzReference("noAccBalance", TzAccountFilter.coaTreeViewFID, TzCOATreeViewFilter.noAccBalance)]
        noAccBalance = 32,

        [TzReference("interestFID", TzAccountFilter.coaTreeViewFID, TzCOATreeViewFrnFilter.interestFID)]
        interestFID = 33,

        /// <summary>
        /// isKCAccount is TzCurrencyFrnFilter.isDefault read through currencyFID. flt_FirmAccount,
        /// FCVisible, bo_RestrictedToCT, RC_IsDebet and StateDC all equal this value (34).
        /// </summary>
        [TzReference("isKCAccount", TzAccountFilter.currencyFID, TzCurrencyFrnFilter.isDefault)]
        isKCAccount = 34,

        [TzReference("profitCurrencyAccountCode", TzAccountFilter.currencyFID, TzCurrencyFrnFilter.profitAccountCode)]
        profitCurrencyAccountCode = 35,

        [TzReference("lossCurrencyAccountCode", TzAccountFilter.currencyFID, TzCurrencyFrnFilter.lossAccountCode)]
        lossCurrencyAccountCode = 36,

        [TzField("postingsCount", TzFieldType.Integer0, false)]
        postingsCount = 37,

        [TzField("debitPostingsCount", TzFieldType.Integer0, false)]
        debitPostingsCount = 38,

        [TzField("creditPostingsCount", TzFieldType.Integer0, false)]
        creditPostingsCount = 39,

        /// <summary>
        /// balanceCF and balanceCFFC, like the three postings counts above, have no alias in this
        /// enum.
        /// </summary>
        [TzField("balanceCF", TzFieldType.Decimal0, false)]
        balanceCF = 40,

        [TzField("balanceCFFC", TzFieldType.Decimal0, false)]
        balanceCFFC = 41,
        // Spaltennamen des älteren Schemas (009 BizBus.cs, TzFiscalYearBalance)
        AccountArea_ID = accAreaFID,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ClientFID = clientFID,
        /// <summary>
        /// Code and FullNumber both equal code (2).
        /// </summary>
        Code = code,
        FullNumber = code,
        ClientID = clientFID,
        CurrencyCode = currencyCode,
        CurrencyRate = currencyRate,
        Balance = balance,
        ClientGUID = clientGUID,
        flt_ClientFID = clientFID,
        AccountTypeName = accTypeName,
        Client = clientFID,
        CurrencyUnit = currencyUnit,
        Name = name,
        AccountName = name,
        AccountNumber = code,
        AccountVATCode = vatCode,
        CurrCode = currencyCode,
        Currency = currencyCode,
        Title = name,
        account_code = code,
        AccTypeName = accTypeName,
        AccountCode = code,
        /// <summary>
        /// AccountType and Type here are type (7), the tree element's value; AccTypeName and
        /// TypeName are accTypeName (15). TzAccountFilter.AccountType, by contrast, is 1.
        /// </summary>
        AccountType = type,
        ClID = clientFID,
        Name2 = name2,
        Rate = currencyRate,
        TZ_ACCFRN_ACCNUM = code,
        TZ_ACCFRN_ACCSTR = name,
        TZ_ACCFRN_IDCUR = currencyCode,
        TZ_ACCFRN_IDVAT = vatCode,
        Type = type,
        TypeName = accTypeName,
        agencyFID = clientFID,
        /// <summary>
        /// classificationID and tzBereichs_ID resolve to accAreaFID (9), as does AccountArea_ID
        /// above.
        /// </summary>
        classificationID = accAreaFID,
        clientID = clientFID,
        costCenter = costCenterCode,
        currency = currencyCode,
        /// <summary>
        /// ffFGuid, agencyFID and Client are further names for clientFID (0).
        /// </summary>
        ffFGuid = clientFID,
        fldCLIENTFID = clientFID,
        fldISPAYMENTACCOUNT = isPaymentAccount,
        fldTEXT = name,
        fldlossCurrencyAccountCode = lossCurrencyAccountCode,
        fldlossCurrencyAccountFID = lossCurrencyAccountFID,
        fldprofitCurrencyAccountCode = profitCurrencyAccountCode,
        fldprofitCurrencyAccountFID = profitCurrencyAccountFID,
        tintClientID = clientFID,
        tzBereichs_ID = accAreaFID,
        tzaClientID = clientFID,
        // TzResultManager.SetStartingBalance: Konto in der Leitwährung (dort gilt der Anfangssaldo auch als FW-Saldo)
        flt_FirmAccount = isKCAccount,
        vat = vatCode,
        #endregion

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        CurrencySymbol = code,
        Description = name,
        /// <summary>
        /// AccID here is code (2), while TzAccountFilter.AccId, which differs only in case, is
        /// accountID (0).
        /// </summary>
        AccID = code,
        Text1 = name,
        Text2 = name2,
        TaxID = vatCode,
        CstID = costCenterCode,
        CurID = currencyCode,
        Catalog = code,
        /// <summary>
        /// NationalCode, CurID, CurrCode, Currency and currency all resolve to currencyCode (12).
        /// </summary>
        NationalCode = currencyCode,
        RecentVat = vatCode,
        CreditFC = creditAmountFC,
        DebitFC = debitAmountFC,
        CreditCounter = numCredit,
        DebitCounter = numDebit,
        /// <summary>
        /// MonthBudgetFC and MonthBudget2FC map to budgetAmount (24) and budgetAmount2 (25), and
        /// PrvBalanceMonthFC to previousBalance (26).
        /// </summary>
        MonthBudgetFC = budgetAmount,
        MonthBudget2FC = budgetAmount2,
        PrvBalanceMonthFC = previousBalance,
        // Buchungsmasken (015): Saldo in Leitwährung und in Kontowährung neben dem Kontenfeld
        BalanceAmount = balance,
        /// <summary>
        /// BalanceAmount is balance (18) and BalanceAccAmount is balanceFC (19).
        /// </summary>
        BalanceAccAmount = balanceFC,
        // Namen, unter denen die Zahlungslauf-Maske (015 TzPaymentRunEditor) Kurs und Einheit der Kontowährung liest
        rate = currencyRate,
        /// <summary>
        /// rate and Rate differ only in case and are both currencyRate (13); unit is currencyUnit
        /// (14).
        /// </summary>
        unit = currencyUnit,
        #endregion
        // Namen der Kontenauswahl im Client (015 TzAccountButtonEdit): Kontoart, Währung, Saldo in Leit- und Fremdwährung;
        // ohne Saldo (noAccBalance) bleiben die Salden leer, bei Konten in Leitwährung (isKCAccount) der Fremdwährungssaldo verborgen
        ExtAccountTypeName = accTypeName,
        ExtCurrencyCode = currencyCode,
        /// <summary>
        /// OurCurrency is balance (18) and OurCurrencyFC is balanceFC (19): amounts, not currency
        /// codes.
        /// </summary>
        OurCurrency = balance,
        OurCurrencyFC = balanceFC,
        ReadOnlyTranGroup = noAccBalance,
        FCVisible = isKCAccount,
        // Namen der Sammelbuchung (015 TzCompoundTransactionEditor)
        Account_Code = code,
        Account_CurrencyCode = currencyCode,
        Account_LastCurrencyRate = currencyRate,
        Account_Unit = currencyUnit,
        // Nummer und Bezeichnung des Kontos (015 ReconciliationManager, TzPaymentInvoiceDetails)
        Number = code,
        FrnAccountDescription = name,

        // Parteifenster und Bankkonten-Liste (015): Name, Nummer und Saldo des Gegenkontos (Fremdwährungskonto: Saldo in Fremdwährung)
        AccountNm = code,
        ts_Name = name,
        RC_Name = name,
        /// <summary>
        /// bo_RestrictedToCT and RC_IsDebet both resolve to isKCAccount (34).
        /// </summary>
        bo_RestrictedToCT = isKCAccount,
        RC_IsDebet = isKCAccount,
        /// <summary>
        /// de_DebLineCT and RC_DebetBalance are balanceFC (19), while de_DebLineBOOK and
        /// RC_CreditBalance on the next lines are balance (18).
        /// </summary>
        de_DebLineCT = balanceFC,
        RC_DebetBalance = balanceFC,
        de_DebLineBOOK = balance,
        RC_CreditBalance = balance,
        // Fremdwährungsbewertung (015 TzValuationFCAccountsNavPane): Code der Kostenstelle des Kontos
        Swift = costCenterCode,
        // Namen der wiederkehrenden Buchung (015 TzRecurrentTransactionEditor)
        afrnAccAccountName = name,
        /// <summary>
        /// afrnAccAccountDescriptions is name2 (4), not name.
        /// </summary>
        afrnAccAccountDescriptions = name2,
        afrnAccVATCode = vatCode,
        // Namen, unter denen das Buchungsmodell der Belegmasken (015 PelvaTor.Features.Transactions) die Werte verwendet
        ExchangeRate = currencyRate,
        /// <summary>
        /// AccountCurrency is currencyCode (12); ExchangeRate above is currencyRate (13).
        /// </summary>
        AccountCurrency = currencyCode,
        // Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Werte verwendet
        AccountNum = code,
        // Kassenbuch (015 TzMoneyNavPane): Saldo des Geldkontos in seiner Währung; Konto in Leitwährung: Saldo in
        // Leitwährung, sonst der Saldo in Fremdwährung
        StateDC = isKCAccount,
        /// <summary>
        /// Debit is balance (18) and Credit is balanceFC (19) here, whereas in TzBalanceFilter the
        /// same names are the amountDebit and amountCredit columns.
        /// </summary>
        Debit = balance,
        Credit = balanceFC,
    }
    /// <summary>
    /// TzAccountDataView carries no TzSetupTable, and its numbering 0 to 9 is its own: name is 4
    /// here but points at TzAccountFrnFilter.name, which is 3.
    /// </summary>
    public enum TzAccountDataView
    {
        /// <summary>
        /// accountID alone carries TzSelectField (true, false, -1). The other items carry
        /// TzCriteriaField, or TzTextCriteria for name and code, each with
        /// TzFilterDependentType.Client.
        /// </summary>
        [TzItem(TzAccountFilter.accountID)]
        [TzSelectField(true, false, -1)]
        accountID = 0,

        [TzItem(TzAccountFilter.isMoneyAcc)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        isMoneyAcc = 1,

        [TzItem(TzAccountFilter.startingBalance)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        startingBalance = 2,

        [TzItem(TzAccountFilter.startingBalanceFC)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        startingBalanceFC = 3,

        /// <summary>
        /// The first four items point into TzAccountFilter; name and everything after it point into
        /// TzAccountFrnFilter.
        /// </summary>
        [TzItem(TzAccountFrnFilter.name)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        name = 4,

        [TzItem(TzAccountFrnFilter.code)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        code = 5,

        [TzItem(TzAccountFrnFilter.currencyCode)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        currencyCode = 6,

        [TzItem(TzAccountFrnFilter.currencyRate)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        currencyRate = 7,

        [TzItem(TzAccountFrnFilter.currencyUnit)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        currencyUnit = 8,

        [TzItem(TzAccountFrnFilter.accTypeName)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        accTypeName = 9,

        // Kontenliste (015): Spalten und Kriterien
        Account = code,
        /// <summary>
        /// Currency and FilterCurrency are both currencyCode (6), and Account and FilterCode are
        /// both code (5).
        /// </summary>
        Currency = currencyCode,
        FilterCode = code,
        /// <summary>
        /// FilterActiveOnly is isMoneyAcc (1), FilterStatementDated is startingBalance (2) and
        /// FilterDated is startingBalanceFC (3).
        /// </summary>
        FilterActiveOnly = isMoneyAcc,
        FilterCurrency = currencyCode,
        FilterStatementDated = startingBalance,
        FilterDated = startingBalanceFC,
    }
    #endregion

    #region AccountType
    /// <summary>
    /// TzAccountTypeFilter has two stored columns: the key, which TzAccountFilter.accTypeFID joins,
    /// and a name with String bounds 1 and 22, marked as the coincidence field.
    /// </summary>
    [TzSetupTable(TzTable.AccountType)]
    public enum TzAccountTypeFilter
    {
        [TzField("accTypeID", TzFieldType.Integer1m)]
        accTypeID = 0,

        [TzField("name", TzFieldType.String, 1, 22)]
        [TzCoincedenceField]
        name = 1,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        AccTypeID = accTypeID,
        #endregion
    }
    /// <summary>
    /// TzAccountTypeFrnFilter holds one value, locName, a string tied to
    /// TzCriteriaFilter.accountTypeName; TzAccountFrnFilter.accTypeName reads it through
    /// accTypeFID.
    /// </summary>
    [TzSetupTable(TzTable.AccountType,true)]
    public enum TzAccountTypeFrnFilter
    {
        [TzField("locName", TzFieldType.String, TzCriteriaFilter.accountTypeName)]
        locName = 0,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        Description = locName,
        FLD_NAME = locName,
        #endregion
    }
    /// <summary>
    /// TzAccountTypeEnum is a value enum with no table attribute. Values 1 to 4 each carry a
    /// TzLocalization, None (0) carries none, and every later name is an alias of one of these five
    /// values.
    /// </summary>
    public enum TzAccountTypeEnum
    {
        None = 0,
        /// <summary>
        /// The localization numbers rise by one with the value, from 531800 for 1 to 531803 for 4.
        /// </summary>
        [TzLocalization(531800, "Assets", null)] Assets = 1,
        [TzLocalization(531801, "Liabilities", null)] Liabilities = 2,
        [TzLocalization(531802, "Revenue", null)] Revenue = 3,
        [TzLocalization(531803, "Cost", null)] Cost = 4,
        // Namen der Kontenplan-Validierung (TzValidationInfoAttribute)
        Balance = Assets,
        Debit = Liabilities,
        Credit = Revenue,
        Nominal = Cost,
        // Buchungsmasken (015): Aufwandkonto
        Expenditure = Cost,
        // Namen der Saldo-Neuberechnung (009 BizBus.cs, TzFiscalYearBalance)
        atAcessAct = Assets,
        /// <summary>
        /// atAcessAct is 1 and atPassAct is 2.
        /// </summary>
        atPassAct = Liabilities,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        Nothing = None,
        null_ = None,
        accAsset = Assets,
        accBalanceAsset = Assets,
        AccountAreaBalanceSheetAssets = Assets,
        Active = Assets,
        ActiveBalance = Assets,
        Asset = Assets,
        AssetAccount = Assets,
        atAssetAccount = Assets,
        /// <summary>
        /// DebitBalance is Assets (1) and CreditBalance further down is Liabilities (2), whereas
        /// Debit and Credit above are 2 and 3.
        /// </summary>
        DebitBalance = Assets,
        OBA = Assets,
        accLiablity = Liabilities,
        accBalanceLiability = Liabilities,
        AccountAreaBalanceSheetLiabilities = Liabilities,
        Passive = Liabilities,
        Liability = Liabilities,
        LiabilityAccount = Liabilities,
        atLiabilityAccount = Liabilities,
        CreditBalance = Liabilities,
        CreditAccount = Liabilities,
        /// <summary>
        /// Capital, Passive and CreditAccount are further names for Liabilities (2).
        /// </summary>
        Capital = Liabilities,
        PBA = Liabilities,
        accBalanceIncome = Revenue,
        AccountAreaBalanceSheetIncome = Revenue,
        Income = Revenue,
        RevenueAccount = Revenue,
        Revenues = Revenue,
        atProfit = Revenue,
        /// <summary>
        /// RTA is Revenue (3) and NTA is Cost (4); OBA and PBA are 1 and 2.
        /// </summary>
        RTA = Revenue,
        AccountAreaBalanceSheetExpense = Cost,
        Expense = Cost,
        ExpenseAccount = Cost,
        Costs = Cost,
        Outlays = Cost,
        atLoss = Cost,
        NTA = Cost,
        // Namen, unter denen der Kontenplan-Baum (015 TzCOATreeView) die Werte verwendet
        BalanceSheetActive = Assets,
        BalanceSheetPassive = Liabilities,
        /// <summary>
        /// ProfitAndLossStatementPositiv is 3 and ProfitAndLossStatementNegativ is 4.
        /// </summary>
        ProfitAndLossStatementPositiv = Revenue,
        ProfitAndLossStatementNegativ = Cost,

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        Undef = None,
        #endregion
        // Namen der wiederkehrenden Buchung (015 TzRecurrentTransactionEditor): Abgrenzungskonten (transitorische Passiven, transitorische Aktiven)
        chtCreditor = Liabilities,
        /// <summary>
        /// chtDebitor is Assets (1), while chtCreditor on the line above is Liabilities (2).
        /// </summary>
        chtDebitor = Assets,
    }
    #endregion

    #region Assignment
    /// <summary>
    /// TzAssignmentFilter has seven columns, 0 to 6. coaTreeViewFID is its only coincidence field
    /// and its only join with TzRemoveConstraint.Auto.
    /// </summary>
    [TzSetupTable(TzTable.Assignment)]
    public enum TzAssignmentFilter
    {
        [TzField("assignmentID", TzFieldType.Integer1m)]
        assignmentID = 0,

        [TzField("coaTreeViewFID", TzFieldType.Integer1m)]
        [TzJoin(TzCOATreeViewFilter.coaTreeViewID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField]
        coaTreeViewFID = 1,

        /// <summary>
        /// liquidityGroupFID is the one link column here without a TzJoin, and
        /// TzAssignmentFrnFilter reads nothing through it.
        /// </summary>
        [TzField("liquidityGroupFID", TzFieldType.Integer1m)]
        liquidityGroupFID = 2,

        [TzField("depreciationFID", TzFieldType.Integer1m)]
        [TzJoin(TzDepreciationFilter.depreciationID)]
        depreciationFID = 3,

        /// <summary>
        /// Both partner links join TzPartnerFilter.partnerID and differ only in the string
        /// argument, CapPartner or PrivPartner; the Frn enum reads name, participation and
        /// description through each.
        /// </summary>
        [TzField("capitalPartnerFID", TzFieldType.Integer1m)]
        [TzJoin(TzPartnerFilter.partnerID, "CapPartner")]
        capitalPartnerFID = 4,

        [TzField("privatePartnerFID", TzFieldType.Integer1m)]
        [TzJoin(TzPartnerFilter.partnerID, "PrivPartner")]
        privatePartnerFID = 5,

        [TzField("interestFID", TzFieldType.Integer1m)]
        [TzJoin(TzInterestFilter.interestID)]
        interestFID = 6,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        assignmentFID = assignmentID,
        COATreeItemID = coaTreeViewFID,
        #endregion
    }
    /// <summary>
    /// Every TzAssignmentFrnFilter member is a TzReference through a link of TzAssignmentFilter;
    /// clientFID goes through the tree element, like the account's client.
    /// </summary>
    [TzSetupTable(TzTable.Assignment, true)]
    public enum TzAssignmentFrnFilter
    {
        [TzReference("clientFID", TzAssignmentFilter.coaTreeViewFID, TzCOATreeViewFrnFilter.clientFID)]
        clientFID = 0,

        /// <summary>
        /// coaFID is 1 and is also reachable as AssignmentCOAID and COAFID.
        /// </summary>
        [TzReference("coaFID", TzAssignmentFilter.coaTreeViewFID, TzCOATreeViewFilter.coaFID)]
        [TzValidationField]
        coaFID = 1,

        [TzReference("coaTreeViewCode", TzAssignmentFilter.coaTreeViewFID, TzCOATreeViewFilter.code)]
        [TzValidationField]
        coaTreeViewCode = 2,

        [TzReference("depreciationName", TzAssignmentFilter.depreciationFID, TzDepreciationFilter.name)]
        [TzValidationField]
        depreciationName = 3,

        [TzReference("depreciationRate", TzAssignmentFilter.depreciationFID, TzDepreciationFilter.rate)]
        depreciationRate = 4,

        /// <summary>
        /// The capital partner values 5 to 7 and the private partner values 8 to 10 mirror each
        /// other field by field, and in both groups only the name carries TzValidationField.
        /// </summary>
        [TzReference("capitalParterName", TzAssignmentFilter.capitalPartnerFID, TzPartnerFilter.name)]
        [TzValidationField]
        capitalParterName = 5,

        [TzReference("capitalParterParticipation", TzAssignmentFilter.capitalPartnerFID, TzPartnerFilter.participation)]
        capitalParterParticipation = 6,

        [TzReference("capitalParterDescription", TzAssignmentFilter.capitalPartnerFID, TzPartnerFilter.description)]
        capitalParterDescription = 7,

        [TzReference("privateParterName", TzAssignmentFilter.privatePartnerFID, TzPartnerFilter.name)]
        [TzValidationField]
        privateParterName = 8,

        [TzReference("privateParterParticipation", TzAssignmentFilter.privatePartnerFID, TzPartnerFilter.participation)]
        privateParterParticipation = 9,

        [TzReference("privateParterDescription", TzAssignmentFilter.privatePartnerFID, TzPartnerFilter.description)]
        privateParterDescription = 10,

        /// <summary>
        /// interestName is the only value read through interestFID.
        /// </summary>
        [TzReference("interestName", TzAssignmentFilter.interestFID, TzInterestFilter.name)]
        [TzValidationField]
        interestName = 11,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        AssignmentCOAID = coaFID,
        COAFID = coaFID,
        ClientFID = clientFID,
        #endregion
    }
    #endregion

    #region AutoText
    /// <summary>
    /// TzAutoTextFilter is matched on clientFID together with name, and both name and text carry
    /// TzDefaultField.
    /// </summary>
    [TzSetupTable(TzTable.AutoText)]
    public enum TzAutoTextFilter
    {
        [TzField("autoTextID", TzFieldType.Integer1m)]
        autoTextID = 0,

        [TzField("clientFID", TzFieldType.Integer1m)]
        [TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField]
        clientFID = 1,

        /// <summary>
        /// The String bounds here are 0 and 20, whereas the account area and account type names
        /// start at 1; the field is also declared optional.
        /// </summary>
        [TzDescription("Text name", TzRequieredState.optional)]
        [TzField("name", TzFieldType.String, 0, 20)]
        [TzCoincedenceField]
        [TzDefaultField]
        name = 2,

        [TzDescription("Auto text", TzRequieredState.optional)]
        [TzField("text", TzFieldType.String, 0, 64)]
        [TzDefaultField]
        text = 3,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ClientID = clientFID,
        #endregion
        // Namen des Clients (015 TzFormDefaults, TzFormAutomaticTexts)
        AutoTextID = autoTextID,
        /// <summary>
        /// Name and Text differ from name and text only in case and share their values, 2 and 3.
        /// </summary>
        Name = name,
        Text = text,
    }
    #endregion

    #region Balance
    /// <summary>
    /// TzBalanceFilter has eleven columns, 0 to 10. Rows are matched on fiscalYearFID and
    /// accountFID, the two coincidence fields, both joined with TzRemoveConstraint.Auto.
    /// </summary>
    [TzSetupTable(TzTable.Balance)]
    public enum TzBalanceFilter
    {
        [TzField("balanceID", TzFieldType.Integer1m)]
        balanceID = 0,

        [TzField("fiscalYearFID", TzFieldType.Integer1m)]
        [TzJoin(TzFiscalYearFilter.fiscalYearID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField]
        fiscalYearFID = 1,

        [TzField("accountFID", TzFieldType.Integer1m)]
        [TzJoin(TzAccountFilter.accountID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField]
        accountFID = 2,

        /// <summary>
        /// The debit and credit amounts each come in a base and an FC column, the carry-forward
        /// result pair has no FC form, and the posting counts are Integer0.
        /// </summary>
        [TzField("amountDebit", TzFieldType.Decimal0)]
        amountDebit = 3,

        [TzField("amountCredit", TzFieldType.Decimal0)]
        amountCredit = 4,

        [TzField("resultCFDebitAmount", TzFieldType.Decimal0)]
        resultCFDebitAmount = 5,

        [TzField("resultCFCreditAmount", TzFieldType.Decimal0)]
        resultCFCreditAmount = 6,

        [TzField("amountDebitFC", TzFieldType.Decimal0)]
        amountDebitFC = 7,

        [TzField("amountCreditFC", TzFieldType.Decimal0)]
        amountCreditFC = 8,

        [TzField("numDebit", TzFieldType.Integer0)]
        numDebit = 9,

        [TzField("numCredit", TzFieldType.Integer0)]
        numCredit = 10,
        // Spaltennamen des älteren Schemas (009 BizBus.cs, TzFiscalYearBalance)
        BalanceItemID = accountFID,
        /// <summary>
        /// Fiscal_Year_ID, FiscalYearFID, FiscalYearID, FiscalYear, FiscalYearId, Year, YearID and
        /// flFIS_ID all equal fiscalYearFID (1); BalanceItemID above is the account link (2).
        /// </summary>
        Fiscal_Year_ID = fiscalYearFID,
        /// <summary>
        /// DebitAmount, AmountDebit, Debit, debit, TrnDebitAmount, tzbAmountDebit and
        /// InitAmountDebit all equal amountDebit (3), so every one of these names addresses the
        /// same column.
        /// </summary>
        DebitAmount = amountDebit,
        CreditAmount = amountCredit,
        DebitFcAmount = amountDebitFC,
        CreditFcAmount = amountCreditFC,
        NumberOfPostingsInDebit = numDebit,
        NumberOfPostingsInCredit = numCredit,
        ResultCFDebitAmount = resultCFDebitAmount,
        ResultCFCreditAmount = resultCFCreditAmount,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        AccountFID = accountFID,
        NumCredit = numCredit,
        NumDebit = numDebit,
        AmountCreditFC = amountCreditFC,
        AmountDebitFC = amountDebitFC,
        AmountCredit = amountCredit,
        AmountDebit = amountDebit,
        FiscalYearFID = fiscalYearFID,
        Credit = amountCredit,
        Debit = amountDebit,
        /// <summary>
        /// ResultPreviousFYCreditAmount and PYCredit are resultCFCreditAmount (6); the matching
        /// debit names are 5.
        /// </summary>
        ResultPreviousFYCreditAmount = resultCFCreditAmount,
        ResultPreviousFYDebitAmount = resultCFDebitAmount,
        CreditFC = amountCreditFC,
        DebitFC = amountDebitFC,
        FiscalYearID = fiscalYearFID,
        Year = fiscalYearFID,
        YearID = fiscalYearFID,
        tzbAmountCredit = amountCredit,
        tzbAmountDebit = amountDebit,
        /// <summary>
        /// AccountID and AccountId here are the account link (2), whereas TzAccountFilter.AccountID
        /// is the account's own key (0).
        /// </summary>
        AccountID = accountFID,
        flFIS_ID = fiscalYearFID,
        tzbBalanceID = balanceID,
        tzbAmountCreditFC = amountCreditFC,
        tzbAmountDebitFC = amountDebitFC,
        tzbKontoID = accountFID,
        tzbNumCredit = numCredit,
        tzbNumDebit = numDebit,
        tzbResultCFCreditAmount = resultCFCreditAmount,
        tzbResultCFDebitAmount = resultCFDebitAmount,
        AccountId = accountFID,
        /// <summary>
        /// BalanceID and tzbBalanceID are the only aliases of the key balanceID (0).
        /// </summary>
        BalanceID = balanceID,
        // TzTransactionManager.BalanceManager.AddData: Stand des Saldos vor dem Import (die Spalten selbst)
        InitAmountDebit = amountDebit,
        InitAmountCredit = amountCredit,
        InitNumDebit = numDebit,
        InitNumCredit = numCredit,
        FiscalYear = fiscalYearFID,
        FiscalYearId = fiscalYearFID,
        PYCredit = resultCFCreditAmount,
        PYDebit = resultCFDebitAmount,
        TrnCreditAmount = amountCredit,
        TrnCreditAmountFC = amountCreditFC,
        TrnDebitAmount = amountDebit,
        TrnDebitAmountFC = amountDebitFC,
        credit = amountCredit,
        creditFC = amountCreditFC,
        debit = amountDebit,
        debitFC = amountDebitFC,
        #endregion
    };
    /// <summary>
    /// TzBalanceFrnFilter has values 0 to 7. clientFID and fyDateFrom come through fiscalYearFID,
    /// the account values come through accountFID, and balance and balanceFC are TzField entries
    /// given false.
    /// </summary>
    [TzSetupTable(TzTable.Balance,true)]
    public enum TzBalanceFrnFilter
    {
        [TzReference("clientFID", TzBalanceFilter.fiscalYearFID, TzFiscalYearFilter.clientFID)]
        clientFID = 0,

        /// <summary>
        /// accTypeFID reads a stored TzAccountFilter column, while accAreaFID, accCode and accName
        /// read TzAccountFrnFilter values that themselves pass through the account's tree element.
        /// </summary>
        [TzReference("accTypeFID", TzBalanceFilter.accountFID, TzAccountFilter.accTypeFID)]
        accTypeFID = 1,

        [TzReference("accAreaFID", TzBalanceFilter.accountFID, TzAccountFrnFilter.accAreaFID)]
        accAreaFID = 2,

        [TzReference("accCode", TzBalanceFilter.accountFID, TzAccountFrnFilter.code)]
        accCode = 3,

        [TzReference("accName", TzBalanceFilter.accountFID, TzAccountFrnFilter.name)]
        accName = 4,

        [TzReference("fyDateFrom", TzBalanceFilter.fiscalYearFID, TzFiscalYearFilter.dateFrom)]
        fyDateFrom = 5,

        [TzField("balance", TzFieldType.Decimal0, false)]
        balance = 6,

        [TzField("balanceFC", TzFieldType.Decimal0, false)]
        balanceFC = 7,
        // Spaltennamen des älteren Schemas (009 BizBus.cs, TzFiscalYearBalance)
        Account_Code = accCode,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        tzbfDateFrom = fyDateFrom,
        /// <summary>
        /// AccountTypeID, TypeFID and AccTypeFID are all accTypeFID (1).
        /// </summary>
        AccountTypeID = accTypeFID,
        ClientFID = clientFID,
        TypeFID = accTypeFID,
        AccCode = accCode,
        AccName = accName,
        AccTypeFID = accTypeFID,
        /// <summary>
        /// FYDateFrom, FYPeriodFromDate and tzbfDateFrom are all fyDateFrom (5).
        /// </summary>
        FYDateFrom = fyDateFrom,
        FYPeriodFromDate = fyDateFrom,
        /// <summary>
        /// flACC_AREA_ID is accAreaFID (2).
        /// </summary>
        flACC_AREA_ID = accAreaFID,
        tzbfClientID = clientFID,
        #endregion
    };
    #endregion

    #region AmountReportColumn
    /// <summary>
    /// TzAmountReportColumnType has six values, 0 to 5, each with a TzLocalization numbered 534620
    /// plus the value; all remaining names are aliases of these.
    /// </summary>
    public enum TzAmountReportColumnType
    {
        [TzLocalization(534620, "None", null)]
        none = 0,
        [TzLocalization(534621, "Balance", null)]
        balance = 1,
        [TzLocalization(534622, "Budget", null)]
        budget = 2,
        [TzLocalization(534623, "Cost Center", null)]
        costCenter = 3,
        [TzLocalization(534624, "Formula", null)]
        formula = 4,
        [TzLocalization(534625, "Cost Center Budget", null)]
        costCenterBudget = 5,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        Undefined = none,
        Balance = balance,
        Budget = budget,
        CostCenter = costCenter,
        /// <summary>
        /// NetAmountScript, Calculation, Plain, COMPARE and Difference are all formula (4), so this
        /// value alone cannot tell these column kinds apart.
        /// </summary>
        NetAmountScript = formula,
        Calculation = formula,
        CostCenterBudget = costCenterBudget,
        // 009 OnAT.CreateDefaultCOAGridColumn: Saldo aus der Datenbank; Formelspalte ohne Formel (Differenz der Spalten davor)
        Database = balance,
        Plain = formula,
        // Namen des Clients (015 TzFormReportMultiAmountEdit, TzReportCOAMultiAmountPropertiesControl)
        Column = none,
        /// <summary>
        /// BALANCE, Balance and balance differ only in case, as do BUDGET, Budget and budget;
        /// BalanceHistory is also balance (1).
        /// </summary>
        BALANCE = balance,
        BalanceHistory = balance,
        BUDGET = budget,
        COSTCENTER = costCenter,
        COMPARE = formula,
        Difference = formula,
        /// <summary>
        /// COSTCENTERBUDGET, CostCenterBudget and CCBudget are costCenterBudget (5), distinct from
        /// costCenter (3).
        /// </summary>
        COSTCENTERBUDGET = costCenterBudget,
        CCBudget = costCenterBudget,
    }
    #endregion

    #region BankAccount
    /// <summary>
    /// TzBankAccountDataView has thirty items, 0 to 29, each pointing through TzItem at
    /// TzBankAccountFilter or TzBankAccountFrnFilter; the names after hasWarning are aliases.
    /// </summary>
    public enum TzBankAccountDataView
    {
        /// <summary>
        /// TzSelectField appears in two forms: three arguments, always ending in -1, and two
        /// arguments, a boolean and an integer.
        /// </summary>
        [TzItem(TzBankAccountFilter.bankAccountID)]
        [TzSelectField(true, false, -1)]
        bankAccountID = 0,

        [TzItem(TzBankAccountFilter.clientFID)]
        clientFID = 1,

        [TzItem(TzBankAccountFilter.accountFID)]
        [TzSelectField(true, false, -1)]
        accountFID = 2,

        [TzItem(TzBankAccountFilter.bankAccountTypeFID)]
        [TzSelectField(true, false, -1)]
        bankAccountTypeFID = 3,

        [TzItem(TzBankAccountFilter.bankFID)]
        [TzSelectField(true, false, -1)]
        bankFID = 4,

        /// <summary>
        /// The integers of the two-argument form cover 0 to 12 with no gap but not in declaration
        /// order. esrPartyNum, value 15, holds 6 between iban (5) and creditLine (7), and senderID
        /// and publicSettings hold 11 and 12. The boolean is true for all of them except senderID.
        /// </summary>
        [TzItem(TzBankAccountFilter.name)]
        [TzSelectField(true, 0)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        [TzOrderField]
        name = 5,

        [TzItem(TzBankAccountFrnFilter.currencyCode)]
        [TzSelectField(true, 1)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        currencyCode = 6,

        [TzItem(TzBankAccountFrnFilter.accountCode)]
        [TzSelectField(true, 2)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        accountCode = 7,

        [TzItem(TzBankAccountFilter.accountNum)]
        [TzSelectField(true,3)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        accountNum = 8,
        [TzItem(TzBankAccountFrnFilter.bankCode)]
        [TzSelectField(true,4)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        bankCode = 9,

        [TzItem(TzBankAccountFilter.iban)]
        [TzSelectField(true,5)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        [TzOrderField]
        iban = 10,

        [TzItem(TzBankAccountFilter.creditLine)]
        [TzSelectField(true,7)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        creditLine = 11,

        [TzItem(TzBankAccountFrnFilter.bankAccountType)]
        [TzSelectField(true,8)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        bankAccountType = 12,

        [TzItem(TzBankAccountFrnFilter.isDefault)]
        [TzSelectField(true,9)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        isDefault = 13,

        [TzItem(TzBankAccountFilter.isInactive)]
        [TzSelectField(true,10)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        isInactive = 14,

        [TzItem(TzBankAccountFilter.esrPartyNum)]
        [TzSelectField(true,6)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        esrPartyNum = 15,

        /// <summary>
        /// accountBalance, disposable, paymentRun and available read TzBankAccountFrnFilter values
        /// and use the three-argument form.
        /// </summary>
        [TzItem(TzBankAccountFrnFilter.accountBalance)]
        [TzSelectField(false,true,-1)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        accountBalance = 16,

        [TzItem(TzBankAccountFrnFilter.disposable)]
        [TzSelectField(false, false, -1)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        disposable = 17,

        [TzItem(TzBankAccountFrnFilter.paymentRun)]
        [TzSelectField(false,false,-1)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        paymentRun = 18,

        [TzItem(TzBankAccountFrnFilter.available)]
        [TzSelectField(false,false,-1)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        available = 19,

        /// <summary>
        /// bcName is the only three-argument item with true, true; it and bankConnectionSettingsFID
        /// are not criteria or order fields.
        /// </summary>
        [TzItem(TzBankAccountFilter.bankConnectionSettingsFID)]
        [TzSelectField(false,true,-1)]
        bankConnectionSettingsFID = 20,

        [TzItem(TzBankAccountFrnFilter.bcName)]
        [TzSelectField(true,true,-1)]
        bcName = 21,


        [TzItem(TzBankAccountFrnFilter.accountBalanceFC)]
        [TzSelectField(false,true,-1)]
        accountBalanceFC = 22,

        [TzItem(TzBankAccountFrnFilter.accountName)]
        [TzSelectField(false, true, -1)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        accountName = 23,

        [TzItem(TzBankAccountFrnFilter.isKCAccount)] 
        [TzSelectField(false,true,-1)]
        isKCAccount = 24,

        [TzItem(TzBankAccountFilter.senderID)] 
        [TzSelectField(false,11)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        senderID = 25,

        /// <summary>
        /// altIban uses TzTextCriteria, like name and iban; the other criteria items use
        /// TzCriteriaField.
        /// </summary>
        [TzItem(TzBankAccountFilter.altIban)] 
        [TzSelectField(false,false,-1)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        [TzOrderField]
        altIban = 26,

        [TzItem(TzBankAccountFilter.publicSettings)] 
        [TzSelectField(true,12)]
        publicSettings = 27,

        [TzItem(TzBankAccountFrnFilter.bankName)] 
        [TzSelectField(false,true,-1)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        bankName = 28,

        [TzItem(TzBankAccountFrnFilter.hasWarning)]
        [TzSelectField(false,false,-1)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        hasWarning = 29,

        // Bankkonten-Liste (015)
        Name = name,
        /// <summary>
        /// BankID is bankFID (4), the bank link, not the key bankAccountID (0). clientFID,
        /// accountCode, bankCode, bankAccountType, bcName, accountBalanceFC, isKCAccount and
        /// bankName have no alias here.
        /// </summary>
        BankID = bankFID,
        Currency = currencyCode,
        AccountID = accountFID,
        AccountName = accountName,
        /// <summary>
        /// AccountNm is accountNum (8) here, whereas TzAccountFrnFilter.AccountNm is the account
        /// code (2).
        /// </summary>
        AccountNm = accountNum,
        Iban = iban,
        AltIban = altIban,
        CreditLine = creditLine,
        BankAccountTypeID = bankAccountTypeFID,
        IsDefault = isDefault,
        IsInactive = isInactive,
        /// <summary>
        /// Balance is accountBalance (16); the foreign-currency balance accountBalanceFC has no
        /// list name.
        /// </summary>
        Balance = accountBalance,
        Disposable = disposable,
        PaymentRun = paymentRun,
        Available = available,
        BankConnectionID = bankConnectionSettingsFID,
        SenderID = senderID,
        PublicSettings = publicSettings,
        /// <summary>
        /// EsrPartyNm is esrPartyNum (15).
        /// </summary>
        EsrPartyNm = esrPartyNum,
        /// <summary>
        /// CheckForErrors is hasWarning (29); a member added after it without an initializer would
        /// take 30 and carry no TzItem.
        /// </summary>
        CheckForErrors = hasWarning,
    };
    #endregion
}
