/*
 * Declares metadata enums for the currency, currency-rate, database-info, data-view and
 * data-view-report tables, plus code sets for data-view actions, states, modes and joker tokens.
 * Each *Filter enum gives one member per stored column, and its attributes name the column, its
 * type, its description and any join. Each *FrnFilter enum, tagged with the same TzSetupTable plus
 * true, adds columns reached through TzReference or flagged fields. TzCurrencyDataView and
 * TzDebtorDataView pick columns from those enums through TzItem, and TzDataViewEnum links each
 * view to a table and a column enum via typeof. Most enums carry aliases that reuse a primary
 * member's value.
 */
namespace IxtaVik
{
    using System;

    // **************************************************
    public enum TzCurrencyDataView
    {
        /// <summary>
        /// Members take implicit values from their order: currencyID 0, clientFID 1,
        /// profitAccountFID 2, isoCode 3, and so on up to isUsedInAccount 12. The d_ aliases at the
        /// end copy those numbers, so d_ISOCode is 3. These values are unrelated to the
        /// TzCurrencyFilter members named in TzItem, where isoCode is 4. Casting a number from one
        /// enum to the other would therefore land on a different column; the link between them runs
        /// through the attribute.
        /// </summary>
        [TzItem(TzCurrencyFilter.currencyID)]
        [TzSelectField(true, false)]
        currencyID,

        [TzItem(TzCurrencyFilter.clientFID)]
        clientFID,

        /// <summary>
        /// Members whose TzSelectField takes false in place of a position (the ID and link columns
        /// here) get no number in the 0 to 7 run that the other selected columns carry.
        /// </summary>
        [TzItem(TzCurrencyFilter.profitAccountFID)]
        [TzSelectField(true, false)]
        profitAccountFID,

        /// <summary>
        /// The three text columns carry TzTextCriteria, while the criteria-bearing members below
        /// carry TzCriteriaField instead; each of these also carries TzOrderField.
        /// </summary>
        [TzItem(TzCurrencyFilter.isoCode)]
        [TzSelectField(true, 0)]
        [TzTextCriteria()]
        [TzOrderField()]
        isoCode,

        [TzItem(TzCurrencyFilter.symbol)]
        [TzSelectField(true, 1)]
        [TzTextCriteria()]
        [TzOrderField()]
        symbol,

        [TzItem(TzCurrencyFilter.name)]
        [TzSelectField(true, 2)]
        [TzTextCriteria()]
        [TzOrderField()]
        name,

        [TzItem(TzCurrencyFilter.unit)]
        [TzSelectField(true, 3)]
        [TzCriteriaField()]
        [TzOrderField()]
        unit,

        [TzItem(TzCurrencyFilter.rate)]
        [TzSelectField(true, 4)]
        [TzCriteriaField()]
        [TzOrderField()]
        rate,

        /// <summary>
        /// profitAccountCode, isDefault, lossAccountCode and isUsedInAccount point into
        /// TzCurrencyFrnFilter rather than TzCurrencyFilter, so one view lists stored columns next
        /// to referenced and flagged ones.
        /// </summary>
        [TzItem(TzCurrencyFrnFilter.profitAccountCode)]
        [TzSelectField(true, 5)]
        [TzCriteriaField()]
        [TzOrderField()]
        profitAccountCode,

        /// <summary>
        /// The position numbers run 0 to 7 with no gap or repeat, but not in declaration order:
        /// isDefault holds 7, while lossAccountCode, declared after it, holds 6.
        /// </summary>
        [TzItem(TzCurrencyFrnFilter.isDefault)]
        [TzSelectField(true, 7)]
        [TzCriteriaField()]
        [TzOrderField()]
        isDefault,

        [TzItem(TzCurrencyFrnFilter.lossAccountCode)]
        [TzSelectField(true, 6)]
        [TzCriteriaField()]
        [TzOrderField()]
        lossAccountCode,

        [TzItem(TzCurrencyFilter.lossAccountFID)]
        [TzSelectField(true, false)]
        lossAccountFID,

        /// <summary>
        /// isUsedInAccount is the only member here that is a criterion without a TzOrderField. The
        /// four ID and link members carry neither criteria nor ordering attributes.
        /// </summary>
        [TzItem(TzCurrencyFrnFilter.isUsedInAccount)]
        [TzSelectField(true, false)]
        [TzCriteriaField()]
        isUsedInAccount,
        // Namen der Währungsansicht im Client (015 TzCurrencyDVManager)
        d_ISOCode = isoCode,
        /// <summary>
        /// Each d_ alias shares the number of the member it names, and .NET does not define which
        /// name Enum.ToString returns for a shared value. Attributes sit only on the primary
        /// member, so any lookup that goes by a member name finds them only under the primary name.
        /// </summary>
        d_Symbol = symbol,
        d_Name = name,
        d_Rate = rate,
        d_Unit = unit,
        d_ProfitAccount = profitAccountCode,
        d_LossAccount = lossAccountCode,
        d_Default = isDefault,
    }

    // **************************************************
    [TzSetupTable(TzTable.Currency)]
    public enum TzCurrencyFilter
    {
        // Fields of CURRENCY
        [TzDescription("Currency unique identifier", TzRequieredState.requiered)]
        [TzField("currencyID", TzFieldType.Integer1m)]
        currencyID,

        /// <summary>
        /// Stored columns are numbered in order: currencyID 0, clientFID 1, profitAccountFID 2,
        /// lossAccountFID 3, isoCode 4, symbol 5, name 6, rate 7, unit 8. clientFID and isoCode are
        /// the two members marked TzCoincedenceField.
        /// </summary>
        [TzDescription("Link to Client", TzRequieredState.optional)]
        [TzField("clientFID", TzFieldType.Integer1m)]
        [TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField()]
        clientFID,

        /// <summary>
        /// Both account links join TzAccountFilter.accountID, so the string argument ("ProfitAcc"
        /// or "LossAcc") is the only thing that sets the two joins to that one target apart. These
        /// two are also the only members here marked TzRequieredState.both.
        /// </summary>
        [TzDescription("Link to profit difference account", TzRequieredState.both)]
        [TzField("profitAccountFID", TzFieldType.Integer1m)]
        [TzJoin(TzAccountFilter.accountID, "ProfitAcc")]
        profitAccountFID,

        [TzDescription("Link to loss difference account", TzRequieredState.both)]
        [TzField("lossAccountFID", TzFieldType.Integer1m)]
        [TzJoin(TzAccountFilter.accountID, "LossAcc")]
        lossAccountFID,

        /// <summary>
        /// isoCode is the one string field here whose two numeric TzField arguments are equal (3
        /// and 3), and it alone carries TzLocalization.
        /// </summary>
        [TzDescription("Currency ISO code", TzRequieredState.requiered)]
        [TzField("isoCode", TzFieldType.String, 3, 3)]
        [TzCoincedenceField()]
        [TzLocalization(6700, "code", null)]
        isoCode,

        [TzDescription("Currency symbol", TzRequieredState.optional)]
        [TzField("symbol", TzFieldType.String, 0, 5)]
        symbol,

        [TzDescription("Currency name", TzRequieredState.optional)]
        [TzField("name", TzFieldType.String, 1, 50)]
        name,

        /// <summary>
        /// rate and unit share TzFieldType.Decimal1, but only rate is marked required.
        /// </summary>
        [TzDescription("Currency rate to client currency", TzRequieredState.requiered)]
        [TzField("rate", TzFieldType.Decimal1)]
        rate,

