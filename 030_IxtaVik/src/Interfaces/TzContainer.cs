/*
 * Declares the delegates that hand localized texts around, and the enums that describe database
 * tables and localized strings. Each filter enum names its table through TzSetupTable and its
 * columns through TzField, joins and references. The Frn variants declare the same table with a
 * second argument of true and hold columns reached through related tables or tied to criteria
 * filters. The DataView enums pick items from both kinds and mark which are selected, searched and
 * sorted. Members set equal to another member are aliases: they share its value and carry none of
 * its attributes, while TzLocTextEnum and TzLocStrings map UI texts to numeric text IDs.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace IxtaVik
{
    #region TzLocalizationEventHadler
    /// <summary>
    /// Receives a text and its tooltip as two separate strings, unlike the two delegates further
    /// down, which pass a whole localization object.
    /// </summary>
    public delegate void TzLocalization2EventHadler(string text, string toolTip);
    #endregion
    
    #region TzLocLanguageFilter

    ///<summary>Filter Enumerator for LocLanguage database table setup.</summary>
    [TzSetupTable(TzTable.LocLanguage)]
    public enum TzLocLanguageFilter
    {
        /// <summary>
        /// Unnumbered members count from 0, so locLanguageID is 0 and name is 1; the alias Name
        /// below is also 1, so once converted to an int the two cannot be told apart.
        /// </summary>
        [TzField("locLanguageID", TzFieldType.Integer1m)]
        locLanguageID,
        /// <summary>
        /// Uses the same TzField bounds, 1 and 35, as the name column of the Language table.
        /// </summary>
        [TzField("name", TzFieldType.String, 1, 35)]
        name,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        Name = name,
        #endregion
    }
    #endregion //TzLocLanguageFilters

    #region LOCALIZATION EVENT HANDLER
    /// <summary>
    /// Passes an ITzLocalization, while the delegate after it passes a TzLocalizationInfo, so a
    /// handler written for one does not fit the other.
    /// </summary>
    public delegate void TzLocalizationEventHadler(ITzLocalization obj);
    #endregion
    #region TzLocalizationInfoEventHadler
    public delegate void TzLocalizationInfoEventHadler(TzLocalizationInfo localization);
    #endregion
    
    #region TzLocalizationFilter

    ///<summary>Filter Enumerator for Localization database table setup.</summary>
    [TzSetupTable(TzTable.Localization)]
    public enum TzLocalizationFilter
    {
        /// <summary>
        /// The key is a GUID while the language and string columns are integers; no column here
        /// carries TzJoin or TzCoincedenceField, so no join to LocLanguage is declared on
        /// locLanguageFID.
        /// </summary>
        [TzField("localizationID", TzFieldType.Guid)]
        localizationID,

        [TzField("locLanguageFID", TzFieldType.Integer1m)]
        locLanguageFID,

        [TzField("stringID", TzFieldType.Integer1m)]
        stringID,

        /// <summary>
        /// text gives the bounds 0 and 256 where the other string columns start at 1; tooltip, the
        /// last member, gives no bounds at all.
        /// </summary>
        [TzField("text", TzFieldType.String, 0, 256)]
        text,

        [TzField("tooltip", TzFieldType.String)]
        tooltip
   }

    #endregion

    #region TzLocalizeStringEventHandler
    /// <summary>
    /// Follows the usual sender and event-args shape, with a TzLocalizeEventArgs as the argument.
    /// </summary>
    public delegate void TzLocalizeStringEventHandler(object sender, TzLocalizeEventArgs args);
    #endregion

    #region NUMRANGE

    #region TzNumRangeFilter
    ///<summary>Filter Enumerator for NumRange database table setup.</summary>
    [TzSetupTable(TzTable.NumRange)]
    public enum TzNumRangeFilter
    {
        /// <summary>
        /// Members count from 0: numRangeID 0, fiscalYearFID 1, code 2, name 3, startNum 4, currNum
        /// 5; every alias further down reuses one of these six values.
        /// </summary>
        [TzDescription("NumRange unique identifier", TzRequieredState.requiered)]
        [TzField("numRangeID", TzFieldType.Integer1m)]
        numRangeID,

        /// <summary>
        /// Besides its join to the fiscal year, this is the only column here marked TzExportField,
        /// and together with code one of the two marked TzCoincedenceField.
        /// </summary>
        [TzDescription("Link to Fiscal Year", TzRequieredState.requiered)]
        [TzField("fiscalYearFID", TzFieldType.Integer1m)]
        [TzJoin(TzFiscalYearFilter.fiscalYearID)]
        [TzCoincedenceField]
        [TzExportField(TzExportFieldKind.AutoExportable)]
        fiscalYearFID,

        [TzDescription("NumRange code", TzRequieredState.requiered)]
        [TzField("code", TzFieldType.String, 1, 16)]
        [TzCoincedenceField]
        [TzLocalization(533106, "code", null)]
        code,

        /// <summary>
        /// name is declared optional while code is required; both pass null as the third
        /// localization argument, where TzMonths passes an abbreviated name there.
        /// </summary>
        [TzDescription("NumRange name", TzRequieredState.optional)]
        [TzField("name", TzFieldType.String, 1, 48)]
        [TzLocalization(533107, "name", null)]
        name,

        /// <summary>
        /// startNum and currNum use TzFieldType.Integer1, while the ID columns use Integer1m.
        /// </summary>
        [TzDescription("NumRange start number", TzRequieredState.requiered)]
        [TzField("startNum", TzFieldType.Integer1)]
        startNum,

        [TzDescription("NumRange current number", TzRequieredState.requiered)]
        [TzField("currNum", TzFieldType.Integer1)]
        currNum,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        FiscalYearFID = fiscalYearFID,
        /// <summary>
        /// An alias has the value of its target: ID, Nr, NumRange and NumRangeID all equal
        /// numRangeID (0), and Number, nextValue, CurrentValue and MaxNumberUsed all equal currNum
        /// (5). Enum.ToString on a value with several names does not guarantee which name it
        /// returns, so a name obtained from a value may be any of them.
        /// </summary>
        ID = numRangeID,
        FiscalYear_ID = fiscalYearFID,
        CurrNumValue = currNum,
        FYID = fiscalYearFID,
        NumRangeID = numRangeID,
        CurrentValue = currNum,
        Nr = numRangeID,
        NumRange = numRangeID,
        StartValue = startNum,
        Description = name,
        FiscalYearID = fiscalYearFID,
        NumRangeCode = code,
        NumRangeName = name,
        Number = currNum,
        fid_FiscalYear = fiscalYearFID,
        MaxNumberUsed = currNum,
        /// <summary>
        /// Prefix resolves to code (2), just as Description resolves to name (3).
        /// </summary>
        Prefix = code,
        nrFrom = startNum,
        FKFiscalYearFID = fiscalYearFID,
        F_FiscalYear_Id = fiscalYearFID,
        FiscalYear = fiscalYearFID,
        Name = name,
        RangeFrom = startNum,
        fldFISCALYEARFID = fiscalYearFID,
        fldRANGEFROM = startNum,
        nextValue = currNum,
        valueFrom = startNum,
        #endregion

        #region Aliasnamen (015 TzNumRangeButtonEdit)
        /// <summary>
        /// C# names are case-sensitive, so CODE, Code and code exist side by side as separate
        /// members; all three are 2, so even a case-insensitive Enum.Parse returns the same value
        /// for any of them.
        /// </summary>
        CURRENTNUMBER = currNum,
        CODE = code,
        NAME = name,
        // Buchungsvorlagen (TzTemplateManager): der Nummernkreis des Belegs, unter seinem Namen
        RangeName = name,
        #endregion
        // Name, unter dem die Konsolidierung des Clients (015 TzConsolidationDataSettings) den Nummernkreis der Zeile liest
        numRangeFID = numRangeID,
        // Namen der Sammelbuchung (015 TzCompoundTransactionEditor)
        NumRange_FiscalYearFID = fiscalYearFID,
        // Namen des Erzeugens wiederkehrender Buchungen (015 TzFormRecurrentTransactionCreate)
        CodeTrimmed = code,
        /// <summary>
        /// NextNumber, like CurrNum below, resolves to currNum (5).
        /// </summary>
        NextNumber = currNum,
        // Namen, unter denen die Rechnungsmaske (015 TzInvoiceTransactionEditor) die Werte verwendet
        rangeName = name,
        // Spaltennamen der Sage-Migration (015 Target-Mapper)
        Code = code,
        /// <summary>
        /// StartNum and CurrNum are 4 and 5, the values of startNum and currNum.
        /// </summary>
        StartNum = startNum,
        CurrNum = currNum,
    }
    #endregion

    #region TzNumRangeFrnFilter
    ///<summary>Filter Enumerator for NumRange database table setup.</summary>
    [TzSetupTable(TzTable.NumRange, true)]
    public enum TzNumRangeFrnFilter
    {
        #region Foreign key references

        /// <summary>
        /// The number range has no client column of its own; this reference is built from its
        /// fiscalYearFID and the fiscal year's clientFID, so the client is reached through the
        /// fiscal year. By implicit numbering clientFID is 0 and fiscalYearName is 1.
        /// </summary>
        [TzReference("clientFID",TzNumRangeFilter.fiscalYearFID, TzFiscalYearFilter.clientFID)]
        clientFID,

        [TzReference("fiscalYearName",TzNumRangeFilter.fiscalYearFID, TzFiscalYearFilter.name)]
        [TzDescription("Name of fiscal year in which range presents", TzRequieredState.optional)]
        [TzValidationField]
        [TzLocalization(533108, "fiscal year", null)]
        fiscalYearName,

        /// <summary>
        /// The remaining values are set explicitly and out of declaration order: dateFrom 4,
        /// dateUntil 5, defDocumentNumberFID 2, isDefault 3, stopNum 6, so with clientFID 0 and
        /// fiscalYearName 1 the seven members hold 0 to 6 once each. An unnumbered member added
        /// after fiscalYearName would get 2 and collide with defDocumentNumberFID; one added after
        /// stopNum would get 7.
        /// </summary>
        [TzReference("dateFrom",TzNumRangeFilter.fiscalYearFID, TzFiscalYearFilter.dateFrom)]
        dateFrom = 4,

        [TzReference("dateUntil",TzNumRangeFilter.fiscalYearFID, TzFiscalYearFilter.dateUntil)]
        dateUntil = 5,
        #endregion

        #region State management filters
        /// <summary>
        /// These columns pass a TzCriteriaFilter value as their third argument in place of length
        /// bounds.
        /// </summary>
        [TzField("defDocumentNumberFID", TzFieldType.Integer1m,TzCriteriaFilter.defDocumentNumberFID)]
        defDocumentNumberFID = 2,

        [TzField("isDefault",TzFieldType.False,TzCriteriaFilter.isDefaultDocumentNumber)]
        isDefault = 3,

        [TzField("stopNum", TzFieldType.Integer1, TzCriteriaFilter.numRangeStopNum)]
        stopNum = 6,
        #endregion,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ClientFID = clientFID,
        RangeDateBegin = dateFrom,
        Client = clientFID,
        Default = isDefault,
        IsDefault = isDefault,
        // Name, unter dem die manuelle Zahlung (015 TzManualPaymentEditor) den Vorgabe-Nummernkreis erkennt
        DefaultFlag = isDefault,
        RangeDateEnd = dateUntil,
        /// <summary>
        /// businessKindFID, CompanyNumber, Client and fid_Client all resolve to clientFID (0).
        /// </summary>
        businessKindFID = clientFID,
        CompanyNumber = clientFID,
        fid_Client = clientFID,
        /// <summary>
        /// rgn_end_date and RangeDateEnd are dateUntil (5), and RangeDateBegin is dateFrom (4).
        /// </summary>
        rgn_end_date = dateUntil,
        #endregion
        // Namen der Sammelbuchung (015 TzCompoundTransactionEditor): Vorgabe-Nummernkreis
        NumRange_IsUsualForm = isDefault,
        /// <summary>
        /// Current, InUse, IsStandard, DefaultFlag, NumRange_IsUsualForm, Default and IsDefault all
        /// resolve to isDefault (3).
        /// </summary>
        Current = isDefault,
        // Namen der Rückbuchungen (015 TzFormBackPostings): Vorgabe-Nummernkreis
        InUse = isDefault,
        // Namen des Erzeugens wiederkehrender Buchungen (015 TzFormRecurrentTransactionCreate): Vorgabe-Nummernkreis
        IsStandard = isDefault,
    }
    #endregion

    #region TzNumRangeDataView
    ///<summary>DataView Enumerator for getting data from specified database table(s).</summary>
    public enum TzNumRangeDataView
    {
        #region TzFilter clause
        /// <summary>
        /// The key column uses a three-argument TzSelectField with -1, while the visible columns
        /// below number 0 to 4 in declaration order without gaps.
        /// </summary>
        [TzItem(TzNumRangeFilter.numRangeID)]
        [TzSelectField(true, false, -1)]
        numRangeID,

        /// <summary>
        /// fiscalYearFID carries only TzItem, so it is neither selected, searched nor sorted here.
        /// The searchable columns depend on TzFilterDependentType.FiscalYear, where the language
        /// and partner views use Client.
        /// </summary>
        [TzItem(TzNumRangeFilter.fiscalYearFID)]
        fiscalYearFID,

        [TzItem(TzNumRangeFilter.code)]
        [TzSelectField(true, 0)]
        [TzTextCriteria(TzFilterDependentType.FiscalYear)]
        [TzOrderField]
        code,

        [TzItem(TzNumRangeFilter.name)]
        [TzSelectField(true, 1)]
        [TzTextCriteria(TzFilterDependentType.FiscalYear)]
        [TzOrderField]
        name,

        /// <summary>
        /// code and name take TzTextCriteria, while startNum, currNum and isDefault take
        /// TzCriteriaField instead.
        /// </summary>
        [TzItem(TzNumRangeFilter.startNum)]
        [TzSelectField(true, 2)]
        [TzCriteriaField(TzFilterDependentType.FiscalYear)]
        [TzOrderField]
        startNum,

        [TzItem(TzNumRangeFilter.currNum)]
        [TzSelectField(true, 3)]
        [TzCriteriaField(TzFilterDependentType.FiscalYear)]
        [TzOrderField]
        currNum,

        /// <summary>
        /// isDefault comes from TzNumRangeFrnFilter rather than TzNumRangeFilter, so this one view
        /// mixes items of both enums through TzItem.
        /// </summary>
        [TzItem(TzNumRangeFrnFilter.isDefault)]
        [TzSelectField(true, 4)]
        [TzCriteriaField(TzFilterDependentType.FiscalYear)]
        [TzOrderField]
        isDefault,
        #endregion

        // Namen aus den Stammdaten-Listen und dem Parteifenster (015)
        Code = code,
        /// <summary>
        /// The aliases keep the view's own values: Code 2, Name 3, StartNum 4, CurrNum 5, IsDefault
        /// 6, which differ from the values of the same names in TzNumRangeFilter.
        /// </summary>
        Name = name,
        StartNum = startNum,
        CurrNum = currNum,
        IsDefault = isDefault,
    }
    #endregion

    #endregion

    #region ORDERFIELD

    #region TzOrderFieldFilter
    ///<summary>Filter Enumerator for OrderField database table setup.</summary>
    [TzSetupTable(TzTable.OrderField)]
    public enum TzOrderFieldFilter
    {
        /// <summary>
        /// Values count from 0: orderFieldID 0, dataViewEnumFID 1, userFID 2, clientFID 3, itemFID
        /// 4, isASC 5, isOrdered 6, dataViewFID 7.
        /// </summary>
        [TzField("orderFieldID", TzFieldType.Guid)]
        orderFieldID,

        /// <summary>
        /// The data view is named twice, once by an integer here and once by a GUID in dataViewFID;
        /// the aliases FIELDdataViewEnumFID and FIELDdataViewID keep the two apart.
        /// </summary>
        [TzField("dataViewEnumFID", TzFieldType.Integer1m)]
        dataViewEnumFID,

        [TzField("userFID", TzFieldType.Integer1m)]
        [TzJoin(TzUserAccountFilter.userID)]
        userFID,

        [TzField("clientFID", TzFieldType.Integer1m)]
        [TzJoin(TzClientFilter.clientID)]
        clientFID,

        /// <summary>
        /// Unlike userFID and clientFID, itemFID carries no TzJoin; its alias FieldOrKeyFID is 4.
        /// </summary>
        [TzField("itemFID", TzFieldType.Integer1m)]
        itemFID,

        /// <summary>
        /// Both flags use TzFieldType.True, where the isDefault columns of the foreign filters use
        /// TzFieldType.False.
        /// </summary>
        [TzField("isASC", TzFieldType.True)]
        isASC,

        [TzField("isOrdered", TzFieldType.True)]
        isOrdered,

        [TzField("dataViewFID", TzFieldType.Guid)]
        dataViewFID,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ClientFID = clientFID,
        /// <summary>
        /// Guid resolves to orderFieldID (0), and FIELDuserFID and UserFID resolve to userFID (2).
        /// </summary>
        Guid = orderFieldID,
        DataViewFID = dataViewFID,
        FIELDclientFID = clientFID,
        FIELDdataViewEnumFID = dataViewEnumFID,
        FIELDdataViewID = dataViewFID,
        FIELDuserFID = userFID,
        UserFID = userFID,
        FieldOrKeyFID = itemFID,
        #endregion
   }
    #endregion

    #endregion
    
    #region TzMandaLinkFilter

    ///<summary>Filter Enumerator for MandaLink database table setup.</summary>
    [TzSetupTable(TzTable.MandaLink)]
    public enum TzMandaLinkFilter
    {
        /// <summary>
        /// Values are mandaLinkID 0, clientFID 1, lockDocDate 2, lockModifyDate 3; lockDocDate is a
        /// Date and lockModifyDate a DateTime.
        /// </summary>
        [TzField("mandaLinkID", TzFieldType.Guid)]
        mandaLinkID,

        [TzField("clientFID", TzFieldType.Integer1m)]
        [TzJoin(TzClientFilter.clientID)]
        clientFID,

        [TzField("lockDocDate", TzFieldType.Date)]
        lockDocDate,

        [TzField("lockModifyDate", TzFieldType.DateTime)]
        lockModifyDate,

        #region Aliasnamen (009_JalraRex)
        // Namen, unter denen 009_JalraRex die Spalten anspricht
        ClientFID = clientFID,
        /// <summary>
        /// ClientGUID, ClientID and FYGUID all resolve to clientFID (1), an Integer1m column.
        /// </summary>
        ClientGUID = clientFID,
        ClientID = clientFID,
        DocDate = lockDocDate,
        FYGUID = clientFID,
        ModifyDate = lockModifyDate,
        /// <summary>
        /// DocDate, PeriodEnd, DateClosedUntil and CALL_DATE are lockDocDate (2); ModifyDate,
        /// PeriodEnd_TS and CONFIG_DATE are lockModifyDate (3).
        /// </summary>
        PeriodEnd = lockDocDate,
        PeriodEnd_TS = lockModifyDate,
        #endregion
        // Namen der Mandanteneigenschaften (015 TzFormClientDetail): Sperrdatum der Buchhaltung und Zeitpunkt der Einstellung
        DateClosedUntil = lockDocDate,
        CALL_DATE = lockDocDate,
        CONFIG_DATE = lockModifyDate,
   }
    #endregion //TzMandaLinkFilter

    #region TzMDActions
    ///<summary>Master data actions.</summary>
    public enum TzMDActions
    {
        /// <summary>
        /// None is 0, the enum's default, so an unset TzMDActions reads as None; the entries run
        /// from Bank 1 to ZIPCode 14 in declaration order.
        /// </summary>
        None,
        Bank,
        BankAccount,
        Country,
        Currency,
        Depreciation,
        InterestRate,
        Language,
        NumberRange,
        Partner,
        PaymentType,
        PaymentTerm,
        ReminderFee,
        VATCode,
        /// <summary>
        /// Appending after ZIPCode keeps every existing value, while inserting a member earlier
        /// shifts each later value up by one.
        /// </summary>
        ZIPCode
    }
    #endregion //TzMDActions

    #region PARTNER

    #region TzPartnerDataView
    ///<summary>DataView Enumerator for getting data from Partner database table.</summary>
    public enum TzPartnerDataView
    {
        #region TzFilter clause
        /// <summary>
        /// Same layout as the number range view: the key is hidden with -1, and name, description
        /// and participation are shown as 0 to 2 and depend on the client.
        /// </summary>
        [TzItem(TzPartnerFilter.partnerID)]
        [TzSelectField(true, false, -1)]
        partnerID,

        [TzItem(TzPartnerFilter.clientFID)]
        clientFID,

        [TzItem(TzPartnerFilter.name)]
        [TzSelectField(true, 0)]
        [TzTextCriteria(TzFilterDependentType.Client)]
        [TzOrderField]
        name,

        [TzItem(TzPartnerFilter.description)]
        [TzSelectField(true, 1)] 
        [TzTextCriteria(TzFilterDependentType.Client)]
        [TzOrderField]
        description,

        [TzItem(TzPartnerFilter.participation)]
        [TzSelectField(true, 2)]
        [TzCriteriaField(TzFilterDependentType.Client)]
        [TzOrderField]
        participation,
        #endregion

        // Namen aus den Stammdaten-Listen und dem Parteifenster (015)
        PartnerName = name,
        /// <summary>
        /// PartnerName, PartnerDescription and Participation are 2, 3 and 4, the values of name,
        /// description and participation.
        /// </summary>
        PartnerDescription = description,
        Participation = participation,
    }
    #endregion //TzPartnerDataView

    #endregion
    #region TzMonths
    /// <summary>
    /// January is 1, so each value equals DateTime.Month for its month: (TzMonths)3 is March, and
    /// (TzMonths)DateTime.Now.Month names the current month; 0 is no member.
    /// </summary>
    public enum TzMonths
    {
        /// <summary>
        /// Each attribute gives a text ID, a full name and an abbreviated name; the IDs run from
        /// 534920 to 534931 in month order.
        /// </summary>
        [TzLocalization(534920, "January", "Jan")]
        January = 1,
        [TzLocalization(534921, "February", "Feb")]
        February,
        [TzLocalization(534922, "March", "Mar")]
        March,
        [TzLocalization(534923, "April", "Apr")]
        April,
        [TzLocalization(534924, "May", "May")]
        May,
        [TzLocalization(534925, "June", "Jun")]
        June,
        [TzLocalization(534926, "July", "Jul")]
        July,
        [TzLocalization(534927, "August", "Aug")]
        August,
        [TzLocalization(534928, "September", "Sep")]
        September,
        [TzLocalization(534929, "October", "Oct")]
        October,
        [TzLocalization(534930, "November", "Nov")]
        November,
        [TzLocalization(534931, "December", "Dec")]
        December
    }
    #endregion
    
    #region EnumTZLSVTransactionType
    /// <summary>
    /// Both values are explicit, so default(TzLSVTransactionType), which is 0, is neither member.
    /// </summary>
    public enum TzLSVTransactionType 
    {
        TA875 = 875,
        TA890 = 890
    } 
    #endregion

    #region EnumPAIN001Jokers
    ///<summary>List of available xml message attribute codes for TzInvoicePaymentTransaction messages.</summary>
    public enum TzPAIN001Jokers
    {
        /// <summary>
        /// Values run from 1 to 8 and equal the digit in each joker string: invoiceDate is 1 and
        /// "$1", partyName is 7 and "$7", remarks is 8 and "$8".
        /// </summary>
        [TzFieldJoker(530300, "$1", "Invoice Date", TzInvoiceFilter.invoiceDate)]
        invoiceDate=1,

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
    #endregion

    #region EnumPAIN008Jokers
    ///<summary>List of available xml message attribute codes for TzInvoiceIncassoTransaction messages.</summary>
    public enum TzPAIN008Jokers
    {
        /// <summary>
        /// With no ourCustomerNum member, the values drift from the jokers: invoiceText is 2 but
        /// "$3", partyName 6 but "$7", remarks 7 but "$8", so the joker has to be read from the
        /// attribute rather than derived from the value.
        /// </summary>
        [TzFieldJoker(530500, "$1", "Invoice Date", TzInvoiceFilter.invoiceDate)]
        invoiceDate=1,

        [TzFieldJoker(530501, "$3", "Invoice Text", TzInvoiceFilter.text)]
        invoiceText,

        [TzFieldJoker(530502, "$4", "Supplier Invoice#", TzInvoiceFilter.freeInvoiceNum)]
        supplierInvoiceNum,

        [TzFieldJoker(530503, "$5", "Invoice#", TzInvoiceFilter.invoiceNum)]
        invoiceNum,

        [TzFieldJoker(530504, "$6", "Payslip Code", TzInvoiceFilter.payslipCode)]
        payslipCode,

        [TzFieldJoker(530505, "$7", "Party Name", TzInvoiceFrnFilter.partyName)]
        partyName,
        
        [TzFieldJoker(530307, "$8", "Remarks", TzInvoiceFilter.remarks)]
        remarks

    }
    #endregion

    #region ENUM_LOCTEXT
    ///<summary>Text localized strings</summary>
    public enum TzLocTextEnum
    {
        #region Locking steps
        /// <summary>
        /// These three have no initializer and so take 0, 1 and 2, which differ from the text IDs
        /// 264044, 264042 and 264043 in their attributes; ID_PROCESSING is 0 as well.
        /// </summary>
        [TzLocalization(264044, "Processing...")]
        PROCESSING,
        ID_PROCESSING = PROCESSING,
        [TzLocalization(264042, "Time")]
        Time,
        [TzLocalization(264043, "Day")]
        Day,
        #endregion

        #region for DB MANAGER

        #region Connection string

        /// <summary> connect to instance</summary>
        [TzLocalization(264000, "Connect To Server")]
        Connect = 264000,
        /// <summary>
        /// From Connect on, values follow the text IDs: Connect is 264000, and ConnectOK, being
        /// unnumbered, is one more than the member just before it, the alias ConnectingToServer, so
        /// 264001.
        /// </summary>
        ID264000 = Connect,
        ConnectingToServer = Connect,
        [TzLocalization(264001, "Connection successfully")]
        ConnectOK,
        ID264001 = ConnectOK,
        InConnectingSucceeded = ConnectOK,
        [TzLocalization(264002, "Get Instances")]
        GetInstances,
        ID264002 = GetInstances,
        [TzLocalization(264003, "Get Databases")]
        GetDatabases,
        [TzLocalization(264004, "Select Database To Backup")]
        SelectDatabaseToBackup,
        [TzLocalization(264005, "Select Database To Restore")]
        SelectDatabaseToRestore,
        
        [TzLocalization(264006, "Wrong Database Name")]
        WrongDBName,

        [TzLocalization(264007, "Create Database")]
        CreateDB,
        [TzLocalization(264008, "Create Database complite successfully")]
        CreateDBSuccess,
        
        [TzLocalization(264009, "Delete Database")]
        DeleteDB,
        [TzLocalization(264010, "Delete Database complite successfully")]
        DeleteDBSuccess,
        
        [TzLocalization(264011, "Backup Database")]
        BackupDB,
        [TzLocalization(264012, "Backup database complite successfully")]
        BackupDBSuccess,
        /// <summary>
        /// An unnumbered member follows whatever member stands just above it, aliases included:
        /// after BackupDBComplete (264012), RestoreDB becomes 264013. An alias placed here that
        /// pointed to an earlier member would shift every later value.
        /// </summary>
        BackupDBComplete = BackupDBSuccess,
        
        [TzLocalization(264013, "Restore Database")]
        RestoreDB,
        tpRestoreDataBaseTitle = RestoreDB,
        [TzLocalization(264014, "Restore Database complite successfully")]
        RestoreDBSuccess,
        tpRestoreDataBaseDone = RestoreDBSuccess,

        [TzLocalization(264015, "Install Database")]
        InstallDB,
        gb_TzInstallDB = InstallDB,
        btn_InstallDB = InstallDB,
        /// <summary>
        /// UninstallDB is set to 12640167 rather than the 264016 in its attribute; because the next
        /// member would otherwise become 12640168, DBExist sets 264017 explicitly, and the
        /// installer texts further down continue from 12640168.
        /// </summary>
        [TzLocalization(264016, "Uninstall Database")]
        UninstallDB = 12640167,
        ID12640167 = UninstallDB,
        
        [TzLocalization(264017, "Database exist! Override ?")]
        DBExist = 264017,
        DBEXISTERROR = DBExist,
        ASK_DELETE_DB = DBExist,

        /// <summary>
        /// DBFilesExist follows the alias ASK_DELETE_DB (264017) and so is 264018, matching its
        /// attribute; the run continues up to DBBackupFileNotExist at 264022.
        /// </summary>
        [TzLocalization(264018, "There are already database files with the same name exists in your SQL folder, they should be removed before installation. Remove them?")]
        DBFilesExist,
        
        [TzLocalization(264019, "Database SysFiles wrong")]
        DBSysFilesWrong,
        
        [TzLocalization(264020, "Can't locate Database Schema file")]
        DBSchemaFileNotExist,
        
        [TzLocalization(264021, "Can't locate Database Data file")]
        DBDataFileNotExist,

        [TzLocalization(264022, "Can't locate Database Backup file")]
        DBBackupFileNotExist,
        MISSINGDRADEREN = DBBackupFileNotExist,
        
        /// <summary>
        /// Explicit values here leave gaps, so no member takes 264023, 264025, 264026 or 264029.
        /// </summary>
        [TzLocalization(264024, "Select Database To Delete")]
        SelectDatabaseToDelete = 264024,

        [TzLocalization(264027, "Get SQL Server Memory Properties")]
        GetSQLServerMemory = 264027,
        
        [TzLocalization(264028, "Set SQL Server Memory Properties")]
        SetSQLServerMemory,
        #endregion Connection string
        #region Refresh
        [TzLocalization(264030, "Refresh SQL Servers")]
        RefreshSQLServers = 264030,
        [TzLocalization(264031, "Refresh SQL Databases")]
        RefreshSQLDatabases,
        #endregion Refresh
        
        #region Obbenix instance management
        /// <summary>
        /// The instance entries start at 302105 and leave out 302106; the start and stop entries
        /// then follow implicitly as 302108 and 302109.
        /// </summary>
        [TzLocalization(302105, "Create Obbenix Instance")]
        CreateObbenixInstance = 302105,
        NewInstance = CreateObbenixInstance,
        ObbenixInstanceCheck = CreateObbenixInstance,
        [TzLocalization(302107, "Remove Obbenix Instance")]
        RemoveObbenixInstance = 302107,
        e_error_critical_306 = RemoveObbenixInstance,
        [TzLocalization(302108, "Start Obbenix Instance")]
        StartObbenixInstance,
        e_error_wsiris2_obbenix_settings_945 = StartObbenixInstance,
        [TzLocalization(302109, "Stop Obbenix Instance")]
        StopObbenixInstance,
        /// <summary>
        /// CheckDB needs its explicit 260024; without it, it would follow the stop entry as 302110.
        /// </summary>
        [TzLocalization(260024, "Check Database")]
        CheckDB = 260024,

        [TzLocalization(260090, "Edit Obbenix Instance")]
        EditObbenixInstance = 260090,
        e_error_publish_document_to_as4_390 = EditObbenixInstance,
        NOT_USED = EditObbenixInstance,

        #endregion Obbenix instance management

        #region SQL Connection Problem
        [TzLocalization(501011, "SQL Connection problem")]
        SQLConnectionProblem = 501011,
        common_invalidsqlconnection = SQLConnectionProblem,
        #endregion SQL Connection Problem

        #region Datenbank installieren (FenvaVik: TzFormInstallDB)
        // Texte mit derselben Bedeutung wie die Controls von TzFormUninstallDB (267001-267011)
        [TzLocalization(267001, "MSSQL Instance")]
        gb_Instance = 267001,
        /// <summary>
        /// Each installer label has its own explicit value equal to its text ID, so reordering
        /// these lines changes no value; no member takes 267010.
        /// </summary>
        [TzLocalization(267002, "Instance")]
        lbl_Instance = 267002,
        [TzLocalization(267003, "Refresh")]
        btn_RefreshInstances = 267003,
        [TzLocalization(267004, "DataBase")]
        lbl_DataBase = 267004,
        [TzLocalization(267005, "Login Info")]
        gb_LoginInfo = 267005,
        [TzLocalization(267006, "Login")]
        lbl_Login = 267006,
        [TzLocalization(267007, "Password")]
        lbl_Password = 267007,
        [TzLocalization(267008, "Windows Authentication")]
        chb_UseSSPI = 267008,
        [TzLocalization(267009, "Test Connection")]
        btn_Test = 267009,
        [TzLocalization(267011, "Cancel")]
        btn_Cancel = 267011,
        // Meldungstitel "Error" wie in 015/013 (500010), Knopf "OK" (TzLocStrings.BTN_OK)
        [TzLocalization(500010, "Error")]
        ALER_ERROR = 500010,
        /// <summary>
        /// btn_OK is 520000, the same number as TzLocStrings.BTN_OK below, so both refer to the OK
        /// text.
        /// </summary>
        [TzLocalization(520000, "OK")]
        btn_OK = 520000,
        // Meldungstitel "Information" wie in 015 (520076): FenvaVik TzFormServiceManager
        [TzLocalization(520076, "Information")]
        MessageInformation = 520076,
        // ohne bekannte Text-ID: neue Werte nach dem letzten (UninstallDB)
        [TzLocalization(12640168, "Database Path")]
        gb_DBPath = 12640168,
        [TzLocalization(12640169, "Default Path")]
        rb_DefaultPath = 12640169,
        [TzLocalization(12640170, "User Path")]
        rb_UserPath = 12640170,
        [TzLocalization(12640171, "Copy to Clipboard")]
        btn_CopyToClipboard = 12640171,
        #endregion Datenbank installieren

        #region Obbenix instance parameters
        // Beschriftungen des Instanzenfensters (TzFormObbenixInstances); ihre Text-IDs sind nicht bekannt
        [TzLocalization(12640172, "Obbenix Instance Parameters")]
        ObbenixInstanceParams = 12640172,
        /// <summary>
        /// Only the first parameter label is numbered; the six after it follow implicitly as
        /// 12640173 to 12640178, and they match their attributes only as long as nothing is
        /// inserted between them.
        /// </summary>
        [TzLocalization(12640173, "Instance Name")]
        ObbenixInstanceName,
        [TzLocalization(12640174, "Start SQL Server and FenvaVik automatically")]
        AutoStartSqlServerAndFenvaVik,
        [TzLocalization(12640175, "Allow remote connections")]
        AllowRemoteConnections,
        [TzLocalization(12640176, "System Login")]
        SysLogin,
        [TzLocalization(12640177, "System Password")]
        SysPassword,
        [TzLocalization(12640178, "Options")]
        Options,
        #endregion Obbenix instance parameters

        #endregion for DB MANAGER
    }
    #endregion ENUM_LOCTEXT
   
    #region TzLocStrings
    /// <summary>Names of localizied string in TzLocStrings database table</summary>
    public static class TzLocStrings
    {
        #region Buttons
        /// <summary>"ok"</summary>
        public const int BTN_OK = 520000;

        /// <summary> "cancel" </summary>
        public const int BTN_CANCEL = 520001;

        /// <summary> "abort" </summary>
        public const int BTN_ABORT = 520002;

        /// <summary> "help" </summary>
        public const int BTN_HELP = 520003;

        ///<summary>"find"</summary>
        public const int BTN_FIND = 520004;

        ///<summary>"save"</summary>
        public const int BTN_SAVE = 520005;

        ///<summary>"apply"</summary>
        public const int BTN_APPLY = 520006;

        ///<summary>"back"</summary>
        public const int BTN_BACK = 520028;

        ///<summary>"next"</summary>
        public const int BTN_NEXT = 520029;

        ///<summary>"finish"</summary>
        public const int BTN_FINISH = 520030;

        ///<summary>"yes"</summary>
        public const int BTN_YES = 520094;

        ///<summary>"no"</summary>
        public const int BTN_NO = 520095;

        ///<summary>"create"</summary>
        public const int BTN_CREATE = 520129;

        ///<summary>"close"</summary>
        public const int BTN_CLOSE = 520130;

        ///<summary>"select"</summary>
        public const int BTN_SELECT = 520158;
        #endregion


    }
    #endregion LocStrings

    #region PARTNER

    #endregion
}