        [TzDescription("Currency unit", TzRequieredState.optional)]
        [TzField("unit", TzFieldType.Decimal1)]
        unit,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        CurrencyFID = currencyID,
        Code = isoCode,
        cySymbol = symbol,
        // Name, unter dem der Kontenplan-Baum (015) das Währungszeichen liest
        Sign = symbol,
        TzLossAccID = lossAccountFID,
        TzProfitAccID = profitAccountFID,
        ClientFID = clientFID,
        /// <summary>
        /// Several aliases differ only in case: ClientID and clientID, ID and Id, Code and code,
        /// CurrencyCode and currencyCode, as well as Name beside the primary name. C# treats them
        /// as separate identifiers. Because each pair resolves to the same value, a
        /// case-insensitive Enum.Parse yields the same column whichever spelling it matches.
        /// </summary>
        ClientID = clientFID,
        CurrencyID = currencyID,
        Currency = currencyID,
        CurrencyName = name,
        ExchangeDiffDebit = lossAccountFID,
        ExchangeDiffGain = profitAccountFID,
        LossAccountFID = lossAccountFID,
        ProfitAccountFID = profitAccountFID,
        TzFixRate = rate,
        TzMultiAmt = unit,
        Unit = unit,
        clientID = clientFID,
        fpGuid = clientFID,
        ClntId = clientFID,
        CurID = currencyID,
        ISOCode = isoCode,
        KCRate = rate,
        MiddleRate = rate,
        currencyCode = isoCode,
        ADUserFID = clientFID,
        Client = clientFID,
        ClientGUID = clientFID,
        CurName = name,
        CurRate = rate,
        CurUnit = unit,
        CurrencyCode = isoCode,
        Fcid = currencyID,
        ID = currencyID,
        Id = currencyID,
        KC = currencyID,
        Name = name,
        Rate = rate,
        /// <summary>
        /// TzCurr_Abbrev resolves to symbol here, while TzCurrencyFrnFilter declares its own
        /// TzCurr_Abbrev bound to convertedCode. The same alias text therefore names a different
        /// column depending on which enum type it is parsed against.
        /// </summary>
        TzCurr_Abbrev = symbol,
        TzCurr_ExchAbbrev = isoCode,
        TzCurr_ExchName = name,
        TzCurrencyID = currencyID,
        TzIsoCode = isoCode,
        code = isoCode,
        currencyName = name,
        #endregion
        // Währungscode, nach dem die Datenansichten die Währungen für ihre Auswahl lesen (009 TzAccountDVManager, TzInvoiceDVManager)
        ftBaseCurr = isoCode,

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        CurrencySymbol = isoCode,
        /// <summary>
        /// An alias stores the number of its target, not a separate one. Kurs equals rate, which is
        /// 7, and if a primary member were inserted above rate, Kurs, BKurs and every other alias
        /// of rate would move to the new number with it.
        /// </summary>
        CurCode = isoCode,
        Kurs = rate,
        Einheit = name,
        BKurs = rate,
        CurrencyIdION = isoCode,
        EinheitLabel = symbol,
        KontoID = profitAccountFID,
        // Name, unter dem die manuelle Zahlung (015 TzManualPaymentEditor) den ISO-Code der Währung setzt
        Iso4217Code = isoCode,
        ResultAcc = lossAccountFID,
        #endregion
        // Namen der Währungsansicht im Client (015 TzCurrencyDVManager)
        d_ISOCode = isoCode,
        d_SYMBOL = symbol,
        d_NAME = name,
        d_RATE = rate,
        d_UNIT = unit,
        // Name der Berichtseigenschaften (015 TzReportPayablesCostCenterPropertiesControl)
        Symbol = symbol,
        /// <summary>
        /// Together with d_ISOCode through d_UNIT above, these aliases reuse the d_ names of
        /// TzCurrencyDataView with different numbers. Here d_ISOCode is 4; in the data view it is
        /// 3.
        /// </summary>
        d_ProfitAccountFID = profitAccountFID,
        d_LossAccountFID = lossAccountFID,
        // Namen der Sammelbuchung (015 TzCompoundTransactionEditor)
        Currency_Code = isoCode,
        // MWST-Abrechnung (015 TzBaseReportVATOfficialPropertiesControl): ISO-Code für die Kurssuche, Kurs zur Leitwährung
        Description = isoCode,
        RateToBase = rate,
        // Name, unter dem die Rechnungsliste (015 TzInvoiceDVManager) den Währungscode liest
        KurzBez_Waehrung = isoCode,
        // Namen, unter denen das Buchungsmodell der Belegmasken (015 PelvaTor.Features.Transactions) die Werte verwendet
        fAUSRate = rate,
        cFWAEKurzBez = isoCode,
        cFWAEBezeichnung = name,
        fEinheit = unit,
        // Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Werte verwendet
        Code_ID = isoCode,
        // Spaltennamen der Sage-Migration (015 Target-Mapper)
        ProfitAccountID = profitAccountFID,
        LossAccountID = lossAccountFID,
    }

    // **************************************************
    [TzSetupTable(TzTable.Currency, true)]
    public enum TzCurrencyFrnFilter
    {
        // Foreign fields foe validation
        [TzReference("profitAccountCode", TzCurrencyFilter.profitAccountFID, TzAccountFrnFilter.code)]
        [TzDescription("Code of linked profit account", TzRequieredState.optional)]
        [TzValidationField()]
        profitAccountCode,

        /// <summary>
        /// Each TzReference pairs a link column of TzCurrencyFilter with the code column of
        /// TzAccountFrnFilter, so the two code members are tied to profitAccountFID and
        /// lossAccountFID rather than carrying a TzField of their own.
        /// </summary>
        [TzReference("lossAccountCode", TzCurrencyFilter.lossAccountFID, TzAccountFrnFilter.code)]
        [TzDescription("Code of linked loss account", TzRequieredState.optional)]
        [TzValidationField()]
        lossAccountCode,

        // ! For soted query lits of currencies --------------------------------
        [TzField("defCurrencyFID", TzFieldType.False, TzCriteriaFilter.defCurrencyFID)]
        defCurrencyFID,

        [TzField("isDefault", TzFieldType.False, TzCriteriaFilter.isDefaultCurrency)]
        isDefault,

        /// <summary>
        /// Values run from profitAccountCode 0 to convertedCode 7 and overlap TzCurrencyFilter's 0
        /// to 8, so the enum type, not the number, tells a stored column from a foreign one. For
        /// example, d_Default here is isDefault, which is 3, while TzCurrencyDataView.d_Default is
        /// 9. Of the four flag fields, each tied to a TzCriteriaFilter value, TzCurrencyDataView
        /// picks only isDefault and isUsedInAccount.
        /// </summary>
        [TzField("isUsed", TzFieldType.False, TzCriteriaFilter.isUsedCurrency)]
        isUsed,

        [TzField("isUsedInAccount", TzFieldType.False, TzCriteriaFilter.isUsedCurrencyInAccount)]
        isUsedInAccount,

        /// <summary>
        /// accountFID and convertedCode are the only TzField entries in this enum that end in false
        /// rather than a TzCriteriaFilter value, and only accountFID is also a TzValidationField.
        /// </summary>
        [TzDescription("Old link to difference account. Used for compatibility - used as default", TzRequieredState.optional)]
        [TzField("accountFID", TzFieldType.Integer1m, false)]
        [TzValidationField()]
        accountFID,

        [TzField("convertedCode", TzFieldType.String, 1, 3, false)]
        [TzLocalization(533113, "Code before convertion", null)]
        convertedCode,

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        AccountID = accountFID,
        #endregion

        #region Aliasnamen (009_JalraRex TzCurrencyManager)
        // der alte Verweis auf das Differenzkonto, Vorgabe für Gewinn- und Verlustkonto
        TzIsDefaultFrnProfit = accountFID,
        // der Code vor der Umwandlung in den ISO-Code (Warnung ecCurrencyIsoCodeConversionSucceeded)
        TzCurr_Abbrev = convertedCode,
        #endregion
        // Name der Währungsansicht im Client (015 TzCurrencyDVManager): Leitwährung des Mandanten
        d_Default = isDefault,
    }

    // **************************************************
    [TzSetupTable(TzTable.CurrencyRate)]
    public enum TzCurrencyRateFilter
    {
        // Fields of CURRENCYRATE
        [TzDescription("Currency rate unique identifier", TzRequieredState.requiered)]
        [TzField("currencyRateID", TzFieldType.Integer1m)]
        currencyRateID,

        /// <summary>
        /// Members are numbered currencyRateID 0, currencyFID 1, dateFrom 2, rate 3, userFID 4,
        /// modifyDate 5. currencyFID and dateFrom are the two TzCoincedenceField members, mirroring
        /// the clientFID and isoCode pair on the currency table. currencyFID alone carries
        /// TzExportField with AlwaysExportable.
        /// </summary>
        [TzDescription("Link to Currency", TzRequieredState.optional)]
        [TzField("currencyFID", TzFieldType.Integer1m)]
        [TzJoin(TzCurrencyFilter.currencyID, TzRemoveConstraint.Auto)]
        [TzCoincedenceField()]
        [TzExportField(TzExportFieldKind.AlwaysExportable)]
        currencyFID,

        [TzDescription("Date from which rate is valid", TzRequieredState.optional)]
        [TzField("dateFrom", TzFieldType.Date)]
        [TzCoincedenceField()]
        [TzXmlDateReplaceField(TzFiscalYearFilter.dateFrom)]
        dateFrom,

        [TzDescription("Dayli currency rate", TzRequieredState.requiered)]
        [TzField("rate", TzFieldType.Decimal1)]
        rate,

        /// <summary>
        /// userFID is the only join among these enums that uses TzRemoveConstraint.Resolve. The
        /// currency, client and data-view links use Auto, and two data-view-report joins give no
        /// constraint at all.
        /// </summary>
        [TzDescription("Link to user which edited instance last time", TzRequieredState.optional)]
        [TzField("userFID", TzFieldType.Integer1m)]
        [TzJoin(TzUserAccountFilter.userID, TzRemoveConstraint.Resolve)]
        userFID,

        /// <summary>
        /// modifyDate is a DateTime with TzDateFieldIncrease(false), whereas dateFrom is a plain
        /// Date.
        /// </summary>
        [TzDescription("Date of last instance modifying", TzRequieredState.optional)]
        [TzField("modifyDate", TzFieldType.DateTime)]
        [TzDateFieldIncrease(false)]
        modifyDate,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        CurrencyFID = currencyFID,
        /// <summary>
        /// Over a dozen aliases map to dateFrom (2) and several more to rate (3). A switch over
        /// this enum can hold a case label for only one name per value, because C# rejects
        /// duplicate case values.
        /// </summary>
        DateFrom = dateFrom,
        RateDate = dateFrom,
        FromDate = dateFrom,
        fldDATEFROM = dateFrom,
        ExchangeRate = rate,
        ValueOnDate = rate,
        CtrRateReference = rate,
        ID = currencyRateID,
        NumericRate = rate,
        Rate = rate,
        TzCurrencyFID = currencyFID,
        ValidFrom = dateFrom,
        ValueDate = dateFrom,
        fldCURRENCYFID = currencyFID,
        Date = dateFrom,
        DefCurrencyFID = currencyFID,
        TzDateOfRate = dateFrom,
        fldRATE = rate,
        midRate = rate,
        rateDate = dateFrom,
        requestDate = dateFrom,
        // CurrencyConverter (009) wählt die Kurszeilen mit ClntId | Date | Rate; TzCurrencyDailyRateManager liest daraus currencyFID
        ClntId = currencyFID,
        #endregion
        // Namen, unter denen der Client (015: Datenansichten, Navigationsseiten) die Werte verwendet
        ModifyDate = modifyDate,
        // Name, unter dem die Stammdatenseite (015) die Währung eines Kurses setzt
        CurrencyID = currencyFID,
        // Namen, unter denen das Buchungsmodell der Belegmasken (015 PelvaTor.Features.Transactions) die Werte verwendet
        iFID_FRNCURR = currencyFID,
        fWechselkurs = rate,
        dWechselkursAb = dateFrom,
    }

    // **************************************************
    [TzSetupTable(TzTable.CurrencyRate, true)]
    public enum TzCurrencyRateFrnFilter
    {
        // Foreign fields foe validation
        [TzReference("currencyCode", TzCurrencyRateFilter.currencyFID, TzCurrencyFilter.isoCode)]
        [TzDescription("Code of linked currecny", TzRequieredState.optional)]
        [TzValidationField()]
        currencyCode,

        /// <summary>
        /// Three members follow currencyFID into TzCurrencyFilter (isoCode, rate, clientFID), and
        /// userName follows userFID into TzUserAccountFilter.name. currencyRate therefore refers to
        /// TzCurrencyFilter.rate, not to this table's own rate column. Only currencyCode carries a
        /// description and TzValidationField.
        /// </summary>
        [TzReference("currencyRate", TzCurrencyRateFilter.currencyFID, TzCurrencyFilter.rate)]
        currencyRate,

        [TzReference("clientFID", TzCurrencyRateFilter.currencyFID, TzCurrencyFilter.clientFID)]
        clientFID,

        [TzReference("userName", TzCurrencyRateFilter.userFID, TzUserAccountFilter.name)]
        userName,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        CurrencyCode = currencyCode,
        /// <summary>
        /// Here ClientFID and ClntId equal the foreign clientFID (2), while
        /// TzCurrencyRateFilter.ClntId equals currencyFID (1). Likewise CurrencyFID is currencyCode
        /// (0) here but currencyFID (1) in the stored enum, so alias names shared by the two enums
        /// do not lead to the same column.
        /// </summary>
        ClientFID = clientFID,
        ClntId = clientFID,
        #endregion
        // Namen, unter denen 009 OnMDCurrencyRate die Verweise liest: Währung (Code) und Benutzer (Name)
        CurrencyFID = currencyCode,
        SysAccountFID = userName,
        // Name, unter dem die Stammdatenseite (015) den Benutzer des Kurses zeigt
        UserShort = userName,
    }

    // **************************************************
    [TzSetupTable(TzTable.DBInfo)]
    public enum TzDBInfoFilter
    {
        // Field of DBINFO
        [TzField("dbInfoID", TzFieldType.Guid)]
        dbInfoID,

        /// <summary>
        /// The key is a Guid, as in the two data-view tables and unlike the Integer1m IDs of
        /// currency and currency rate. Members are numbered dbInfoID 0 through data 5.
        /// </summary>
        [TzField("product", TzFieldType.String, 1, 32)]
        product,

        [TzField("dbVersion", TzFieldType.Version, 1, 128)]
        dbVersion,

        [TzField("reportVersion", TzFieldType.Version, 1, 128)]
        reportVersion,

        [TzField("reportTreeConfig", TzFieldType.String)]
        reportTreeConfig,

        [TzField("data", TzFieldType.String)]
        data,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        Version = reportVersion,
        ReportTreeConfig = reportTreeConfig,
        DBVersion = dbVersion,
        DBVersion_val = dbVersion,
        /// <summary>
        /// Version, ReportVersion and DBInfoName all equal reportVersion (3), and DBInfoValue
        /// equals reportTreeConfig (4). Writing through the DBInfoName alias therefore targets the
        /// reportVersion column.
        /// </summary>
        ReportVersion = reportVersion,
        // Namen, unter denen die Prüfung der Datenbank (CheckDatabase) die Standard-Berichtssprache (-1) in DBInfo schreibt
        DBInfoName = reportVersion,
        DBInfoValue = reportTreeConfig,
        #endregion
    }

    // **************************************************
    public enum TzDTAFeeChargeType
    {
        /// <summary>
        /// Values come from order: Issuer 0, Payee 1, Split 2. Each carries its own TzText, and the
        /// GemeinsamVon alias reuses 2 without an attribute of its own.
        /// </summary>
        [TzText("CHG/OUR")]
        Issuer,

        [TzText("CHG/BEN")]
        Payee,

        [TzText("")]
        Split,

        // Name der DTA-Einstellungen (027 PayblesOrderSettings_DTA): Gebühren gemeinsam von Auftraggeber und Begünstigtem
        GemeinsamVon = Split
    }

    // **************************************************
    public enum TzDTAJokers
    {
        /// <summary>
        /// Because invoiceDate is set to 1, each joker's number equals the digit in its token.
        /// partyName is 7 and carries "$7", and remarks is 8 with "$8". The text IDs run 530300 to
        /// 530307 in the same order. Inserting a member would shift every later number away from
        /// its token.
        /// </summary>
        [TzFieldJoker(530300, "$1", "Invoice Date", TzInvoiceFilter.invoiceDate)]
        invoiceDate = 1,

        [TzFieldJoker(530301, "$2", "Our Customer#", TzInvoiceFrnFilter.ourCustomerNum)]
        ourCustomerNum,

        [TzFieldJoker(530302, "$3", "Invoice Text", TzInvoiceFilter.text)]
        invoiceText,

        [TzFieldJoker(530303, "$4", "Supplier Invoice#", TzInvoiceFilter.freeInvoiceNum)]
        supplierInvoiceNum,

        [TzFieldJoker(530304, "$5", "Invoice#", TzInvoiceFilter.invoiceNum)]
        invoiceNum,

        [TzFieldJoker(530305, "$6", "Payslip Code", TzInvoiceFilter.payslipCode)]
        payslipCode,

        [TzFieldJoker(530306, "$7", "Party Name", TzInvoiceFrnFilter.partyName)]
        partyName,

        [TzFieldJoker(530307, "$8", "Remarks", TzInvoiceFilter.remarks)]
        remarks
    }

    // **************************************************
    public enum TzDVActionEnum
    {
        /// <summary>
        /// NONE 0, INIT 1, CHANGE 2, DELETE 3 and SAVE 4 come from order. Every later name is an
        /// alias, apart from the explicit Reset.
        /// </summary>
        NONE,
        INIT,
        CHANGE,
        DELETE,
        SAVE,
        // erste Abfrage einer Datenansicht mit Schema
        GET_DATA_WITH_SCHEMA = INIT,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        Delete = DELETE,
        /// <summary>
        /// Reset below is set to 5 explicitly. It follows the alias Refresh = CHANGE, so an
        /// implicit value would be CHANGE plus one, which is 3, equal to DELETE.
        /// </summary>
        Save = SAVE,
        // Ansicht geändert: der Server liest sie neu aus der Datenbank
        Refresh = CHANGE,
        // auf die Standardansicht zurücksetzen (eigene Bedeutung: INIT ist die erste Abfrage ohne gespeicherte Ansicht)
        Reset = 5,
        // Namen, unter denen der Client (015 TzDataViewManager, Kontenplan) die Werte verwendet:
        // Daten mit Schema der Ansicht abfragen
        Select = INIT,
        // nur lesen, die Ansicht bleibt unverändert (Benutzer ohne Recht zum Speichern, Export)
        Info = NONE,
        /// <summary>
        /// Info, Show and Export all equal NONE (0), Select and GET_DATA_WITH_SCHEMA equal INIT
        /// (1), and SetDefault equals Reset (5). A received 0 cannot tell a read-only Info from an
        /// Export.
        /// </summary>
        Show = NONE,
        // die gewählte Ansicht (DefaultID) zur Vorgabe machen und neu lesen
        SetDefault = Reset,
        // Export der Datenansicht (015 TzFCRFormulasTree): nur lesen wie der Export des Kontenplans (Show)
        Export = NONE,
    };

    // **************************************************
    public enum TzDVStateEnum
    {
        /// <summary>
        /// Confirmed (4) is the one value here that has no alias. Aliases of aliases, such as
        /// NewReceipt = VST_INSERT, resolve to the plain number, here 5.
        /// </summary>
        No,       // 0
        Last,     // 1
        All,      // 2
        Open,     // 3
        Confirmed, // 4
        // Namen, unter denen die Navigationsseiten des Clients (015) die Anfangsauswahl übergeben
        None = No,
        NONE = No,
        ItemsByLastPeriod = Last,
        // Rechnungsseite (015 TzInvoiceNavPane): "offene Rechnungen" (Last: alle Rechnungen)
        Window = Open,

        AllItems = All,
        PaymentRunAll = All,
        Hidden = All,
        Multi = All,
        // offene (nicht bestätigte) Zahlungsläufe bzw. pendente Zahlungsaufträge
        PaymentRunNotConfirmed = Open,
        Show = Open,
        VST_None = No,
        dvfNone = No,
        ALLDATA = All,
        DATE = Last,
        // Buchungsliste eines Buchungsformulars (015 TzTransactionDVManager): neue Buchung erfassen bzw. bestehende ändern
        VST_INSERT = 5,
        /// <summary>
        /// VST_INSERT, VST_EDIT and CalendarYearMode carry explicit 5, 6 and 7. VST_INSERT follows
        /// DATE = Last, so left implicit it would be 2 and equal All, and the two after it would
        /// fall on 3 (Open) and 4 (Confirmed).
        /// </summary>
        VST_EDIT = 6,
        // Bilanzseite: Auswahl nach Kalenderjahr statt Geschäftsjahr
        CalendarYearMode = 7,
        // Namen der Stammdaten-Listen (015: Mahngebühren, Zinsen) und des Kontenplan-Baums: alle Einträge bzw. keine Auswahl
        Visible = All,
        Initialize = All,
        dvsNonCashflow = No,
        // Anfangszustände der Liste der manuellen Zahlungen (015 TzManualPaymentDVManager): letzte Einträge, neue bzw. geänderte Zahlung
        StaticView = Last,
        NewStaticView = Last,
        NewReceipt = VST_INSERT,
        NewZeroBalances = VST_EDIT,

        // Stammdaten-Listen (015): ohne Anfangsauswahl
        Normal = No,
        Ready = No,
        dvNoSplit = No,
        undefined = No,
        // Namen, unter denen die Rechnungsmaske und die Rechnungslisten (015) die Werte verwenden (Rechnungsliste: dvsDrawn offene, dvsReduced alle Rechnungen)
        dvsNone = No,
        dvsDrawing = All,
        dvsDrawn = Open,
        dvsReduced = Last,
        DV_SS_NORMAL = No,
    };

    // **************************************************
    public enum TzDataViewEnum
    {
        NONE = -1,

        /// <summary>
        /// NONE is -1, so Bank starts at 0 and numbering runs through PayablesPaymentOrder at 36.
        /// Each TzDataView-style attribute that takes arguments names the very member it decorates
        /// as its second argument, such as TzDataViewEnum.Bank on Bank. A new view should follow
        /// the same pattern.
        /// </summary>
        [TzDataView(TzTable.Bank, TzDataViewEnum.Bank, typeof(TzBankDataView), TzHelpTopic.Stammdaten_banks)]
        Bank,

        [TzDataView(TzTable.BankAccount, TzDataViewEnum.BankAccount, typeof(TzBankAccountDataView), TzHelpTopic.Stammdaten_internal_bank)]
        BankAccount,

        [TzDataView(TzTable.Country, TzDataViewEnum.Country, typeof(TzCountryDataView), TzHelpTopic.Stammdaten_countries)]
        Country,

        /// <summary>
        /// Currency points at TzCurrencyDataView and Debtor at TzDebtorDataView, both declared
        /// above and below in this namespace. Adding a column to either enum changes what the
        /// linked view can select.
        /// </summary>
        [TzDataView(TzTable.Currency, TzDataViewEnum.Currency, typeof(TzCurrencyDataView), TzHelpTopic.Stammdaten_currencies)]
        Currency,

        [TzDataView(TzTable.Depreciation, TzDataViewEnum.Depreciation, typeof(TzDepreciationDataView), TzHelpTopic.Stammdaten_depreciation_group)]
        Depreciation,

        [TzDataView(TzTable.Language, TzDataViewEnum.Language, typeof(TzLanguageDataView), TzHelpTopic.Stammdaten_languages)]
        Language,

        [TzDataView(TzTable.NumRange, TzDataViewEnum.NumRange, typeof(TzNumRangeDataView), TzHelpTopic.Stammdaten_number_range)]
        NumRange,

        [TzDataView(TzTable.Partner, TzDataViewEnum.Partner, typeof(TzPartnerDataView), TzHelpTopic.Stammdaten_partner)]
        Partner,

        [TzDataView(TzTable.ReminderFee, TzDataViewEnum.ReminderFee, typeof(TzReminderFeeDataView), TzHelpTopic.Stammdaten_dunning_level)]
        ReminderFee,

        [TzDataView(TzTable.VAT, TzDataViewEnum.VAT, typeof(TzVATDataView), TzHelpTopic.Stammdaten_tax_keys)]
        VAT,

        [TzDataView(TzTable.ZipCode, TzDataViewEnum.ZipCode, typeof(TzZipCodeDataView), TzHelpTopic.Stammdaten_postal_codes)]
        ZipCode,

        /// <summary>
        /// Client_Depricated has no attribute but still holds 11. Removing it would shift
        /// FiscalYear (12) and every later member, together with all their aliases, down by one.
        /// </summary>
        Client_Depricated,

        [TzDataView(TzTable.FiscalYear, TzDataViewEnum.FiscalYear, typeof(TzFiscalYearDataView), TzHelpTopic.Mandanten_Geschaeftsjahre_fiscal_year)]
        FiscalYear,

        /// <summary>
        /// Posting, Party, ReceivablesInvoice, PayablesInvoice and Reminder use parameterless
        /// attributes, unlike Debtor and Creditor, whose TzDataViewParty passes the member, type
        /// and help topic.
        /// </summary>
        [TzDataViewPosting()]
        Posting,

        [TzDataView(TzTable.Account, TzDataViewEnum.Account, typeof(TzAccountDataView), TzHelpTopic.Kontenplan_account_chart)]
        Account,

        // Adressen / Personenkonten
        [TzDataViewParty()]
        Party,

        [TzDataViewParty(TzDataViewEnum.Debtor, typeof(TzDebtorDataView), TzHelpTopic.Adressen_Personenkonten_debitor)]
        Debtor,

        [TzDataViewParty(TzDataViewEnum.Creditor, typeof(TzCreditorDataView), TzHelpTopic.Adressen_Personenkonten_creditor)]
        Creditor,

        [TzDataViewReceivablesInvoice()]
        ReceivablesInvoice,

        [TzDataViewPayablesInvoice()]
        PayablesInvoice,

        [TzDataViewReminder()]
        Reminder,

        // Debitoren
        [TzDataViewPayment(TzTable.Payment, TzDataViewEnum.ReceivablesManualPayment, typeof(TzReceivablesManualPaymentDataView), TzHelpTopic.Debitoren_manual_payments)]
        ReceivablesManualPayment,

        [TzDataViewPayment(TzTable.Payment, TzDataViewEnum.PayablesManualPayment, typeof(TzPayablesManualPaymentDataView), TzHelpTopic.Kreditoren_manual_payments)]
        PayablesManualPayment,

        [TzDataViewPayment(TzTable.Payment, TzDataViewEnum.ReceivablesPaymentRun, typeof(TzReceivablesPaymentRunDataView), TzHelpTopic.Debitoren_payment_run)]
        ReceivablesPaymentRun,

        [TzDataViewPayment(TzTable.Payment, TzDataViewEnum.ReceivablesESRPayment, typeof(TzReceivablesESRPaymentDataView), TzHelpTopic.Debitoren_ESR_payment)]
        ReceivablesESRPayment,

        [TzDataViewPayment(TzTable.Payment, TzDataViewEnum.PayablesPaymentRun, typeof(TzPayablesPaymentRunDataView), TzHelpTopic.Kreditoren_payment_run)]
        PayablesPaymentRun,

        [TzDataView(TzTable.Interest, TzDataViewEnum.Interest, typeof(TzInterestDataView), TzHelpTopic.Stammdaten_interest_rate)]
        Interest,

        [TzDataView(TzTable.PayType, TzDataViewEnum.PayType, typeof(TzPayTypeDataView), TzHelpTopic.Stammdaten_payment_type)]
        PayType,

        [TzDataView(TzTable.PayTerm, TzDataViewEnum.PayTerm, typeof(TzPayTermDataView), TzHelpTopic.Stammdaten_payment_term)]
        PayTerm,

        [TzDataView(TzTable.RecurrentPosting, TzDataViewEnum.RecurrentPosting, typeof(TzRecurrentPostingDataView), TzHelpTopic.Hauptbuch_automatic_bookings)]
        RecurrentPosting,

        /// <summary>
        /// FRTreeView, COATreeView, CashFlow and Valuation are the four entries that pass an extra
        /// false. CashFlow reuses TzTable.FRTreeView, and Valuation reuses TzTable.Account, so a
        /// table can back more than one view.
        /// </summary>
        [TzDataView(TzTable.FRTreeView, TzDataViewEnum.FRTreeView, typeof(TzFRTreeViewDataView), false, TzHelpTopic.None)]
        FRTreeView,

        [TzDataView(TzTable.COATreeView, TzDataViewEnum.COATreeView, typeof(TzCOATreeViewDataView), false, TzHelpTopic.Kontenplan)]
        COATreeView,

        [TzDataView(TzTable.FRTreeView, TzDataViewEnum.CashFlow, typeof(TzCashFlowDataView), false, TzHelpTopic.None)]
        CashFlow,

        [TzDataView(TzTable.StandingOrder, TzDataViewEnum.StandingOrder, typeof(TzStandingOrderDataView), TzHelpTopic.Hauptbuch_standing_order)]
        StandingOrder,

        [TzDataView(TzTable.Account, TzDataViewEnum.Valuation, typeof(TzValuationDataView), false, TzHelpTopic.Hauptbuch_validation_FC)]
        Valuation,

        // **************************************************
        [TzDataViewPaymentOrder(TzTable.PaymentOrder, TzDataViewEnum.ReceivablesPaymentOrder, typeof(TzReceivablesPaymentOrderDataView), TzHelpTopic.Debitoren_LSV)]
        ReceivablesPaymentOrder,

        [TzDataViewPaymentOrder(TzTable.PaymentOrder, TzDataViewEnum.PayablesPaymentOrder, typeof(TzPayablesPaymentOrderDataView), TzHelpTopic.Kreditoren_paymentOrder)]
        PayablesPaymentOrder,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        dvBank = Bank,
        /// <summary>
        /// Each alias takes the number of the view it names. PaymentRuns is ReceivablesPaymentRun
        /// (23), CreateList is BankAccount (1), and _None_ further down is -1.
        /// </summary>
        reportBankView = Bank,
        dvBakAccount = BankAccount,
        reportBankAccountView = BankAccount,
        dvCountry = Country,
        CountriesSmallCard = Country,
        reportCountryView = Country,
        dvCurrency = Currency,
        // Name der Währungsansicht im Client (015 TzCurrencyDVManager)
        DV_CURRENCY = Currency,
        reportCurrencyView = Currency,
        dvDeprecInitValue = Depreciation,
        DepreciationMachinesSmallCard = Depreciation,
        reportDepreciationView = Depreciation,
        dvLanguage = Language,
        dvAccountNum = NumRange,
        NumberRange = NumRange,
        dvPartner = Partner,
        Partners = Partner,
        Reminder_Fees = ReminderFee,
        ZipCodes = ZipCode,
        dvYearRange = FiscalYear,
        dvPosting = Posting,
        dvPOSTING = Posting,
        PostingView = Posting,
        Transactions = Posting,
        TZ_DATAVIEW_POSTING = Posting,
        PostingFilterView = Posting,
        dvAccount = Account,
        dvParty = Party,
        PartyAddressLabels = Party,
        PartyAddressList = Party,
        Kernel_PartyCreditDebit = Party,
        dvPartyDb = Debtor,
        Kernel_PartyDebit = Debtor,
        dvPartyCr = Creditor,
        Kernel_PartyCredit = Creditor,
        Receivable_Invoices = ReceivablesInvoice,
        infoDebitorInvoice = ReceivablesInvoice,
        dvPayablesInvoice = PayablesInvoice,
        infoCreditorInvoice = PayablesInvoice,
        Reminders = Reminder,
        Receivable_Manual_Payments = ReceivablesManualPayment,
        ReceivablesManualPayments = ReceivablesManualPayment,
        dvPayablesManualPayments = PayablesManualPayment,
        PayablesManualPayments = PayablesManualPayment,
        Receivable_Payment_Runs = ReceivablesPaymentRun,
        ReceivablesPaymentRuns = ReceivablesPaymentRun,
        dvReceivablesESRPayments = ReceivablesESRPayment,
        ReceivablesESRPayments = ReceivablesESRPayment,
        dvPayablesPaymentRuns = PayablesPaymentRun,
        PayablesPaymentRuns = PayablesPaymentRun,
        dvInterestSetup = Interest,
        dvPaymentType = PayType,
        PaymentType = PayType,
        dvPaymentTerms = PayTerm,
        Recurrent = RecurrentPosting,
        dvFRTreeView = FRTreeView,
        CCOATreeView = COATreeView,
        dvCashFlow = CashFlow,
        Standing_Orders = StandingOrder,
        StandingOrderList = StandingOrder,
        Receivable_Payment_Orders = ReceivablesPaymentOrder,
        dvPayablesOrder = PayablesPaymentOrder,
        // Namen, unter denen das Hauptfenster (015 TzClientUI) die Seiten der Debitoren und Kreditoren anlegt
        DebtorInvoice = ReceivablesInvoice,
        DebtorManualPayment = ReceivablesManualPayment,
        DebtorPaymentRun = ReceivablesPaymentRun,
        DebtorPaymentOrder = ReceivablesPaymentOrder,
        CreditorInvoice = PayablesInvoice,
        CreditorManualPayment = PayablesManualPayment,
        CreditorPaymentRun = PayablesPaymentRun,
        CreditorPaymentOrder = PayablesPaymentOrder,
        // Namen, unter denen die Navigationsseiten und Datenansichten des Clients (015) die Ansichten wählen
        PartyDataView = Party,
        DebtorDataView = Debtor,
        CreditorDataView = Creditor,
        PaymentRuns = ReceivablesPaymentRun,
        ReceivablesManualPaymentDataView = ReceivablesManualPayment,
        PayablesManualPaymentDataView = PayablesManualPayment,
        TzReceivablesPaymentOrderDataView = ReceivablesPaymentOrder,
        TzPayablesPaymentOrderDataView = PayablesPaymentOrder,
        // Namen der Datenansicht-Manager des Clients (015: Debitoren/Kreditoren, Bewertung, Zahlungsaufträge, Kontenplan-Baum)
        DebtorDV = Debtor,
        CreditorDV = Creditor,
        DV_SALE_VALUE = Valuation,
        RECEIVABLES_PAYMENT_ORDER = ReceivablesPaymentOrder,
        COATreeViewDataView = COATreeView,
        _None_ = NONE,
        // Kennzahlen (015 TzFinancialRatioDVManager): Baum der Kennzahl-Formeln
        FinancialRatio = FRTreeView,

        // Namen aus den Stammdaten-Listen und dem Parteifenster (015)
        Accounts = Account,
        BankDataView = Bank,
        CashFlowDataView = CashFlow,
        CountryDataView = Country,
        CreateList = BankAccount,
        dvNumRange = NumRange,
        receivablesInvoiceDataView = ReceivablesInvoice,
        receivablesManualPaymentDataView = ReceivablesManualPayment,
        // Namen, unter denen die Rechnungsmaske und die Rechnungslisten (015) die Werte verwenden
        deReceivablesInvoice = ReceivablesInvoice,
        DATAVIEW_PAYABLE_INVOICE = PayablesInvoice,
    };

    // **************************************************
    [TzSetupTable(TzTable.DataView)]
    public enum TzDataViewFilter
    {
        // DATAVIEW
        [TzField("dataViewID", TzFieldType.Guid)]
        dataViewID,

        /// <summary>
        /// Members are numbered dataViewID 0 through useImmediate 8. dataViewEnumFID is a plain
        /// Integer1m with no join, and isDefault and useImmediate are the TzFieldType.True fields.
        /// </summary>
        [TzField("userFID", TzFieldType.Integer1m)]
        [TzJoin(TzUserAccountFilter.userID, TzRemoveConstraint.Auto)]
        userFID,

        [TzField("clientFID", TzFieldType.Integer1m)]
        [TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
        clientFID,

        [TzField("dataViewEnumFID", TzFieldType.Integer1m)]
        dataViewEnumFID,

        [TzField("name", TzFieldType.String, 1, 32)]
        name,

        [TzField("comment", TzFieldType.String, 0, 128)]
        comment,

        [TzField("topValue", TzFieldType.Integer0)]
        topValue,

        [TzField("isDefault", TzFieldType.True)]
        isDefault,

        [TzField("state", TzFieldType.Integer1m)]
        state,

        [TzField("useImmediate", TzFieldType.True)]
        useImmediate,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ID = dataViewID,
        UserFID = userFID,
        ClientFID = clientFID,
        FIELDclientFID = clientFID,
        State = state,
        Guid = dataViewID,
        Default = isDefault,
        FIELDdataViewEnumFID = dataViewEnumFID,
        Name = name,
        FIELDstate = state,
        FIELDuserFID = userFID,
        IDType = userFID,
        // Namen, unter denen der Client (015 TzDataViewToolBar, TzFormDataView) die Spalten anspricht;
        // Criteria: der angezeigte Name der Ansicht in der Auswahlliste
        Criteria = name,
        Comment = comment,
        UseImmediate = useImmediate,
        #endregion
    }

    // **************************************************
    [TzSetupTable(TzTable.DataView, true)]
    public enum TzDataViewFrnFilter
    {
        // for sorted query list of DataViews
        [TzField("isVirtualNotRequest", TzFieldType.False, false)]
        isVirtualNotRequest
    }

    // **************************************************
    public enum TzDataViewMode
    {
        /// <summary>
        /// Every primary value is explicit, so reordering members keeps their numbers.
        /// DVM_ModalBrowse takes 6 by hand after the alias block, which keeps it clear of GRID, the
        /// value most aliases share.
        /// </summary>
        NONE = 0,
        GRID = 1,
        VIRTUAL_GRID = 2,
        PROPERTY_WINDOW = 3,
        // nur die Daten, ohne Schema (Abfrage einer gespeicherten Ansicht)
        OnlyData = 4,
        // nur die zuletzt bearbeiteten Einträge (Tabelle LastEntries)
        LastEntries = 5,
        // Namen, unter denen der Client (015 TzDataViewManager und die Navigationsseiten) die Werte verwendet:
        // ohne Liste (nur Filter der Ansicht)
        None = NONE,
        // Liste im Raster
        GridOnly = GRID,
        Normal = GRID,
        DVM_Normal = GRID,
        NormalView = GRID,
        List = GRID,
        View = GRID,
        Selector = GRID,
        NavPane = GRID,
        Tree = GRID,
        EDIT = GRID,
        T1_Single = GRID,
        PostingReport = GRID,
        ImgSmallMode = GRID,
        dvmView = GRID,
        // Liste im virtuellen Raster (Zeilen blockweise vom Server, TzGridPane mit TzVirtualDataViewGrid)
        GridAndPreview = VIRTUAL_GRID,
        TransactionReport = VIRTUAL_GRID,
        SelectionGridMode = VIRTUAL_GRID,
        // Eigenschaftenfenster der Ansicht mit beiden Filtern (TzFormDataView)
        BothFilter = PROPERTY_WINDOW,
        // Auswahl in einem modalen Dialog (Buchungsliste eines Formulars, 015 TzTransactionDVManager)
        DVM_ModalBrowse = 6,

        // Stammdaten-Listen (015): bearbeitbare Liste im Raster bzw. ohne Liste (Bankkonten-Liste des Servers)
        Editing = GRID,
        dvEdit = GRID,
        dvmEdit = GRID,
        OpenNone = NONE,
    }

    // **************************************************
    [TzSetupTable(TzTable.DataViewReport)]
    public enum TzDataViewReportFilter
    {
        /// <summary>
        /// Members are numbered dataViewReportID 0 through reportBodyFID 4.
        /// </summary>
        [TzField("dataViewReportID", TzFieldType.Guid)]
        dataViewReportID,

        [TzField("userFID", TzFieldType.Integer1m)]
        [TzJoin(TzUserAccountFilter.userID, TzRemoveConstraint.Auto)]
        userFID,

        [TzField("clientFID", TzFieldType.Integer1m)]
        [TzJoin(TzClientFilter.clientID, TzRemoveConstraint.Auto)]
        clientFID,

        /// <summary>
        /// dataViewEnumFID and reportBodyFID join with a single argument and no TzRemoveConstraint,
        /// unlike userFID and clientFID. dataViewEnumFID joins the non-key dataViewEnumFID column
        /// of the data-view table rather than its Guid ID.
        /// </summary>
        [TzField("dataViewEnumFID", TzFieldType.Integer1m)]
        [TzJoin(TzDataViewFilter.dataViewEnumFID)]
        dataViewEnumFID,

        [TzField("reportBodyFID", TzFieldType.Integer1m)]
        [TzJoin(TzReportBodyFilter.reportBodyID)]
        reportBodyFID,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        FIELDclientFID = clientFID,
        FIELDdataViewEnumFID = dataViewEnumFID,
        FIELDreportBodyFID = reportBodyFID,
        FIELDuserFID = userFID,
        ReportBodyFID = reportBodyFID,
        #endregion
    }

    // **************************************************
    [TzSetupTable(TzTable.DataViewReport, true)]
    public enum TzDataViewReportFrnFilter
    {
        /// <summary>
        /// All four references run through reportBodyFID. reportType is the one whose target lies
        /// in TzReportBodyFrnFilter rather than TzReportBodyFilter.
        /// </summary>
        [TzReference("reportName", TzDataViewReportFilter.reportBodyFID, TzReportBodyFilter.name)]
        reportName,

        [TzReference("reportFID", TzDataViewReportFilter.reportBodyFID, TzReportBodyFilter.reportFID)]
        reportFID,

        [TzReference("repLanguageFID", TzDataViewReportFilter.reportBodyFID, TzReportBodyFilter.repLanguageFID)]
        repLanguageFID,

        [TzReference("reportType", TzDataViewReportFilter.reportBodyFID, TzReportBodyFrnFilter.reportType)]
        reportType,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        FIELDrepLanguageFID = repLanguageFID,
        #endregion
    }

    // **************************************************
    public enum TzDataViewState
    {
        /// <summary>
        /// Primary values are distinct powers of two, from 1 up to DVS_Modify at 64. NONE is 2, not
        /// 0, so default(TzDataViewState) matches no named member. The enum has no [Flags], so
        /// ToString on an OR-ed value such as 9 prints the number, not names.
        /// </summary>
        USER_DEF = 1,
        NONE = 2,
        TEMP = 4,
        STATIC = 8,
        // Ansichten, die der Client (024 TzClientManager.GetDataView) ohne Speichern abfragt:
        // VirtualData mit TopValue (nur die ersten Zeilen), PartialData blockweise ab StartIndex
        VirtualData = 16,
        PartialData = 32,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        Static = STATIC,
        // gespeicherte Ansicht des Benutzers
        DataViewSaved = USER_DEF,
        // ungespeicherte (temporäre) Filter
        UnSaved = TEMP,
        // Ansicht ohne eigene Filter
        UnChanged = NONE,
        // Namen, unter denen der Client (015 TzDataViewManager, TzDataViewGrid, Navigationsseiten) die Ansichten
        // wählt, die der Server in die Liste der Ansichten stellt (static, unchanged, unsaved, gespeicherte):
        // Standardansicht ohne eigene Filter ("alle")
        DefaultView = NONE,
        AllItems = NONE,
        List = NONE,
        AllPaymentOrderState = NONE,
        DVE_READ_MASTERBASE = NONE,
        // statische Ansicht (die letzten Einträge, topValue)
        StaticFilter = STATIC,
        NextEntries = STATIC,
        Window = STATIC,
        ItemsByLastPeriod = STATIC,
        Paiment = STATIC,
        PendingPaymentOrderState = STATIC,
        DVE_READ_CONFIRMED = STATIC,
        // ungespeicherte Filter (geänderte Spalten/Filter, Export der Bildschirmansicht)
        TempFilter = TEMP,
        Temp = TEMP,
        NewField = TEMP,
        ExportScreen = TEMP,
        DVE_READ350400 = TEMP,
        // gespeicherte Ansicht des Benutzers (in der Liste der Ansichten über ihre ID gewählt)
        UserDef = USER_DEF,
        Custom = USER_DEF,
        Default = USER_DEF,
        None = NONE,
        // Buchungsliste eines Buchungsformulars (015 TzTransactionDVManager): ansehen, neue Zeilen (ungespeichert), ändern
        DVS_Browse = NONE,
        DVS_TempToModify = TEMP,
        /// <summary>
        /// DVS_Modify takes 64, the next free bit after PartialData (32).
        /// </summary>
        DVS_Modify = 64,
        // Namen der Zahlungslisten (015 TzManualPaymentDVManager, TzPaymentOrderDVManager): Standardansicht, statische Ansicht (letzte Einträge), ungespeicherter Filter einer neuen Zahlung, gespeicherte Ansicht des Benutzers
        Ready = NONE,
        LoadingSchema = STATIC,
        Cancelled = TEMP,
        InitCustom = USER_DEF,

        // Bankkonten-Liste (015): ungespeicherte Kriterien (nur aktive)
        ShowCriteria = TEMP,
        // Export der Bildschirmansicht (015 TzFCRFormulasTree), wie ExportScreen
        DataView = TEMP,
        // Namen, unter denen die Rechnungsmaske und die Rechnungslisten (015) die Werte verwenden (ungespeicherter Filter, statische Ansicht, gespeicherte Ansicht)
        Editing = TEMP,
        Filtered = STATIC,
        Saved = USER_DEF,
    }

    // **************************************************
    public enum TzDateStringJokerType
    {
        /// <summary>
        /// Day 0 through Year 4 come from order. Each member carries its own joker attribute type,
        /// and no aliases are declared.
        /// </summary>
        [TzDayStringJoker()]
        Day,

        [TzWeekStringJoker()]
        Week,

        [TzMonthStringJoker()]
        Month,

        [TzQuarterStringJoker()]
        Quarter,

        [TzYearStringJoker()]
        Year
    }

    // **************************************************
    public enum TzDebtorDataView
    {
        /// <summary>
        /// Members are numbered partyID 0 through hasWarning 40. The position argument of
        /// TzSelectField runs 0 to 27 among the members that have one, and partyID, countryFID and
        /// languageFID take false instead.
        /// </summary>
        [TzItem(TzPartyFilter.partyID)]
        [TzSelectField(true, false)]
        partyID,

        [TzItem(TzPartyFilter.partyNum)]
        [TzSelectField(true, 0)]
        [TzCriteriaField()]
        [TzOrderField()]
        partyNum,

        [TzItem(TzPartyFilter.freePartyNum)]
        [TzSelectField(true, 1)]
        [TzTextCriteria()]
        [TzOrderField()]
        freePartyNum,

        /// <summary>
        /// shortName is the only TzOrderField here given named arguments, marking it as a second,
        /// descending order field. Every other TzOrderField is parameterless.
        /// </summary>
        [TzItem(TzPartyFilter.shortName)]
        [TzSelectField(true, 2)]
        [TzTextCriteria()]
        [TzOrderField(order_second_field: true, order_descending: true)]
        shortName,

        [TzItem(TzPartyFilter.name)]
        [TzSelectField(true, 3)]
        [TzTextCriteria()]
        [TzOrderField()]
        name,

        [TzItem(TzPartyFilter.address1)]
        [TzSelectField(true, 4)]
        [TzTextCriteria()]
        [TzOrderField()]
        address1,

        [TzItem(TzPartyFrnFilter.country)]
        [TzSelectField(true, 5)]
        [TzTextCriteria()]
        [TzOrderField()]
        country,

        [TzItem(TzPartyFilter.zip)]
        [TzSelectField(true, 6)]
        [TzTextCriteria()]
        [TzOrderField()]
        zip,

        [TzItem(TzPartyFilter.city)]
        [TzSelectField(true, 7)]
        [TzTextCriteria()]
        [TzOrderField()]
        city,

        /// <summary>
        /// isHaveDebtor is the only member whose TzCriteriaField takes arguments, a
        /// TzFilterDependentType.Client value and true.
        /// </summary>
        [TzItem(TzPartyFrnFilter.isHaveDebtor)]
        [TzSelectField(false, 8)]
        [TzCriteriaField(TzFilterDependentType.Client, true)]
        [TzOrderField()]
        isHaveDebtor,

        [TzItem(TzPartyFrnFilter.isHaveCreditor)]
        [TzSelectField(false, 9)]
        [TzCriteriaField()]
        [TzOrderField()]
        isHaveCreditor,

        [TzItem(TzPartyFilter.isPrivate)]
        [TzSelectField(false, 10)]
        [TzCriteriaField()]
        [TzOrderField()]
        isPrivate,

        [TzItem(TzPartyFrnFilter.language)]
        [TzSelectField(true, 11)]
        [TzCriteriaField()]
        [TzOrderField()]
        language,

        [TzItem(TzPartyFilter.telephone)]
        [TzSelectField(true, 12)]
        [TzTextCriteria()]
        [TzOrderField()]
        telephone,

        [TzItem(TzPartyFilter.telefax)]
        [TzSelectField(false, 13)]
        [TzTextCriteria()]
        [TzOrderField()]
        telefax,

        [TzItem(TzPartyFilter.email)]
        [TzSelectField(true, 14)]
        [TzTextCriteria()]
        [TzOrderField()]
        email,

        [TzItem(TzPartyFilter.remarks)]
        [TzSelectField(false, 15)]
        [TzTextCriteria()]
        [TzOrderField()]
        remarks,

        [TzItem(TzPartyFilter.address2)]
        [TzSelectField(false, false)]
        [TzTextCriteria()]
        [TzOrderField()]
        address2,

        [TzItem(TzPartyFilter.web)]
        [TzSelectField(true, false)]
        [TzTextCriteria()]
        [TzOrderField()]
        web,

        [TzItem(TzPartyFilter.addressBlock)]
        [TzSelectField(true, false)]
        [TzTextCriteria()]
        [TzOrderField()]
        addressBlock,

        [TzItem(TzPartyFilter.line1)]
        [TzSelectField(true, false)]
        [TzTextCriteria()]
        [TzOrderField()]
        line1,

        [TzItem(TzPartyFilter.line2)]
        [TzSelectField(true, false)]
        [TzTextCriteria()]
        [TzOrderField()]
        line2,

        [TzItem(TzPartyFrnFilter.ourCustomerNum)]
        [TzSelectField(true, false)]
        [TzTextCriteria()]
        [TzOrderField()]
        ourCustomerNum,

        [TzItem(TzPartyFilter.modifyDate)]
        [TzSelectField(false, 16)]
        [TzTextCriteria()]
        [TzOrderField()]
        modifyDate,

        [TzItem(TzPartyFrnFilter.userName)]
        [TzSelectField(false, 17)]
        [TzTextCriteria()]
        [TzOrderField()]
        userName,

        /// <summary>
        /// The person positions are not in declaration order: personTitle holds 18 and
        /// personTitleSuffix 22, so firstName through personSalutation fill 19 to 21 and 23 to 27
        /// around them.
        /// </summary>
        [TzItem(TzPartyFrnFilter.personFirstName)]
        [TzSelectField(false, 19)]
        [TzTextCriteria()]
        [TzOrderField()]
        personFirstName,

        [TzItem(TzPartyFrnFilter.personMiddleName)]
        [TzSelectField(false, 20)]
        [TzTextCriteria()]
        [TzOrderField()]
        personMiddleName,

        [TzItem(TzPartyFrnFilter.personLastName)]
        [TzSelectField(false, 21)]
        [TzTextCriteria()]
        [TzOrderField()]
        personLastName,

        [TzItem(TzPartyFrnFilter.personJobTitle)]
        [TzSelectField(false, 23)]
        [TzTextCriteria()]
        [TzOrderField()]
        personJobTitle,

        [TzItem(TzPartyFrnFilter.personTelephone)]
        [TzSelectField(false, 24)]
        [TzTextCriteria()]
        [TzOrderField()]
        personTelephone,

        [TzItem(TzPartyFrnFilter.personMobile)]
        [TzSelectField(false, 25)]
        [TzTextCriteria()]
        [TzOrderField()]
        personMobile,

        [TzItem(TzPartyFrnFilter.personEmail)]
        [TzSelectField(false, 26)]
        [TzTextCriteria()]
        [TzOrderField()]
        personEmail,

        [TzItem(TzPartyFrnFilter.personSalutation)]
        [TzSelectField(false, 27)]
        [TzTextCriteria()]
        [TzOrderField()]
        personSalutation,

        [TzItem(TzPartyFrnFilter.personTitle)]
        [TzSelectField(false, 18)]
        [TzTextCriteria()]
        [TzOrderField()]
        personTitle,

        [TzItem(TzPartyFrnFilter.personTitleSuffix)]
        [TzSelectField(false, 22)]
        [TzTextCriteria()]
        [TzOrderField()]
        personTitleSuffix,

        /// <summary>
        /// countryFID and languageFID carry only an item and a false position. The country and
        /// language columns above draw their values from TzPartyFrnFilter.
        /// </summary>
        [TzItem(TzPartyFilter.countryFID)]
        [TzSelectField(true, false)]
        countryFID,

        [TzItem(TzPartyFilter.languageFID)]
        [TzSelectField(true, false)]
        languageFID,

        /// <summary>
        /// debtorFreeCode has no TzSelectField and no TzOrderField, only an item and a criteria
        /// mark. The Comman1 alias below resolves to its number, 37.
        /// </summary>
        [TzItem(TzPartyFrnFilter.debtorFreeCode)]
        [TzCriteriaField()]
        debtorFreeCode,

        [TzItem(TzPartyFilter.uid)]
        [TzSelectField(false, false)]
        [TzTextCriteria()]
        [TzOrderField()]
        uid,

        [TzItem(TzPartyFilter.lei)]
        [TzSelectField(false, false)]
        [TzTextCriteria()]
        [TzOrderField()]
        lei,

        [TzItem(TzPartyFrnFilter.hasWarning)]
        [TzSelectField(false, false)]
        [TzCriteriaField()]
        [TzOrderField()]
        hasWarning,
        // Namen, unter denen der Client (015: Datenansichten, Navigationsseiten) die Werte verwendet
        Address1 = address1,
        /// <summary>
        /// PascalCase aliases such as Address1 or Zip differ from their targets only in case and
        /// share their numbers, for example Zip and zip are both 7. The attributes stay on the
        /// lowercase member.
        /// </summary>
        Address2 = address2,
        City = city,
        Country = country,
        Email = email,
        FreePartyNum = freePartyNum,
        IsHaveCreditor = isHaveCreditor,
        IsHaveDebtor = isHaveDebtor,
        IsPrivate = isPrivate,
        Language = language,
        Lei = lei,
        ModifyDate = modifyDate,
        Name = name,
        PartyNum = partyNum,
        PersonEmail = personEmail,
        PersonFirstName = personFirstName,
        PersonJobTitle = personJobTitle,
        PersonLastName = personLastName,
        PersonMiddleName = personMiddleName,
        PersonMobile = personMobile,
        PersonSalutation = personSalutation,
        PersonTelephone = personTelephone,
        PersonTitle = personTitle,
        PersonTitleSuffix = personTitleSuffix,
        Remarks = remarks,
        ShortName = shortName,
        Telephone = telephone,
        Uid = uid,
        UserName = userName,
        Zip = zip,
        // Namen, unter denen die Parteiansicht des Clients (015 TzPartyDVManager) die Spalten anspricht; Comman1: freier Code Debitor
        Fax = telefax,
        WebAddress = web,
        Name1 = line1,
        Name2 = line2,
        Comman1 = debtorFreeCode,
        HasPMWarnings = hasWarning,
    }
}
