/*
 * Numbers the program's tables from 1 to 119 as TzTable values and attaches each table's metadata
 * to its primary member through attributes. The settings attribute carries a leading flag, a table
 * name string, a filter type, an optional second filter type, a key field and an optional field
 * list. Other attributes add a description, a localization entry, license requirements, and
 * system, modify or validation markers. After BankConnection (119), the enum adds only alias
 * members, each a constant equal to an earlier value, so many spellings of a table name resolve to
 * one number. The aliases carry no attributes.
 */
using System;

namespace IxtaVik
{
    /// <summary>
    /// Table enumeration
    /// </summary>
    public enum TzTable
    {
        /// <summary>
        /// GL Account list
        /// </summary>
        [TzDescriptionAttribute("GL Account list")]
        [TzTableSettings(false, "Account", typeof(TzAccountFilter), typeof(TzAccountFrnFilter), TzAccountFilter.accountID, new object[] { TzAccountFilter.accountID, TzAccountFrnFilter.code, TzAccountFrnFilter.name })]
        [TzCoincedenceClass]
        [TzLocalizationAttribute(533050, "Account")]
        Account = 1,

        /// <summary>
        /// COA Account areas
        /// </summary>
        [TzDescriptionAttribute("COA Account areas")]
        [TzTableSettings(false, "AccountArea", typeof(TzAccountAreaFilter), typeof(TzAccountAreaFrnFilter), TzAccountAreaFilter.accAreaID)]
        [TzAccountAreaCoincedenceClass]
        [TzLocalizationAttribute(533051, "Account Area")]
        AccountArea = 2,

        /// <summary>
        /// Account type
        /// </summary>
        [TzSystemTable]
        [TzTableSettings(false, "AccountType", typeof(TzAccountTypeFilter), typeof(TzAccountTypeFrnFilter), TzAccountTypeFilter.accTypeID)]
        [TzCoincedenceClass]
        [TzLocalizationAttribute(533052, "Account Type")]
        AccountType = 3,

        /// <summary>
        /// Assignment
        /// </summary>
        [TzTableSettings(false, "Assignment", typeof(TzAssignmentFilter), typeof(TzAssignmentFrnFilter), TzAssignmentFilter.assignmentID)]
        [TzCoincedenceClass]
        [TzLocalizationAttribute(533053, "Assignment")]
        Assignment = 4,

        /// <summary>
        /// AutoText
        /// </summary>
        [TzTableSettings(false, "AutoText", typeof(TzAutoTextFilter), typeof(TzAutoTextFrnFilter), TzAutoTextFilter.autoTextID, new object[] { TzAutoTextFilter.name })]
        [TzAutoTextCoincedenceClass]
        [TzLocalizationAttribute(533110, "AutoText")]
        AutoText = 5,

        /// <summary>
        /// Balance
        /// </summary>
        [TzTableSettings(false, "Balance", typeof(TzBalanceFilter), typeof(TzBalanceFrnFilter), TzBalanceFilter.balanceID)]
        [TzCoincedenceClass]
        [TzLocalizationAttribute(533054, "Balance")]
        Balance = 6,

        /// <summary>
        /// Banks
        /// </summary>
        [TzDescriptionAttribute("Bank list")]
        [TzTableLicense(TzLicenseItemType.Bank)]
        [TzTableSettings(false, "Bank", typeof(TzBankFilter), typeof(TzBankFrnFilter), TzBankFilter.bankID, new object[] { TzBankFilter.code })]
        [TzCoincedenceClass]
        [TzLocalizationAttribute(533055, "Bank")]
        Bank = 7,

        /// <summary>
        /// BankAccount
        /// </summary>
        [TzDescriptionAttribute("Bank Account list")]
        [TzLocalizationAttribute(533056, "Bank Account")]
        [TzTableLicense(TzLicenseItemType.BankAccount)]
        [TzTableSettings(false, "BankAccount", typeof(TzBankAccountFilter), typeof(TzBankAccountFrnFilter), TzBankAccountFilter.bankAccountID, new object[] { TzBankAccountFilter.name, TzBankAccountFilter.iban, TzBankAccountFilter.accountNum })]
        [TzCoincedenceClass]
        BankAccount = 8,

        /// <summary>
        /// BankAccountType
        /// </summary>
        [TzSystemTable]
        [TzLocalizationAttribute(533057, "Bank Account Type")]
        [TzTableSettings(false, "BankAccountType", typeof(TzBankAccountTypeFilter), typeof(TzBankAccountTypeFrnFilter), TzBankAccountTypeFilter.bankAccountTypeID)]
        [TzCoincedenceClass]
        BankAccountType = 9,

        /// <summary>
        /// BankConnectionSettings
        /// </summary>
        [TzLocalizationAttribute(533114, "Bank Connection Settings")]
        [TzTableSettings(false, "BankConnectionSettings", typeof(TzBankConnectionSettingsFilter), typeof(TzBankConnectionSettingsFrnFilter), TzBankConnectionSettingsFilter.bankConnectionSettingsID)]
        [TzCoincedenceClass]
        BankConnectionSettings = 10,

        /// <summary>
        /// Bank Link
        /// </summary>
        [TzLocalizationAttribute(533115, "Bank Link")]
        [TzTableSettings(false, "BankLink", typeof(TzBankLinkFilter), typeof(TzBankLinkFrnFilter), TzBankLinkFilter.bankLinkID)]
        [TzCoincedenceClass]
        BankLink = 11,

        /// <summary>
        /// Budget list
        /// </summary>
        [TzDescriptionAttribute("Budget list")]
        [TzLocalizationAttribute(533058, "Budget")]
        [TzTableLicense(TzLicenseItemType.Budgeting, false)]
        [TzTableSettings(false, "Budget", typeof(TzBudgetFilter), typeof(TzBudgetFrnFilter), TzBudgetFilter.budgetID)]
        [TzCoincedenceClass]
        Budget = 12,

        /// <summary>
        /// Budget
        /// </summary>
        [TzDescriptionAttribute(@"Budget amount per account and period (month or quarter)")]
        [TzLocalizationAttribute(533059, "Budget Period")]
        [TzTableLicense(TzLicenseItemType.Budgeting, false)]
        [TzTableSettings(false, "BudgetPeriod", typeof(TzBudgetPeriodFilter), typeof(TzBudgetPeriodFrnFilter), TzBudgetPeriodFilter.budgetPeriodID)]
        [TzCoincedenceClass]
        BudgetPeriod = 13,

        /// <summary>
        /// CAMT Report table
        /// </summary>
        [TzDescriptionAttribute(@"Camt Reports")]
        [TzLocalizationAttribute(0, "Camt Reports")]
        [TzTableLicense(TzLicenseItemType.GeneralTransaction, false)]
        [TzTableSettings(false, "CamtReport", typeof(TzCamtReportFilter), typeof(TzCamtReportFrnFilter), TzCamtReportFilter.camtReportID)]
        [TzCoincedenceClass]
        CamtReport = 14,

        /// <summary>
        /// Accounting clients lists
        /// </summary>
        [TzDescriptionAttribute("Accounting Clients list")]
        [TzLocalizationAttribute(533060, "Client")]
        [TzClientTableLicense]
        [TzTableSettings(false, "Client", typeof(TzClientFilter), typeof(TzClientFrnFilter), TzClientFilter.clientID, new object[] { TzClientFilter.name })]
        [TzCoincedenceClass]
        [TzModifyTable(TzClientFilter.modifyDate, TzClientFilter.userFID)]
        Client = 15,

        /// <summary>
        /// Chart of Accounts
        /// </summary>
        [TzDescriptionAttribute("Chart of Accounts")]
        [TzLocalizationAttribute(533061, "COA")]
        [TzTableLicense(TzLicenseItemType.ChartOfAccounts)]
        [TzTableSettings(false, "COA", typeof(TzCOAFilter), typeof(TzCOAFrnFilter), TzCOAFilter.coaID, new object[] { TzCOAFilter.name })]
        [TzCOACoincedenceClass]
        COA = 16,

        /// <summary>
        /// COA Grid column
        /// </summary>
        [TzDescriptionAttribute("COA Grid Column")]
        [TzLocalizationAttribute(533120, "COA Grid Column")]
        [TzTableLicense(TzLicenseItemType.ChartOfAccounts)]
        [TzTableSettings(false, "COAGridColumn", typeof(TzCOAGridColumnFilter), typeof(TzCOAGridColumnFrnFilter), TzCOAGridColumnFilter.coaGridColumnID, new object[] { TzCOAGridColumnFilter.columnType })]
        [TzCoincedenceClass]
        COAGridColumn = 17,

        /// <summary>
        /// Chart of accounts tree
        /// </summary>
        [TzDescriptionAttribute("Chart of accounts tree (list of COA items)")]
        [TzLocalizationAttribute(533062, "COA TreeView")]
        [TzTableLicense(TzLicenseItemType.ChartOfAccounts)]
        [TzTableSettings(false, "COATreeView", typeof(TzCOATreeViewFilter), typeof(TzCOATreeViewFrnFilter), TzCOATreeViewFilter.coaTreeViewID, new object[] { TzCOATreeViewFilter.code, TzCOATreeViewFilter.name, TzCOATreeViewFrnFilter.originalCode })]
        [TzCoaTreeViewCoincedenceClass]
        [TzModifyTable(TzCOATreeViewFilter.modifyDate, TzCOATreeViewFilter.userFID)]
        COATreeView = 18,

        /// <summary>
        /// COATreeViewState has no description or localization attribute, unlike the
        /// chart-of-accounts entries around it. It shares their ChartOfAccounts license item, and
        /// its settings end at the key coaStateID with no field list.
        /// </summary>
        [TzTableLicense(TzLicenseItemType.ChartOfAccounts)]
        [TzTableSettings(false, "COATreeViewState", typeof(TzCOATreeViewStateFilter), typeof(TzCOATreeViewStateFrnFilter), TzCOATreeViewStateFilter.coaStateID)]
        [TzCoincedenceClass]
        COATreeViewState = 19,

        /// <summary>
        /// Chart of accounts viev
        /// </summary>
        [TzDescriptionAttribute("Visual representation of chart of accounts")]
        [TzLocalizationAttribute(533063, "COAView")]
        [TzTableLicense(TzLicenseItemType.ChartOfAccounts)]
        [TzTableSettings(false, "COAView", typeof(TzCOAViewFilter), typeof(TzCOAViewFrnFilter), TzCOAViewFilter.coaViewID, new object[] { TzCOAViewFilter.name })]
        [TzCoincedenceClass]
        COAView = 20,

        /// <summary>
        /// ConsolidationClient
        /// </summary>
        [TzDescriptionAttribute("Contain relation between consolidation and consolidated clients")]
        [TzLocalizationAttribute(533109, "Consolidation Client")]
        [TzTableSettings(false, "ConsolidationClient", typeof(TzConsolidationClientFilter), typeof(TzConsolidationClientFrnFilter), TzConsolidationClientFilter.consolidationClientID)]
        [TzTableLicense(TzLicenseItemType.Consolidation, false)]
        [TzCoincedenceClass]
        ConsolidationClient = 21,

        /// <summary>
        /// Cost Center
        /// </summary>
        [TzDescriptionAttribute("Cost center list")]
        [TzLocalizationAttribute(533064, "CostCenter")]
        [TzTableSettings(false, "CostCenter", typeof(TzCostCenterFilter), typeof(TzCostCenterFrnFilter), TzCostCenterFilter.costcenterID, new object[] { TzCostCenterFilter.code, TzCostCenterFilter.name })]
        [TzCoincedenceClass]
        [TzModifyTable(TzCostCenterFilter.modifyDate, TzCostCenterFilter.userFID)]
        CostCenter = 22,

        /// <summary>
        /// Cost Center Method
        /// </summary>
        [TzDescriptionAttribute("Cost center methods per master cost cente in percents")]
        [TzLocalizationAttribute(533065, "CostCenter Method")]
        [TzTableSettings(false, "CostCenterMethod", typeof(TzCostCenterMethodFilter), typeof(TzCostCenterMethodFrnFilter), TzCostCenterMethodFilter.costCenterMethodID)]
        [TzCoincedenceClass]
        CostCenterMethod = 23,

        /// <summary>
        /// Counter Detail
        /// </summary>
        [TzDescriptionAttribute("Detail information of counter per COA item")]
        [TzLocalizationAttribute(533066, "Counter Detail")]
        [TzTableLicense(TzLicenseItemType.ChartOfAccounts)]
        [TzTableSettings(false, "CounterDetail", typeof(TzCounterDetailFilter), typeof(TzCounterDetailFrnFilter), TzCounterDetailFilter.counterDetID)]
        [TzCoincedenceClass]
        CounterDetail = 24,

        /// <summary>
        /// Country
        /// </summary>
        [TzDescriptionAttribute("Countries list")]
        [TzLocalizationAttribute(533067, "Country")]
        [TzTableLicense(TzLicenseItemType.Country)]
        [TzTableSettings(false, "Country", typeof(TzCountryFilter), typeof(TzCountryFrnFilter), TzCountryFilter.countryID, new object[] { TzCountryFilter.code, TzCountryFrnFilter.convertedCode })]
        [TzCoincedenceClass]
        Country = 25,

        /// <summary>
        /// Creditor
        /// </summary>
        [TzDescriptionAttribute("Party creditor info")]
        [TzLocalizationAttribute(533068, "Creditor")]
        [TzTableSettings(false, "Creditor", typeof(TzCreditorFilter), typeof(TzCreditorFrnFilter), TzCreditorFilter.creditorID, new object[] { TzCreditorFrnFilter.partyNum, TzCreditorFrnFilter.freePartyNum })]
        [TzCreditorCoincedenceClass]
        [TzModifyTable(TzCreditorFilter.modifyDate, TzCreditorFilter.userFID)]
        Creditor = 26,

        /// <summary>
        /// CriteriaField carries only the settings attribute, so it has no description,
        /// localization, license or coincidence class. Its list holds four TzCriteriaFieldFilter
        /// members: dataViewFID and the first, last and single value fields. The alias Criteria
        /// resolves to this value, 27.
        /// </summary>
        [TzTableSettings(false, "CriteriaField", typeof(TzCriteriaFieldFilter), typeof(TzCriteriaFieldFrnFilter), TzCriteriaFieldFilter.criteriaFieldID, new object[] { TzCriteriaFieldFilter.dataViewFID, TzCriteriaFieldFilter.firstValue, TzCriteriaFieldFilter.lastValue, TzCriteriaFieldFilter.singleValue })]
        CriteriaField = 27,

        /// <summary>
        /// Currency
        /// </summary>
        [TzDescriptionAttribute("Currency list")]
        [TzLocalizationAttribute(533069, "Currency")]
        [TzTableSettings(false, "Currency", typeof(TzCurrencyFilter), typeof(TzCurrencyFrnFilter), TzCurrencyFilter.currencyID, new object[] { TzCurrencyFilter.isoCode, TzCurrencyFrnFilter.convertedCode })]
        [TzCoincedenceClass]
        Currency = 28,

        /// <summary>
        /// CurrencyRate
        /// </summary>
        [TzDescriptionAttribute("Currency daily rate")]
        [TzLocalizationAttribute(533112, "CurrencyRate")]
        [TzTableSettings(false, "CurrencyRate", typeof(TzCurrencyRateFilter), typeof(TzCurrencyRateFrnFilter), TzCurrencyRateFilter.currencyRateID, new object[] { TzCurrencyRateFrnFilter.currencyCode })]
        [TzCoincedenceClass]
        CurrencyRate = 29,

        /// <summary>
        /// The field list of DataView repeats its key dataViewID as its first element, as Account
        /// and VATRate also do. Because the list is typed object[], elements of different enum
        /// types can be mixed, as Account mixes TzAccountFilter and TzAccountFrnFilter members. The
        /// compiler does not check which filter an element comes from.
        /// </summary>
        [TzTableSettings(false, "DataView", typeof(TzDataViewFilter), typeof(TzDataViewFrnFilter), TzDataViewFilter.dataViewID, new object[] { TzDataViewFilter.dataViewID, TzDataViewFilter.dataViewEnumFID, TzDataViewFilter.name, TzDataViewFilter.comment })]
        DataView = 30,

        /// <summary>
        /// DataViewReport calls the settings attribute with five arguments and no field list, as
        /// many entries here do. The attribute must therefore accept the list as an optional
        /// parameter or through a second constructor. The alias DataViewReportLink maps to 31.
        /// </summary>
        [TzTableSettings(false, "DataViewReport", typeof(TzDataViewReportFilter), typeof(TzDataViewReportFrnFilter), TzDataViewReportFilter.dataViewReportID)]
        DataViewReport = 31,

        /// <summary>
        /// DBInfo is reachable as DBINFO, ztDBInfo and the lower-case defaults. The capitalised
        /// Defaults maps to IsDefault (47) instead, so two names that differ only in case carry
        /// different values. A case-insensitive parse of that word is not settled by these
        /// declarations.
        /// </summary>
        [TzTableSettings(false, "DBInfo", typeof(TzDBInfoFilter), typeof(TzDBInfoFrnFilter), TzDBInfoFilter.dbInfoID)]
        DBInfo = 32,

        /// <summary>
        /// Debtor mirrors Creditor (26): both list partyNum and freePartyNum from their Frn filter,
        /// use their own coincidence class type, and name modifyDate and userFID in the
        /// modify-table attribute. Customers, PKd, dors, CustSupp and TB_DEBTOR are among the names
        /// that resolve to 33.
        /// </summary>
        [TzDescriptionAttribute("Party debtor info")]
        [TzLocalizationAttribute(533070, "Debtor")]
        [TzTableSettings(false, "Debtor", typeof(TzDebtorFilter), typeof(TzDebtorFrnFilter), TzDebtorFilter.debtorID, new object[] { TzDebtorFrnFilter.partyNum, TzDebtorFrnFilter.freePartyNum })]
        [TzDebtorCoincedenceClass]
        [TzModifyTable(TzDebtorFilter.modifyDate, TzDebtorFilter.userFID)]
        Debtor = 33,

        /// <summary>
        /// DefaultText has a description and a coincidence class but no localization attribute and
        /// no field list. Its only alias is tblDefaultText.
        /// </summary>
        [TzDescriptionAttribute(@"Default tests for postings of different transaction types")]
        [TzTableSettings(false, "DefaultText", typeof(TzDefaultTextFilter), typeof(TzDefaultTextFrnFilter), TzDefaultTextFilter.defaultTextID)]
        [TzCoincedenceClass]
        DefaultText = 34,

        /// <summary>
        /// Depreciation requires the Depreciation license item and puts its name field in the list.
        /// The names dep, tblDepreciation, tDepreciation and AccountingDepreciation all resolve to
        /// 35.
        /// </summary>
        [TzDescriptionAttribute("Depreciation list")]
        [TzLocalizationAttribute(533071, "Depreciation")]
        [TzTableLicense(TzLicenseItemType.Depreciation)]
        [TzTableSettings(false, "Depreciation", typeof(TzDepreciationFilter), typeof(TzDepreciationFrnFilter), TzDepreciationFilter.depreciationID, new object[] { TzDepreciationFilter.name })]
        [TzCoincedenceClass]
        Depreciation = 35,

        /// <summary>
        /// ESRlink
        /// </summary>
        [TzDescriptionAttribute("Settings for parsing ESR files")]
        [TzLocalizationAttribute(533072, "ESRDetail")]
        [TzTableLicense(TzLicenseItemType.ESR, false)]
        [TzTableSettings(false, "ESRDetail", typeof(TzESRDetailFilter), typeof(TzESRDetailFrnFilter), TzESRDetailFilter.esrDetailID)]
        [TzCoincedenceClass]
        ESRDetail = 36,

        /// <summary>
        ///  Files
        /// </summary>
        [TzDescriptionAttribute("Compresed files table")]
        [TzLocalizationAttribute(0, "Files")]
        [TzTableLicense(TzLicenseItemType.GeneralTransaction)]
        [TzTableSettings(false, "Files", typeof(TzFilesFilter), typeof(TzFilesFrnFilter), TzFilesFilter.id, new object[] { TzFilesFilter.id })]
        [TzCoincedenceClass]
        Files = 37,

        /// <summary>
        /// FiscalYear places its modify-table attribute before the coincidence class, while Client
        /// and CostCenter put it after. A reflection lookup by attribute type finds it in either
        /// order. NumRangeType and ORIGINT_Geschaeftsjahr are among the aliases that resolve to 38.
        /// </summary>
        [TzDescriptionAttribute("Fiscal year list")]
        [TzLocalizationAttribute(533073, "Fiscal Year")]
        [TzTableLicense(TzLicenseItemType.FiscalYear)]
        [TzTableSettings(false, "FiscalYear", typeof(TzFiscalYearFilter), typeof(TzFiscalYearFrnFilter), TzFiscalYearFilter.fiscalYearID, new object[] { TzFiscalYearFilter.name })]
        [TzModifyTable(TzFiscalYearFilter.modifyDate, TzFiscalYearFilter.userFID)]
        [TzCoincedenceClass]
        FiscalYear = 38,

        /// <summary>
        /// FRFormulaItem, FRGroupItem, FRTree and FRTreeView (39 to 42) share one layout: a
        /// description, the ChartOfAccounts license item, the plain coincidence class and no
        /// localization attribute. FRFormulaItem lists formulaString as its single field.
        /// </summary>
        [TzDescriptionAttribute("Financial ratio or Cash Flow formula")]
        [TzTableLicense(TzLicenseItemType.ChartOfAccounts)]
        [TzTableSettings(false, "FRFormulaItem", typeof(TzFRFormulaItemFilter), typeof(TzFRFormulaItemFrnFilter), TzFRFormulaItemFilter.frFormulaItemID, new object[] { TzFRFormulaItemFilter.formulaString })]
        [TzCoincedenceClass]
        FRFormulaItem = 39,

        /// <summary>
        /// FRGroupItem takes its name field from TzFRGroupItemFrnFilter rather than from its own
        /// filter, which the object[] list permits.
        /// </summary>
        [TzDescriptionAttribute("Financial ratio or Cash Flow group")]
        [TzTableLicense(TzLicenseItemType.ChartOfAccounts)]
        [TzTableSettings(false, "FRGroupItem", typeof(TzFRGroupItemFilter), typeof(TzFRGroupItemFrnFilter), TzFRGroupItemFilter.frGroupItemID, new object[] { TzFRGroupItemFrnFilter.name })]
        [TzCoincedenceClass]
        FRGroupItem = 40,

        /// <summary>
        /// FRTree and FRTreeView each list their own filter's name field. No alias in the enum
        /// points at any of the four FR values.
        /// </summary>
        [TzDescriptionAttribute("Financial ratio or Cash Flow tree")]
        [TzTableLicense(TzLicenseItemType.ChartOfAccounts)]
        [TzTableSettings(false, "FRTree", typeof(TzFRTreeFilter), typeof(TzFRTreeFrnFilter), TzFRTreeFilter.frTreeID, new object[] { TzFRTreeFilter.name })]
        [TzCoincedenceClass]
        FRTree = 41,


        /// <summary>
        /// The extra blank line above does not affect numbering, because every member carries an
        /// explicit value. FRTreeView stays 42 regardless of spacing or position.
        /// </summary>
        [TzDescriptionAttribute("Financial ratio or Cash Flow tree item")]
        [TzTableLicense(TzLicenseItemType.ChartOfAccounts)]
        [TzTableSettings(false, "FRTreeView", typeof(TzFRTreeViewFilter), typeof(TzFRTreeViewFrnFilter), TzFRTreeViewFilter.frTreeViewID, new object[] { TzFRTreeViewFilter.name })]
        [TzCoincedenceClass]
        FRTreeView = 42,

        /// <summary>
        /// Interest passes only the InterestRate item to the license attribute, while InterestRate
        /// (44) adds false as a second argument. Interest gives no field list, only its key
        /// interestID.
        /// </summary>
        [TzDescriptionAttribute("Interests list")]
        [TzLocalizationAttribute(533074, "Interest")]
        [TzTableLicense(TzLicenseItemType.InterestRate)]
        [TzTableSettings(false, "Interest", typeof(TzInterestFilter), typeof(TzInterestFrnFilter), TzInterestFilter.interestID)]
        [TzCoincedenceClass]
        Interest = 43,

        /// <summary>
        /// InterestRate
        /// </summary>
        [TzDescriptionAttribute("Interest details - from date, debit and credit interests")]
        [TzLocalizationAttribute(533075, "Interest Rate")]
        [TzTableLicense(TzLicenseItemType.InterestRate, false)]
        [TzTableSettings(false, "InterestRate", typeof(TzInterestRateFilter), typeof(TzInterestRateFrnFilter), TzInterestRateFilter.interestRateID)]
        [TzCoincedenceClass]
        InterestRate = 44,

        /// <summary>
        /// Invoice has an eight-field list drawn from both TzInvoiceFilter and TzInvoiceFrnFilter.
        /// Its validation criteria attribute pairs TzInvoiceFilter.isDeleted with false, as
        /// Transaction does with its own filter. Payment and PaymentRun take isDeleted from their
        /// Frn filters instead. About twenty names, such as OPk, DueInvoice and TB_INVOICE, resolve
        /// to 45.
        /// </summary>
        [TzDescriptionAttribute("Invoice list")]
        [TzLocalizationAttribute(533076, "Invoice")]
        [TzInvoiceTableLicense]
        [TzTableSettings(false, "Invoice", typeof(TzInvoiceFilter), typeof(TzInvoiceFrnFilter), TzInvoiceFilter.invoiceID, new object[] { TzInvoiceFilter.invoiceNum, TzInvoiceFilter.freeInvoiceNum, TzInvoiceFrnFilter.docNum, TzInvoiceFrnFilter.partyNum, TzInvoiceFilter.invoiceDate, TzInvoiceFrnFilter.docDate, TzInvoiceFrnFilter.originalNum, TzInvoiceFrnFilter.document })]
        [TzInvoiceCoincedenceClass]
        [TzModifyTable(TzInvoiceFilter.modifyDate, TzInvoiceFilter.userFID)]
        [TzValidationCriteria(TzInvoiceFilter.isDeleted, false)]
        Invoice = 45,

        /// <summary>
        /// InvoiceBalance has a localization entry and settings but no description, license or
        /// coincidence class. InvBalance, InvoiceBalanceFrn and tzInvoiceBalance resolve to 46.
        /// </summary>
        [TzLocalizationAttribute(533116, "Invoice Balances")]
        [TzTableSettings(false, "InvoiceBalance", typeof(TzInvoiceBalanceFilter), typeof(TzInvoiceBalanceFrnFilter), TzInvoiceBalanceFilter.invoiceBalanceID)]
        InvoiceBalance = 46,

        /// <summary>
        /// IsDefault
        /// </summary>
        [TzDescriptionAttribute("Default items per client")]
        [TzTableSettings(false, "IsDefault", typeof(TzIsDefaultFilter), typeof(TzIsDefaultFrnFilter), TzIsDefaultFilter.defaultID)]
        [TzCoincedenceClass]
        IsDefault = 47,

        /// <summary>
        /// Language requires the Language license item. It lists code from its own filter and
        /// convertedCode from its Frn filter, the same pair Country uses, while Currency pairs
        /// isoCode with convertedCode.
        /// </summary>
        [TzDescriptionAttribute("Language list")]
        [TzLocalizationAttribute(533077, "Language")]
        [TzTableLicense(TzLicenseItemType.Language)]
        [TzTableSettings(false, "Language", typeof(TzLanguageFilter), typeof(TzLanguageFrnFilter), TzLanguageFilter.languageID, new object[] { TzLanguageFilter.code, TzLanguageFrnFilter.convertedCode })]
        [TzCoincedenceClass]
        Language = 48,


        /// <summary>
        /// LiquidityGroupType
        /// </summary>
        [TzSystemTable]
        [TzTableSettings(false, "LiquidityGroupType", typeof(TzLiquidityGroupTypeFilter), typeof(TzLiquidityGroupTypeFrnFilter), TzLiquidityGroupTypeFilter.liquidityGroupTypeID)]
        [TzCoincedenceClass]
        LiquidityGroupType = 49,

        /// <summary>
        /// MandaLink carries only its settings. The upper-case alias MANDALINK, declared near the
        /// end, also resolves to 50.
        /// </summary>
        [TzTableSettings(false, "MandaLink", typeof(TzMandaLinkFilter), typeof(TzMandaLinkFrnFilter), TzMandaLinkFilter.mandaLinkID)]
        MandaLink = 50,

        /// <summary>
        /// NumRange lists code and name from its own filter plus fiscalYearName from
        /// TzNumRangeFrnFilter. NorRange, NumberRange, NumRangeTable, tblNUMERICRANGE and
        /// tzNumberRange resolve to 51, but NumRangeType resolves to FiscalYear (38).
        /// </summary>
        [TzDescriptionAttribute("Number range for transactions")]
        [TzLocalizationAttribute(533105, "Number Range")]
        [TzTableLicense(TzLicenseItemType.NumberRange)]
        [TzTableSettings(false, "NumRange", typeof(TzNumRangeFilter), typeof(TzNumRangeFrnFilter), TzNumRangeFilter.numRangeID, new object[] { TzNumRangeFilter.code, TzNumRangeFilter.name, TzNumRangeFrnFilter.fiscalYearName })]
        [TzCoincedenceClass]
        NumRange = 51,

        /// <summary>
        /// OrderField, like SelectField (88), carries nothing but the settings attribute with its
        /// key.
        /// </summary>
        [TzTableSettings(false, "OrderField", typeof(TzOrderFieldFilter), typeof(TzOrderFieldFrnFilter), TzOrderFieldFilter.orderFieldID)]
        OrderField = 52,

        /// <summary>
        /// Partner has a description, localization and coincidence class but no field list. Its
        /// only alias is tzPartner.
        /// </summary>
        [TzDescriptionAttribute("Partner list")]
        [TzLocalizationAttribute(533078, "Partner")]
        [TzTableSettings(false, "Partner", typeof(TzPartnerFilter), typeof(TzPartnerFrnFilter), TzPartnerFilter.partnerID)]
        [TzCoincedenceClass]
        Partner = 53,

        /// <summary>
        /// Party requires the PartyAddress license item and has its own coincidence class type.
        /// Names such as Adr, cns, AddressSaleAccount and TB_PARTY resolve to 54, while PartyPerson
        /// resolves to Person (65).
        /// </summary>
        [TzDescriptionAttribute("Party list")]
        [TzLocalizationAttribute(533079, "Party")]
        [TzTableLicense(TzLicenseItemType.PartyAddress)]
        [TzTableSettings(false, "Party", typeof(TzPartyFilter), typeof(TzPartyFrnFilter), TzPartyFilter.partyID, new object[] { TzPartyFilter.partyNum, TzPartyFilter.freePartyNum })]
        [TzPartyCoincedenceClass]
        [TzModifyTable(TzPartyFilter.modifyDate, TzPartyFilter.userFID)]
        Party = 54,

        /// <summary>
        /// Payment gets its license through the dedicated TzPaymentTableLicense attribute, just as
        /// Client, Invoice, UserAccount and UserClient have their own license attribute types. It
        /// has no coincidence class, and both of its list fields, paymentNum and docDate, come from
        /// the Frn filter.
        /// </summary>
        [TzDescriptionAttribute("Payment list")]
        [TzLocalizationAttribute(533080, "Payment")]
        [TzPaymentTableLicense]
        [TzTableSettings(false, "Payment", typeof(TzPaymentFilter), typeof(TzPaymentFrnFilter), TzPaymentFilter.paymentID, new object[] { TzPaymentFrnFilter.paymentNum, TzPaymentFrnFilter.docDate })]
        [TzValidationCriteria(TzPaymentFrnFilter.isDeleted, false)]
        Payment = 55,

        /// <summary>
        /// Each of the four payment-order tables (56 to 59) gets an upper-case singular and plural
        /// alias, such as PAYMENTORDER and PAYMENTORDERS. PaymentOrderDetail is the only one of the
        /// four without a coincidence class.
        /// </summary>
        [TzLocalizationAttribute(533081, "Payment Order")]
        [TzTableSettings(false, "PaymentOrder", typeof(TzPaymentOrderFilter), typeof(TzPaymentOrderFrnFilter), TzPaymentOrderFilter.paymentOrderID, new object[] { TzPaymentOrderFilter.orderNum })]
        [TzCoincedenceClass]
        PaymentOrder = 56,

        /// <summary>
        /// PaymentOrderDetail lists orderNum and creationDate, both from its Frn filter.
        /// PaymentOrder lists its own orderNum.
        /// </summary>
        [TzLocalizationAttribute(533117, "Payment Order Detail")]
        [TzTableSettings(false, "PaymentOrderDetail", typeof(TzPaymentOrderDetailFilter), typeof(TzPaymentOrderDetailFrnFilter), TzPaymentOrderDetailFilter.paymentOrderDetailID, new object[] { TzPaymentOrderDetailFrnFilter.orderNum, TzPaymentOrderDetailFrnFilter.creationDate })]
        PaymentOrderDetail = 57,

        /// <summary>
        /// PaymentOrderTransaction and PaymentOrderInvoice give only their key and no field list.
        /// </summary>
        [TzLocalizationAttribute(533118, "Payment Order Transaction")]
        [TzTableSettings(false, "PaymentOrderTransaction", typeof(TzPaymentOrderTransactionFilter), typeof(TzPaymentOrderTransactionFrnFilter), TzPaymentOrderTransactionFilter.paymentOrderTransactionID)]
        [TzCoincedenceClass]
        PaymentOrderTransaction = 58,

        /// <summary>
        /// PaymentOrderInvoice resolves from PAYMENTORDERINVOICE and PAYMENTORDERINVOICES. Keep the
        /// plural aliases pointing at the same value as the singular ones.
        /// </summary>
        [TzLocalizationAttribute(533119, "Payment Order Invoice")]
        [TzTableSettings(false, "PaymentOrderInvoice", typeof(TzPaymentOrderInvoiceFilter), typeof(TzPaymentOrderInvoiceFrnFilter), TzPaymentOrderInvoiceFilter.paymentOrderInvoiceID)]
        [TzCoincedenceClass]
        PaymentOrderInvoice = 59,

        /// <summary>
        /// PaymentRun
        /// </summary>
        [TzDescriptionAttribute("Payment run list")]
        [TzLocalizationAttribute(533082, "PaymentRun")]
        [TzTableSettings(false, "PaymentRun", typeof(TzPaymentRunFilter), typeof(TzPaymentRunFrnFilter), TzPaymentRunFilter.paymentRunID)]
        [TzValidationCriteria(TzPaymentRunFrnFilter.isDeleted, false)]
        PaymentRun = 60,

        /// <summary>
        /// PayMethod lists its own name field and five Frn fields: partyName, partyShortName,
        /// partyNum, freePartyNum and accountCode. ObbenixPayMethod, Zahlungsweg and TB_PAY_METHOD
        /// are among its aliases.
        /// </summary>
        [TzDescriptionAttribute("Payment methods of party")]
        [TzLocalizationAttribute(533083, "PayMethod")]
        [TzTableSettings(false, "PayMethod", typeof(TzPayMethodFilter), typeof(TzPayMethodFrnFilter), TzPayMethodFilter.payMethodID, new object[] { TzPayMethodFilter.name, TzPayMethodFrnFilter.partyName, TzPayMethodFrnFilter.partyShortName, TzPayMethodFrnFilter.partyNum, TzPayMethodFrnFilter.freePartyNum, TzPayMethodFrnFilter.accountCode })]
        [TzPayMethodCoincedenceClass]
        PayMethod = 61,

        /// <summary>
        /// PayTerm lists code, description and dueDays from its own filter. The aliases Zab, cp,
        /// PaymentTerm and Payterm, among others, resolve to 62.
        /// </summary>
        [TzDescriptionAttribute("Payment term in days")]
        [TzLocalizationAttribute(533084, "PayTerm")]
        [TzTableSettings(false, "PayTerm", typeof(TzPayTermFilter), typeof(TzPayTermFrnFilter), TzPayTermFilter.payTermID, new object[] { TzPayTermFilter.code, TzPayTermFilter.description, TzPayTermFilter.dueDays })]
        [TzCoincedenceClass]
        PayTerm = 62,
        
        /// <summary>
        /// PayTermDetail repeats its key first, then withinDays and discount from its own filter
        /// and code from its Frn filter. PaymentTermDetail, PayTermDet and PayTermDetails resolve
        /// to 63.
        /// </summary>
        [TzDescriptionAttribute("Payment term detail - which percent discount is valid within days number")]
        [TzLocalizationAttribute(533085, "PayTerm Detail")]
        [TzTableSettings(false, "PayTermDetail", typeof(TzPayTermDetailFilter), typeof(TzPayTermDetailFrnFilter), TzPayTermDetailFilter.payTermDetailID, new object[] { TzPayTermDetailFilter.payTermDetailID, TzPayTermDetailFilter.withinDays, TzPayTermDetailFilter.discount, TzPayTermDetailFrnFilter.code })]
        [TzCoincedenceClass]
        PayTermDetail = 63,
        
        /// <summary>
        /// PayType is marked as a system table, like AccountType, BankAccountType,
        /// LiquidityGroupType, PersonRole and ReportType. The aliases btPayTypes, PaymentType,
        /// PayTypes and dy resolve to 64.
        /// </summary>
        [TzSystemTable]
        [TzTableSettings(false, "PayType", typeof(TzPayTypeFilter), typeof(TzPayTypeFrnFilter), TzPayTypeFilter.payTypeID)]
        [TzCoincedenceClass]
        PayType = 64,

        /// <summary>
        /// Person lists firstName from its own filter and four party fields from its Frn filter,
        /// and uses its own coincidence class type. Kont, cnq, PartyPerson and TB_PERSON resolve to
        /// 65.
        /// </summary>
        [TzDescriptionAttribute("Person info per party, debtor and creditor")]
        [TzLocalizationAttribute(533086, "Person")]
        [TzTableSettings(false, "Person", typeof(TzPersonFilter), typeof(TzPersonFrnFilter), TzPersonFilter.personID, new object[] { TzPersonFilter.firstName, TzPersonFrnFilter.partyName, TzPersonFrnFilter.partyShortName, TzPersonFrnFilter.partyNum, TzPersonFrnFilter.freePartyNum })]
        [TzPersonCoincedenceClass]
        Person = 65,

        /// <summary>
        /// PersonRole is a system table with a plain coincidence class and no list. No alias points
        /// at 66.
        /// </summary>
        [TzSystemTable]
        [TzTableSettings(false, "PersonRole", typeof(TzPersonRoleFilter), typeof(TzPersonRoleFrnFilter), TzPersonRoleFilter.personRoleID)]
        [TzCoincedenceClass]
        PersonRole = 66,

        /// <summary>
        /// Posting has no coincidence class and the longest list here: eleven fields mixing
        /// TzPostingFilter amounts, VAT amounts and exchangeRate with document, invoice and account
        /// fields from TzPostingFrnFilter. Over a dozen names, including Bk, Invoice_Voucher and
        /// PaymentPosting, resolve to 67.
        /// </summary>
        [TzDescriptionAttribute("Transaction postings list")]
        [TzLocalizationAttribute(533087, "Posting")]
        [TzTableSettings(false, "Posting", typeof(TzPostingFilter), typeof(TzPostingFrnFilter), TzPostingFilter.postingID, new object[] { TzPostingFilter.postingIndex, TzPostingFrnFilter.docNum, TzPostingFrnFilter.docDate, TzPostingFrnFilter.invoiceNum, TzPostingFilter.freeCode, TzPostingFrnFilter.accountCode, TzPostingFilter.amount, TzPostingFilter.fcAmount, TzPostingFilter.vatAmount, TzPostingFilter.vatFcAmount, TzPostingFilter.exchangeRate })]
        Posting = 67,

        /// <summary>
        /// PartyProduct has settings and a coincidence class only, with no list and no alias.
        /// </summary>
        [TzTableSettings(false, "PartyProduct", typeof(TzPartyProductFilter), typeof(TzPartyProductFrnFilter), TzPartyProductFilter.partyProductID)]
        [TzCoincedenceClass]
        PartyProduct = 68,

        /// <summary>
        /// ReccurrentPosting
        /// </summary>
        [TzTableLicense(TzLicenseItemType.RecurrentTransaction, false)]
        [TzLocalizationAttribute(533103, "Recurrent Posting")]
        [TzDescriptionAttribute("Recurrent transaction postings list")]
        [TzTableSettings(false, "RecurrentPosting", typeof(TzRecurrentPostingFilter), typeof(TzRecurrentPostingFrnFilter), TzRecurrentPostingFilter.recurrentPostingID, new object[] { TzRecurrentPostingFrnFilter.docType, TzRecurrentPostingFrnFilter.userName, TzRecurrentPostingFilter.freeCode })]
        RecurrentPosting = 69,


        /// <summary>
        /// RecurrentTransaction shares the RecurrentTransaction license item, passed with false,
        /// with RecurrentPosting (69). It also marks modifyDate and userFID in the modify-table
        /// attribute and lists dateValue plus userName from its Frn filter.
        /// </summary>
        [TzTableLicense(TzLicenseItemType.RecurrentTransaction, false)]
        [TzLocalizationAttribute(533104, "Recurrent Transaction")]
        [TzDescriptionAttribute("Templates for automatic recurrent transaction (Accruals and Deferrals)")]
        [TzTableSettings(false, "RecurrentTransaction", typeof(TzRecurrentTransactionFilter), typeof(TzRecurrentTransactionFrnFilter), TzRecurrentTransactionFilter.recurrentTransactionID, new object[] { TzRecurrentTransactionFilter.dateValue, TzRecurrentTransactionFrnFilter.userName })]
        [TzCoincedenceClass]
        [TzModifyTable(TzRecurrentTransactionFilter.modifyDate, TzRecurrentTransactionFilter.userFID)]
        RecurrentTransaction = 70,

        /// <summary>
        /// RecurrentTransactionLink
        /// </summary>
        [TzLocalizationAttribute(533121, "Recurrent Transaction Link")]
        [TzDescriptionAttribute("Link between  automatic and created GL transaction")]
        [TzTableSettings(false, "RecurrentTransactionLink", typeof(TzRecurrentTransactionLinkFilter), typeof(TzRecurrentTransactionLinkFrnFilter), TzRecurrentTransactionLinkFilter.recurrentTransactionLinkID)]
        [TzCoincedenceClass]
        RecurrentTransactionLink = 71,

        /// <summary>
        /// Reminder lists reminderLevel and the two party number fields from its Frn filter, and
        /// carries a modify-table attribute like Debtor and Creditor.
        /// </summary>
        [TzDescriptionAttribute("Reminder per party about not payd invoices")]
        [TzLocalizationAttribute(533088, "Reminder")]
        [TzTableSettings(false, "Reminder", typeof(TzReminderFilter), typeof(TzReminderFrnFilter), TzReminderFilter.reminderID, new object[] { TzReminderFilter.reminderLevel, TzReminderFrnFilter.partyNum, TzReminderFrnFilter.freePartyNum })]
        [TzCoincedenceClass]
        [TzModifyTable(TzReminderFilter.modifyDate, TzReminderFilter.userFID)]
        Reminder = 72,

        /// <summary>
        /// ReminderMessage lists its header field only. ReminderMessageTitle (74) lists
        /// languageCode from its Frn filter instead.
        /// </summary>
        [TzDescriptionAttribute("Texts for reminder report according to reminder level")]
        [TzLocalizationAttribute(533089, "Reminder Message")]
        [TzTableSettings(false, "ReminderMessage", typeof(TzReminderMessageFilter), typeof(TzReminderMessageFrnFilter), TzReminderMessageFilter.reminderMessageID, new object[] { TzReminderMessageFilter.header })]
        [TzCoincedenceClass]
        ReminderMessage = 73,

        /// <summary>
        /// ReminderMessageTitles
        /// </summary>
        [TzDescriptionAttribute("Titels of columns for reminder report according to language")]
        [TzLocalizationAttribute(533102, "Reminder Message Titles")]
        [TzTableSettings(false, "ReminderMessageTitle", typeof(TzReminderMessageTitleFilter), typeof(TzReminderMessageTitleFrnFilter), TzReminderMessageTitleFilter.reminderMessageTitleID, new object[] { TzReminderMessageTitleFrnFilter.languageCode })]
        [TzCoincedenceClass]
        ReminderMessageTitle = 74,

        /// <summary>
        /// ReminderDetail repeats its key first, then invoiceNum, freeInvoiceNum and reminderDate
        /// from the Frn filter. Only tzReminderDetail aliases it.
        /// </summary>
        [TzDescriptionAttribute("Detail of reminder per invoive")]
        [TzLocalizationAttribute(533090, "Reminder Detail")]
        [TzTableSettings(false, "ReminderDetail", typeof(TzReminderDetailFilter), typeof(TzReminderDetailFrnFilter), TzReminderDetailFilter.reminderDetailID, new object[] { TzReminderDetailFilter.reminderDetailID, TzReminderDetailFrnFilter.invoiceNum, TzReminderDetailFrnFilter.freeInvoiceNum, TzReminderDetailFrnFilter.reminderDate })]
        [TzCoincedenceClass]
        ReminderDetail = 75,

        /// <summary>
        /// ReminderFee has a description, localization and coincidence class but no list.
        /// </summary>
        [TzDescriptionAttribute("Level of reminder by days")]
        [TzLocalizationAttribute(533091, "ReminderFee")]
        [TzTableSettings(false, "ReminderFee", typeof(TzReminderFeeFilter), typeof(TzReminderFeeFrnFilter), TzReminderFeeFilter.reminderFeeID)]
        [TzCoincedenceClass]
        ReminderFee = 76,

        /// <summary>
        /// The report tables from Report to ReportFilterBody (77 to 82) carry only settings, apart
        /// from ReportFilter's own coincidence class. Report lists reportType, and the aliases
        /// ReportView and TZ_REPFRN resolve to 77.
        /// </summary>
        [TzTableSettings(false, "Report", typeof(TzReportFilter), typeof(TzReportFrnFilter), TzReportFilter.reportID, new object[] { TzReportFilter.reportType })]
        Report = 77,

        /// <summary>
        /// ReportBody and ReportCollection each list only their name field.
        /// </summary>
        [TzTableSettings(false, "ReportBody", typeof(TzReportBodyFilter), typeof(TzReportBodyFrnFilter), TzReportBodyFilter.reportBodyID, new object[] { TzReportBodyFilter.name })]
        ReportBody = 78,

        /// <summary>
        /// ReportCollection lists name. Its item table ReportCollectionItem (80) lists just its own
        /// key.
        /// </summary>
        [TzTableSettings(false, "ReportCollection", typeof(TzReportCollectionFilter), typeof(TzReportCollectionFrnFilter), TzReportCollectionFilter.reportCollectionID, new object[] { TzReportCollectionFilter.name })]
        ReportCollection = 79,

        [TzTableSettings(false, "ReportCollectionItem", typeof(TzReportCollectionItemFilter), typeof(TzReportCollectionItemFrnFilter), TzReportCollectionItemFilter.reportCollectionItemID, new object[] { TzReportCollectionItemFilter.reportCollectionItemID })]
        ReportCollectionItem = 80,

        /// <summary>
        /// ReportFilter has its own coincidence class type. CustomFilterStatements,
        /// ReportFilterList and TZ_REPORT resolve to 81.
        /// </summary>
        [TzTableSettings(false, "ReportFilter", typeof(TzReportFilterFilter), typeof(TzReportFilterFrnFilter), TzReportFilterFilter.reportFilterID, new object[] { TzReportFilterFilter.name })]
        [TzReportFilterCoincedenceClass]
        ReportFilter = 81,

        [TzTableSettings(false, "ReportFilterBody", typeof(TzReportFilterBodyFilter), typeof(TzReportFilterBodyFrnFilter), TzReportFilterBodyFilter.reportFilterBodyID)]
        ReportFilterBody = 82,

        /// <summary>
        /// ReportString is also reached through FixedReports and Symbol, both resolving to 83.
        /// </summary>
        [TzTableSettings(false, "ReportString", typeof(TzReportStringFilter), typeof(TzReportStringFrnFilter), TzReportStringFilter.reportStringID)]
        [TzCoincedenceClass]
        ReportString = 83,

        [TzTableSettings(false, "ReportTitle", typeof(TzReportTitleFilter), typeof(TzReportTitleFrnFilter), TzReportTitleFilter.reportTitleID)]
        [TzCoincedenceClass]
        ReportTitle = 84,

        /// <summary>
        /// ReportTransaction has a description and a plain coincidence class but no localization
        /// attribute.
        /// </summary>
        [TzDescriptionAttribute("Link between VAT saved report and transaction ")]
        [TzTableSettings(false, "ReportTransaction", typeof(TzReportTransactionFilter), typeof(TzReportTransactionFrnFilter), TzReportTransactionFilter.reportTransactionID)]
        [TzCoincedenceClass]
        ReportTransaction = 85,

        /// <summary>
        /// ReportType is a system table without a coincidence class. ReportTypeDefaultFormat
        /// resolves to 86.
        /// </summary>
        [TzSystemTable]
        [TzTableSettings(false, "ReportType", typeof(TzReportTypeFilter), typeof(TzReportTypeFrnFilter), TzReportTypeFilter.reportTypeID)]
        ReportType = 86,

        /// <summary>
        /// RepLanguage is reached through repLanguages, tRepLanguages and REPORT_LANGUAGE, all
        /// equal to 87.
        /// </summary>
        [TzTableSettings(false, "RepLanguage", typeof(TzRepLanguageFilter), typeof(TzRepLanguageFrnFilter), TzRepLanguageFilter.repLanguageID)]
        [TzCoincedenceClass]
        RepLanguage = 87,

        [TzTableSettings(false, "SelectField", typeof(TzSelectFieldFilter), typeof(TzSelectFieldFrnFilter), TzSelectFieldFilter.selectFieldID)]
        SelectField = 88,

        /// <summary>
        /// StandingOrder lists name and startDate from its own filter. StandingOrderInvoice (90)
        /// lists fields of the same names from its Frn filter.
        /// </summary>
        [TzTableSettings(false, "StandingOrder", typeof(TzStandingOrderFilter), typeof(TzStandingOrderFrnFilter), TzStandingOrderFilter.standingOrderID, new object[] { TzStandingOrderFilter.name, TzStandingOrderFilter.startDate })]
        [TzCoincedenceClass]
        StandingOrder = 89,

        [TzTableSettings(false, "StandingOrderInvoice", typeof(TzStandingOrderInvoiceFilter), typeof(TzStandingOrderInvoiceFrnFilter), TzStandingOrderInvoiceFilter.standingOrderInvoiceID, new object[] { TzStandingOrderInvoiceFrnFilter.name, TzStandingOrderInvoiceFrnFilter.startDate })]
        [TzCoincedenceClass]
        StandingOrderInvoice = 90,

        /// <summary>
        /// Template
        /// </summary>
        [TzLocalizationAttribute(533092, "Template")]
        [TzTableSettings(false, "Template", typeof(TzTemplateFilter), typeof(TzTemplateFrnFilter), TzTemplateFilter.templateID, new object[] { TzTemplateFilter.code, TzTemplateFilter.description })]
        [TzCoincedenceClass]
        Template = 91,
         

        /// <summary>
        /// TemplateRecord carries settings and a coincidence class only, with no list.
        /// </summary>
        [TzTableSettings(false, "TemplateRecord", typeof(TzTemplateRecordFilter), typeof(TzTemplateRecordFrnFilter), TzTemplateRecordFilter.templateRecordID)]
        [TzCoincedenceClass]
        TemplateRecord = 92,

        /// <summary>
        /// TemplateSettings is reached through tbTemplateSettings, tzTemplateSettings and
        /// Templates, all equal to 93.
        /// </summary>
        [TzTableSettings(false, "TemplateSettings", typeof(TzTemplateSettingsFilter), typeof(TzTemplateSettingsFrnFilter), TzTemplateSettingsFilter.templateSettingsID)]
        [TzCoincedenceClass]
        TemplateSettings = 93,

        /// <summary>
        /// Transaction requires the GeneralTransaction license item. It lists docNum and docDate
        /// from its own filter alongside Frn fields, marks modifyDate and userFID in the
        /// modify-table attribute, and pairs isDeleted with false in its validation criteria.
        /// </summary>
        [TzDescriptionAttribute("Transaction list")]
        [TzLocalizationAttribute(533093, "Transaction")]
        [TzTableLicense(TzLicenseItemType.GeneralTransaction)]
        [TzTableSettings(false, "Transaction", typeof(TzTransactionFilter), typeof(TzTransactionFrnFilter), TzTransactionFilter.transactionID, new object[] { TzTransactionFilter.docNum, TzTransactionFrnFilter.invoiceNum, TzTransactionFilter.docDate, TzTransactionFrnFilter.originalNum, TzTransactionFrnFilter.document })]
        [TzModifyTable(TzTransactionFilter.modifyDate, TzTransactionFilter.userFID)]
        [TzValidationCriteria(TzTransactionFilter.isDeleted, false)]
        Transaction = 94,

        /// <summary>
        /// TransactionLink has a description and settings only. TzTransactionLink and
        /// tzTransactionLink resolve to 95.
        /// </summary>
        [TzDescriptionAttribute("Transaction links list")]
        [TzTableSettings(false, "TransactionLink", typeof(TzTransactionLinkFilter), typeof(TzTransactionLinkFrnFilter), TzTransactionLinkFilter.transactionLinkID)]
        TransactionLink = 95,

        /// <summary>
        /// UserAccount
        /// </summary>
        [TzLocalizationAttribute(533094, "UserAccount")]
        [TzUserAccountTableLicense]
        [TzTableSettings(false, "UserAccount", typeof(TzUserAccountFilter), typeof(TzUserAccountFrnFilter), TzUserAccountFilter.userID, new object[] { TzUserAccountFilter.name })]
        [TzCoincedenceClass]
        UserAccount = 96,
        

        /// <summary>
        /// UserClient lists userName and clientName from its Frn filter and has a dedicated license
        /// attribute. AppLogin, HistUser and UserGlobalClients are among its aliases.
        /// </summary>
        [TzLocalizationAttribute(533095, "UserClient")]
        [TzTableSettings(false, "UserClient", typeof(TzUserClientFilter), typeof(TzUserClientFrnFilter), TzUserClientFilter.userClientID, new object[] { TzUserClientFrnFilter.userName, TzUserClientFrnFilter.clientName })]
        [TzUserClientTableLicense]
        [TzCoincedenceClass]
        UserClient = 97,
        

        /// <summary>
        /// UserFiscalYear lists Frn fields with the same names as UserClient, userName and
        /// clientName, but has no license attribute.
        /// </summary>
        [TzLocalizationAttribute(533095, "UserFiscalYear")]
        [TzTableSettings(false, "UserFiscalYear", typeof(TzUserFiscalYearFilter), typeof(TzUserFiscalYearFrnFilter), TzUserFiscalYearFilter.userFiscalYearID, new object[] { TzUserFiscalYearFrnFilter.userName, TzUserFiscalYearFrnFilter.clientName })]
        [TzCoincedenceClass]
        UserFiscalYear = 98,

        /// <summary>
        /// UserGroup gives no list. ObbenixUserGroup, User_Group, USRGroups, ztUserGroup and
        /// USER_GROUP resolve to 99.
        /// </summary>
        [TzLocalizationAttribute(533096, "UserGroup")]
        [TzTableSettings(false, "UserGroup", typeof(TzUserGroupFilter), typeof(TzUserGroupFrnFilter), TzUserGroupFilter.userGroupID)]
        [TzCoincedenceClass]
        UserGroup = 99,

        /// <summary>
        /// VAT lists only its code field. VATCode, TAFImportSettings and VATPostings resolve here,
        /// and so does the spelling VatRate, while VATRate is the separate value 105.
        /// </summary>
        [TzDescriptionAttribute("VAT list")]
        [TzLocalizationAttribute(533097, "VAT")]
        [TzTableSettings(false, "VAT", typeof(TzVATFilter), typeof(TzVATFrnFilter), TzVATFilter.vatID, new object[] { TzVATFilter.code })]
        [TzCoincedenceClass]
        VAT = 100,

        /// <summary>
        /// VATGroup
        /// </summary>
        [TzDescriptionAttribute("Contains VAT groups")]
        [TzLocalizationAttribute(533111, "VAT Group")]
        [TzTableSettings(false, "VATGroup", typeof(TzVATGroupFilter), typeof(TzVATGroupFrnFilter), TzVATGroupFilter.vatGroupID, new object[] { TzVATGroupFilter.code })]
        [TzCoincedenceClass]
        [TzValidationTableInfo(true)]
        VATGroup = 101,

        /// <summary>
        /// VAT Group Detail
        /// </summary>
        [TzDescriptionAttribute("Contains VAT group used for reports")]
        [TzLocalizationAttribute(533098, "VAT Group Detail")]
        [TzTableSettings(false, "VATGroupDetail", typeof(TzVATGroupDetailFilter), typeof(TzVATGroupDetailFrnFilter), TzVATGroupDetailFilter.vatGroupDetailID)]
        [TzCoincedenceClass]
        VATGroupDetail = 102,

        /// <summary>
        /// VAT Period
        /// </summary>
        [TzDescriptionAttribute("Periods of VAT rules")]
        [TzLocalizationAttribute(533099, "VAT Period")]
        [TzTableSettings(false, "VATPeriod", typeof(TzVATPeriodFilter), typeof(TzVATPeriodFrnFilter), TzVATPeriodFilter.vatPeriodID)]
        [TzCoincedenceClass]
        VATPeriod = 103,

        /// <summary>
        /// VAT PeriodGroup
        /// </summary>
        [TzDescriptionAttribute("Groups which are used within period")]
        [TzLocalizationAttribute(533099, "VAT Period Group")]
        [TzTableSettings(false, "VATPeriodGroup", typeof(TzVATPeriodGroupFilter), typeof(TzVATPeriodGroupFrnFilter), TzVATPeriodGroupFilter.vatPeriodGroupID, new object[] { TzVATPeriodGroupFilter.vatPeriodGroupID, TzVATPeriodGroupFrnFilter.groupCode })]
        [TzCoincedenceClass]
        VATPeriodGroup = 104,

        /// <summary>
        /// VAT Rate
        /// </summary>
        [TzDescriptionAttribute("VAT details - rate and quote")]
        [TzLocalizationAttribute(533100, "VAT Rate")]
        [TzTableSettings(false, "VATRate", typeof(TzVATRateFilter), typeof(TzVATRateFrnFilter), TzVATRateFilter.vatRateID, new object[] { TzVATRateFilter.vatRateID, TzVATRateFrnFilter.code, TzVATRateFrnFilter.accountCode, TzVATRateFrnFilter.dateFrom })]
        [TzCoincedenceClass]
        VATRate = 105,

        /// <summary>
        /// ZipCode
        /// </summary>
        [TzLocalizationAttribute(533101, "ZipCode")]
        [TzTableSettings(false, "ZipCode", typeof(TzZipCodeFilter), typeof(TzZipCodeFrnFilter), TzZipCodeFilter.zipcodeID)]
        [TzCoincedenceClass]
        ZipCode = 106,

        /// <summary>
        /// From COABalance (107) onward, the leading settings flag is true, whereas every earlier
        /// member passes false. Most of these members pass null as the second filter type, and
        /// COABalance and PartyTurnover also pass null as the key, so code reading the key must
        /// accept a missing one.
        /// </summary>
        [TzTableSettings(true, "COABalance", typeof(TzCOABalanceFilter), null, null)]
        COABalance = 107,
       
        /// <summary>
        /// GlobalLogin passes its login field as the key argument rather than an ID field.
        /// </summary>
        [TzTableSettings(true, "GlobalLogin", typeof(TzGlobalLoginFilter), null, TzGlobalLoginFilter.login)]
        GlobalLogin = 108,
        

        /// <summary>
        /// PartyTurnover, like COABalance, has neither a second filter type nor a key.
        /// </summary>
        [TzTableSettings(true, "PartyTurnover", typeof(TzPartyTurnoverFilter), null, null)]
        PartyTurnover = 109,

        /// <summary>
        /// TemplateClient uses its code field as the key. The alias NewClient resolves to 110.
        /// </summary>
        [TzTableSettings(true, "TemplateClient", typeof(TzTemplateClientFilter), null, TzTemplateClientFilter.code)]
        TemplateClient = 110,
        

        /// <summary>
        /// PaymentDetail is a separate value from Payment (55). No alias links the two.
        /// </summary>
        [TzTableSettings(true, "PaymentDetail", typeof(TzPaymentDetailFilter), null, TzPaymentDetailFilter.paymentDetilID)]
        PaymentDetail = 111,
       
        [TzTableSettings(true, "TestTable1", typeof(TzTestTable1Filter), null, TzTestTable1Filter.testTable1ID)]
        TestTable1 = 112,

        /// <summary>
        /// GenericError passes errorMessage as its key. Error and ErrorProtocol resolve to 113.
        /// </summary>
        [TzTableSettings(true, "GenericError", typeof(TzGenericErrorFilter), null, TzGenericErrorFilter.errorMessage)]
        GenericError = 113,

        [TzTableSettings(true, "TestTable2", typeof(TzTestTable2Filter), null, TzTestTable2Filter.testTable2ID)]
        TestTable2 = 114,

        [TzTableSettings(true, "WebUser", typeof(TzTestTable2Filter), null, TzTestTable2Filter.testTable2ID)]
        WebUser = 115,

        /// <summary>
        /// Localization and LocLanguage are the only flagged members apart from BankConnection that
        /// pass a second filter type.
        /// </summary>
        [TzTableSettings(true, "Localization", typeof(TzLocalizationFilter), typeof(TzLocalizationFrnFilter), TzLocalizationFilter.localizationID)]
        Localization = 116,

        /// <summary>
        /// LocLanguage is also reached as ztLocLanguageList.
        /// </summary>
        [TzTableSettings(true, "LocLanguage", typeof(TzLocLanguageFilter), typeof(TzLocLanguageFrnFilter), TzLocLanguageFilter.locLanguageID)]
        LocLanguage = 117,

        /// <summary>
        /// Settings passes its release field as the key.
        /// </summary>
        [TzTableSettings(true, "Settings", typeof(TzSettingsFilter), null, TzSettingsFilter.release)]
        Settings = 118,

        /// <summary>
        /// BankConnection (119) is a separate value from BankConnectionSettings (10), and its
        /// filter types have no Tz prefix. Values run from 1 to 119 without gaps, and no member has
        /// value 0, so default(TzTable) is unnamed. Any new member given an existing number becomes
        /// an alias of that table.
        /// </summary>
        [TzTableSettings(true, "BankConnection", typeof(BankConnectionFilter), typeof(BankConnectionFrnFilter), BankConnectionFilter.Id)]
        BankConnection = 119,
        // Namen, unter denen die Aufrufer (009 JalraRex) die Werte verwenden
        Account_Account = Account,
        /// <summary>
        /// Each alias is a named constant equal to its target, so (int)TzTable.Accounts is 1 and
        /// TzTable.Accounts == TzTable.Account. A switch cannot hold case labels for both, and a
        /// dictionary keyed by TzTable treats them as one key.
        /// </summary>
        Accounts = Account,
        /// <summary>
        /// Enum.Parse(typeof(TzTable), "ftAccount") returns value 1, but ToString on that value can
        /// return any name declared with 1. Converting a name to a value and back therefore does
        /// not keep the spelling, and reflecting on the returned name may land on an alias field
        /// with no attributes.
        /// </summary>
        ftAccount = Account,
        /// <summary>
        /// Enum.GetValues yields one element per declared name, so value 1 appears once for Account
        /// and once for each of its more than a dozen aliases. Loops over all tables have to drop
        /// duplicates.
        /// </summary>
        mitopacc = Account,
        /// <summary>
        /// Enum.IsDefined accepts an alias name such as tAccount, and Enum.GetNames lists the
        /// aliases alongside the primary names.
        /// </summary>
        tAccount = Account,
        tblACCOUNT = Account,
        tblAccount = Account,
        tblAcctAccount = Account,
        tzABRKonto = Account,
        TzAccount = Account,
        tzAccount = Account,
        /// <summary>
        /// AccountArea is reached through AccArea, AccAreas, MandaAttribute, RegAccArea,
        /// t077AccountArea and others, all equal to 2.
        /// </summary>
        AccArea = AccountArea,
        AccAreas = AccountArea,
        AccountAreas = AccountArea,
        COAAccAreaCOAFiscalMap = AccountArea,
        ftAccountArea = AccountArea,
        MandaAttribute = AccountArea,
        tblAccountAreaLang = AccountArea,
        tzABRBereich = AccountArea,
        /// <summary>
        /// COAType is the only alias of AccountType (3), and tzBGRZuordnung below is the only alias
        /// of Assignment (4).
        /// </summary>
        COAType = AccountType,
        tzBGRZuordnung = Assignment,
        AutoTexts = AutoText,
        tzStammAutotext = AutoText,
        AccountBalances = Balance,
        BalanceFrn = Balance,
        ftBalance = Balance,
        tzBalance = Balance,
        /// <summary>
        /// Bank is reached through bank, tBank, tblBank, tzStammBank and sn, all equal to 7.
        /// </summary>
        bank = Bank,
        tBank = Bank,
        tblBank = Bank,
        tzStammBank = Bank,
        BANKACCOUNT = BankAccount,
        bankAccount = BankAccount,
        BankAccountTable = BankAccount,
        ClientBankAccount = BankAccount,
        tBakAccount = BankAccount,
        tzStammBankkonto = BankAccount,
        /// <summary>
        /// These names resolve to BankConnectionSettings (10), as does tbBankConnectionSettings
        /// further down, not to BankConnection (119).
        /// </summary>
        tBankConnectionSettings = BankConnectionSettings,
        tzStammBankschnittstelle = BankConnectionSettings,
        /// <summary>
        /// ftBudget and tzBGRVorgang resolve to Budget (12), while the names that add Period or
        /// Position resolve to BudgetPeriod (13).
        /// </summary>
        ftBudget = Budget,
        tzBGRVorgang = Budget,
        budgetPeriod = BudgetPeriod,
        ftBudgetPeriod = BudgetPeriod,
        tblBudgetPeriod = BudgetPeriod,
        tzBGRVorgangPosition = BudgetPeriod,
        /// <summary>
        /// Client's aliases include System, ClientDB and tbClients. The names tblCLIENT and
        /// Kernel_Client resolve to IsDefault instead.
        /// </summary>
        client = Client,
        ClientDB = Client,
        clients = Client,
        Clients = Client,
        System = Client,
        tbClients = Client,
        tzClients = Client,
        ztClient = Client,
        /// <summary>
        /// COA (16) also takes ftCOAView, COAGroup, CoaTreeViewInfo and COATreeView_Frn, so some
        /// names that mention a view or tree resolve here rather than to COAView or COATreeView.
        /// </summary>
        ChartOfAccounts = COA,
        Coa = COA,
        coa = COA,
        COAAgendas = COA,
        COAGroup = COA,
        ftCOAView = COA,
        mitopcoa = COA,
        tblAcctCOALang = COA,
        COAGridColumns = COAGridColumn,
        /// <summary>
        /// COATreeView (18) is reached through tbStatement, Plan, dlatCOATreeView and others, while
        /// COATreeView_Frn resolves to COA.
        /// </summary>
        CoaTreeView = COATreeView,
        coaTreeView = COATreeView,
        COATreeViewDef = COATreeView,
        COATreeViewFRN = COATreeView,
        ftCOATreeView = COATreeView,
        mitopcoatreeview = COATreeView,
        tbStatement = COATreeView,
        tCOATreeView = COATreeView,
        coaTreeViewState = COATreeViewState,
        ftCOATreeViewState = COATreeViewState,
        coaView = COAView,
        ftCOAViewFrn = COAView,
        /// <summary>
        /// Consolidation and tzConsolidationClients resolve to ConsolidationClient (21).
        /// </summary>
        Consolidation = ConsolidationClient,
        tzConsolidationClients = ConsolidationClient,
        CostCenters = CostCenter,
        Costcenter = CostCenter,
        ftCostCenter = CostCenter,
        /// <summary>
        /// Project resolves to CostCenter (22), as do NA and the other cost-center spellings here.
        /// </summary>
        Project = CostCenter,
        tbCostCenter = CostCenter,
        tzABRKostenstelle = CostCenter,
        CostCenterCalculation = CostCenterMethod,
        CostCenterMethods = CostCenterMethod,
        tbCostCenterMethod = CostCenterMethod,
        /// <summary>
        /// COADetails, Counter and dlatCounterDetail resolve to CounterDetail (24).
        /// </summary>
        COADetails = CounterDetail,
        counterDetail = CounterDetail,
        ftCounterDetail = CounterDetail,
        tbCounterDetail = CounterDetail,
        Countries = Country,
        country = Country,
        tbCountry = Country,
        tblCountry = Country,
        tCountry = Country,
        tzCountry = Country,
        tzStammLand = Country,
        creditor = Creditor,
        krCreditors = Creditor,
        tblCreditor = Creditor,
        tCreditor = Creditor,
        /// <summary>
        /// Criteria is the only alias of CriteriaField (27).
        /// </summary>
        Criteria = CriteriaField,
        Currencies = Currency,
        currency = Currency,
        tblCurrency = Currency,
        tCurrency = Currency,
        /// <summary>
        /// CurrancyRate is spelled as callers use it and resolves to CurrencyRate (29) like
        /// CurRates and CurrRate.
        /// </summary>
        CurrancyRate = CurrencyRate,
        CurRates = CurrencyRate,
        CurrRate = CurrencyRate,
        tblCURRENCYRATE = CurrencyRate,
        tblCurrencyRate = CurrencyRate,
        DataViewReportLink = DataViewReport,
        DBINFO = DBInfo,
        defaults = DBInfo,
        ztDBInfo = DBInfo,
        /// <summary>
        /// CustSupp resolves to Debtor (33) only.
        /// </summary>
        CustSupp = Debtor,
        debtor = Debtor,
        moDebtors = Debtor,
        tblDebtor = Debtor,
        tDebtor = Debtor,
        tblDefaultText = DefaultText,
        dep = Depreciation,
        tblDepreciation = Depreciation,
        tDepreciation = Depreciation,
        // Name, unter dem die Datenansicht des Clients (015 TzDepreciationDVManager) die Tabelle beim Löschen nennt
        AccountingDepreciation = Depreciation,
        tblESRDetail = ESRDetail,
        FISCAL_YEAR = FiscalYear,
        fiscalYear = FiscalYear,
        FiscalYears = FiscalYear,
        ftFiscalYear = FiscalYear,
        Kernel_FiscalYear = FiscalYear,
        tblFiscalYear = FiscalYear,
        tzBGRJahr = FiscalYear,
        tzFiscalYear = FiscalYear,
        /// <summary>
        /// Every name from here through TzInvoice and tzInvoice resolves to Invoice (45).
        /// Invoice_Voucher resolves to Posting instead.
        /// </summary>
        BuhInvoice = Invoice,
        CInvoice = Invoice,
        DueInvoice = Invoice,
        FinI = Invoice,
        IncomingInvoice = Invoice,
        invoice = Invoice,
        Invoice_Invoice = Invoice,
        InvoiceOther = Invoice,
        Invoices = Invoice,
        INVOICES = Invoice,
        InvoiceTable = Invoice,
        tbInvoice = Invoice,
        tblINVOICE = Invoice,
        tblInvoice = Invoice,
        TzInvoice = Invoice,
        tzInvoice = Invoice,
        InvBalance = InvoiceBalance,
        InvoiceBalanceFrn = InvoiceBalance,
        tzInvoiceBalance = InvoiceBalance,
        /// <summary>
        /// IsDefault (47) collects more aliases than any other value, among them Config, Set,
        /// Cycle, invoiceReportFilter, tblCLIENT and ORIGINT_RW.
        /// </summary>
        CfgClient = IsDefault,
        ClientSetting = IsDefault,
        ClientSettings = IsDefault,
        CommonData = IsDefault,
        Config = IsDefault,
        Cycle = IsDefault,
        DefaultInfo = IsDefault,
        /// <summary>
        /// Defaults resolves to IsDefault (47), while defaults above resolves to DBInfo (32).
        /// </summary>
        Defaults = IsDefault,
        ftIsDefault = IsDefault,
        invoiceReportFilter = IsDefault,
        IsDefaultTable = IsDefault,
        Kernel_Client = IsDefault,
        Set = IsDefault,
        tbDefault = IsDefault,
        tbDefaultValues = IsDefault,
        tblCLIENT = IsDefault,
        tblDefault = IsDefault,
        TZCI = IsDefault,
        tzDefaultValue = IsDefault,
        tzHaupt = IsDefault,
        language = Language,
        tzLanguage = Language,
        /// <summary>
        /// NorRange is spelled as callers use it and resolves to NumRange (51).
        /// </summary>
        NorRange = NumRange,
        NumberRange = NumRange,
        NumRangeTable = NumRange,
        tblNUMERICRANGE = NumRange,
        tzNumberRange = NumRange,
        tzPartner = Partner,
        /// <summary>
        /// AddressSaleAccount resolves to Party (54).
        /// </summary>
        AddressSaleAccount = Party,
        Kernel_Party = Party,
        Parties = Party,
        party = Party,
        PartyTable = Party,
        tblParty = Party,
        tbParty = Party,
        tzParty = Party,
        /// <summary>
        /// PAYMENT and Payments resolve to Payment (55), and TB_PAYMENT joins them later.
        /// </summary>
        PAYMENT = Payment,
        Payments = Payment,
        PAYMENTORDER = PaymentOrder,
        PAYMENTORDERS = PaymentOrder,
        PAYMENTORDERDETAIL = PaymentOrderDetail,
        PAYMENTORDERDETAILS = PaymentOrderDetail,
        PAYMENTORDERTRANSACTION = PaymentOrderTransaction,
        PAYMENTORDERTRANSACTIONS = PaymentOrderTransaction,
        PAYMENTORDERINVOICE = PaymentOrderInvoice,
        PAYMENTORDERINVOICES = PaymentOrderInvoice,
        PAYMENTRUNS = PaymentRun,
        PaymentRuns = PaymentRun,
        /// <summary>
        /// PAYMENTRUNTRANSACTIONS resolves to PaymentRun (60), not to any payment-order value.
        /// </summary>
        PAYMENTRUNTRANSACTIONS = PaymentRun,
        PaymentsRun = PaymentRun,
        ObbenixPayMethod = PayMethod,
        Paymethod = PayMethod,
        tblPayMethod = PayMethod,
        tblPayMethodFrn = PayMethod,
        PaymentTerm = PayTerm,
        PayTerms = PayTerm,
        tblPayTerm = PayTerm,
        tbPayTerm = PayTerm,
        PaymentTermDetail = PayTermDetail,
        PayTermDet = PayTermDetail,
        PayTermDetails = PayTermDetail,
        btPayTypes = PayType,
        PaymentType = PayType,
        PayTypes = PayType,
        CPosting = Posting,
        ftPosting = Posting,
        /// <summary>
        /// Invoice_Voucher resolves to Posting (67), unlike Invoice_Invoice, which is Invoice.
        /// </summary>
        Invoice_Voucher = Posting,
        PaymentPosting = Posting,
        POSTING = Posting,
        posting = Posting,
        PostingFrn = Posting,
        Postings = Posting,
        tblPOSTING = Posting,
        tblPosting = Posting,
        tPosting = Posting,
        tzPosting = Posting,
        TzPosting = Posting,
        tzReminderDetail = ReminderDetail,
        /// <summary>
        /// ReportView and TZ_REPFRN resolve to Report (77), while TZ_REPORT resolves to
        /// ReportFilter (81).
        /// </summary>
        ReportView = Report,
        TZ_REPFRN = Report,
        CustomFilterStatements = ReportFilter,
        ReportFilterList = ReportFilter,
        TZ_REPORT = ReportFilter,
        reportTitle = ReportTitle,
        ReportTypeDefaultFormat = ReportType,
        repLanguages = RepLanguage,
        tRepLanguages = RepLanguage,
        REPORT_LANGUAGE = RepLanguage,
        tbTemplateSettings = TemplateSettings,
        tzTemplateSettings = TemplateSettings,
        /// <summary>
        /// Transaction (94) is reached through TZ_IVOUCHER, fyTransaction, Blg,
        /// ORIGINT_Buchungssatz and others.
        /// </summary>
        CTransaction = Transaction,
        fyTransaction = Transaction,
        tblTRANSACTION = Transaction,
        tbTransaction = Transaction,
        TRANSACTIONS = Transaction,
        Transactions = Transaction,
        TZ_IVOUCHER = Transaction,
        TzTransaction = Transaction,
        tzTransaction = Transaction,
        TzTransactionLink = TransactionLink,
        tzTransactionLink = TransactionLink,
        ObbenixUserAccount = UserAccount,
        /// <summary>
        /// Teams resolves to UserAccount (96), along with User, USERS and U_ACCT.
        /// </summary>
        Teams = UserAccount,
        tUserAccount = UserAccount,
        tzUsers = UserAccount,
        U_ACCT = UserAccount,
        User = UserAccount,
        USER_ACCOUNT = UserAccount,
        USERS = UserAccount,
        ztUserAccount = UserAccount,
        UserAccounts = UserAccount,
        /// <summary>
        /// AppLogin and HistUser resolve to UserClient (97).
        /// </summary>
        AppLogin = UserClient,
        HistUser = UserClient,
        tzUserClient = UserClient,
        tzUserClients = UserClient,
        User_Client = UserClient,
        UserClientFriend = UserClient,
        ztUserClient = UserClient,
        UserFiscalYearTable = UserFiscalYear,
        ObbenixUserGroup = UserGroup,
        User_Group = UserGroup,
        USRGroups = UserGroup,
        ztUserGroup = UserGroup,
        /// <summary>
        /// Every name from tVAT through VATView resolves to VAT (100).
        /// </summary>
        tVAT = VAT,
        Vat = VAT,
        VatCode = VAT,
        VATCode = VAT,
        /// <summary>
        /// VatRate here is 100, while VATRate is 105. These two names differ only in case but carry
        /// different values, so any name lookup must respect case.
        /// </summary>
        VatRate = VAT,
        VATRates = VAT,
        VatRates = VAT,
        VATView = VAT,
        /// <summary>
        /// VAT_GROUP resolves to VATGroupDetail (102), while TB_VAT_GROUP resolves to VATGroup
        /// (101).
        /// </summary>
        VAT_GROUP = VATGroupDetail,
        VAT_PERIOD = VATPeriod,
        VATPeriodDetail = VATPeriod,
        VATPeriodFRN = VATPeriod,
        VAT_RATE = VATRate,
        ZIP = ZipCode,
        /// <summary>
        /// NewClient aliases TemplateClient (110), one of the flagged members.
        /// </summary>
        NewClient = TemplateClient,
        Error = GenericError,
        ErrorProtocol = GenericError,
        /// <summary>
        /// tzWebUsers resolves to WebUser (115).
        /// </summary>
        tzWebUsers = WebUser,
        ztLocLanguageList = LocLanguage,

        #region Aliasnamen (015_PELVATOR ATM-Import)
        // Namen, unter denen die Importe von 015_PELVATOR (ATM-Konverter, Sesam-Migration) die Werte ansprechen
        Acc = Account,
        /// <summary>
        /// Plan resolves to COATreeView (18), not to COA.
        /// </summary>
        Plan = COATreeView,
        FCur = Currency,
        Tax = VAT,
        Zab = PayTerm,
        BAcc = BankAccount,
        Adr = Party,
        Kont = Person,
        PKd = Debtor,
        PKk = Creditor,
        OPk = Invoice,
        Bk = Posting,
        Blg = Transaction,
        Counter = CounterDetail,
        /// <summary>
        /// COATreeView_Frn resolves to COA (16), while COATreeViewFRN above resolves to COATreeView
        /// (18).
        /// </summary>
        COATreeView_Frn = COA,
        VatPeriod = VATPeriod,
        RegAccArea = AccountArea,
        Zahlungsweg = PayMethod,
        ORIGINT_Buchungssatz = Transaction,
        ORIGINT_Geschaeftsjahr = FiscalYear,
        Globus_MwStIFPeriode = VATPeriod,
        /// <summary>
        /// TAFImportSettings resolves to VAT (100) and VatDialog to VATPeriod (103).
        /// </summary>
        TAFImportSettings = VAT,
        VatDialog = VATPeriod,
        CoaTreeViewInfo = COA,
        /// <summary>
        /// ORIGINT_RW resolves to IsDefault (47).
        /// </summary>
        ORIGINT_RW = IsDefault,
        /// <summary>
        /// Each TB_ name resolves to the table of the same meaning listed in this block, for
        /// example TB_PAYMENT_RUN to PaymentRun (60).
        /// </summary>
        TB_CREDITOR = Creditor,
        TB_DEBTOR = Debtor,
        TB_INVOICE = Invoice,
        TB_PARTY = Party,
        TB_PAYMENT = Payment,
        TB_PAYMENT_RUN = PaymentRun,
        TB_PAY_METHOD = PayMethod,
        TB_PERSON = Person,
        TB_POSTING = Posting,
        TB_TRANSACTION = Transaction,
        TB_VAT = VAT,
        /// <summary>
        /// TB_VAT_GROUP resolves to VATGroup (101), TB_VAT_GROUP_DETAIL to VATGroupDetail (102),
        /// and TB_VAT_PERIOD_GROUP to VATPeriodGroup (104).
        /// </summary>
        TB_VAT_GROUP = VATGroup,
        TB_VAT_GROUP_DETAIL = VATGroupDetail,
        TB_VAT_PERIOD = VATPeriod,
        TB_VAT_PERIOD_GROUP = VATPeriodGroup,
        TB_VAT_RATE = VATRate,
        dlatCOATreeView = COATreeView,
        dlatCounterDetail = CounterDetail,
        /// <summary>
        /// t077AccountArea resolves to AccountArea (2).
        /// </summary>
        t077AccountArea = AccountArea,
        #endregion
        // Name, unter dem das Hauptfenster (015) die zuletzt geöffneten Mandanten (Zeilen von UserClient) liest
        UserGlobalClients = UserClient,
        // Name, unter dem 026 TzFormRights die Benutzergruppen liest und schreibt
        USER_GROUP = UserGroup,
        // Name der Mandanteneigenschaften (015 TzFormClientDetail)
        MANDALINK = MandaLink,
        // Texte eines Berichts (Kopf-/Fusszeilen, je Mandant oder für alle: clientFID -1) im Fusszeilen-Dialog (015 TzFormReportFooter)
        FixedReports = ReportString,
        // Namen der Bankverbindung (015 PublicSettingsHelper, BankCommunicator)
        bankaccount = BankAccount,
        /// <summary>
        /// tbBankConnectionSettings resolves to BankConnectionSettings (10).
        /// </summary>
        tbBankConnectionSettings = BankConnectionSettings,

        // Namen aus den Stammdaten-Listen und dem Parteifenster (015)
        PartyPerson = Person,
        /// <summary>
        /// The short names cns, cnq, dors and cors resolve to Party, Person, Debtor and Creditor
        /// respectively.
        /// </summary>
        cns = Party,
        cnq = Person,
        dors = Debtor,
        cors = Creditor,
        /// <summary>
        /// NumRangeType resolves to FiscalYear (38), not to NumRange (51).
        /// </summary>
        NumRangeType = FiscalYear,
        ResBankAccountType = BankAccountType,
        cc = Currency,
        cp = PayTerm,
        co = Country,
        LP = Language,
        ZU = ZipCode,
        dy = PayType,
        /// <summary>
        /// sn resolves to Bank (7), and cc, cp, co, LP, ZU and dy resolve to Currency, PayTerm,
        /// Country, Language, ZipCode and PayType.
        /// </summary>
        sn = Bank,
        // Namen der wiederkehrenden Buchung (015 TzRecurrentTransactionEditor)
        tIsDefault = IsDefault,
        // Namen der Belegarten des Buchungsfensters (015 ObbenixTransactionType): Tabellen des Rechnungs- und Zahlungsspeichers
        Customers = Debtor,
        /// <summary>
        /// Suppliers resolves to Creditor (26) and Customers to Debtor (33).
        /// </summary>
        Suppliers = Creditor,
        /// <summary>
        /// TransactionPrototypes resolves to Template (91).
        /// </summary>
        TransactionPrototypes = Template,
        // Namen, unter denen das Buchungsmodell der Belegmasken (015 PelvaTor.Features.Transactions) die Werte verwendet (Währungen, MWST-Codes mit Satz, leere Kostenstelle)
        FRNCurrency = Currency,
        /// <summary>
        /// VATPostings resolves to VAT (100), not to Posting.
        /// </summary>
        VATPostings = VAT,
        /// <summary>
        /// NA resolves to CostCenter (22).
        /// </summary>
        NA = CostCenter,
        // Name, unter dem die Beam-Einstellungen (015 TzFormBeamSettings) die Vorlagen (TemplateSettings) schreiben
        Templates = TemplateSettings,
        // Tabelle der Textsymbole eines Berichts (die aufgelösten Berichtstexte, TzDSStringBuilder.GetParsedStringDataTable) in der Vorschau (015 TzReportSeparateWindow)
        Symbol = ReportString,
        // Tabellennamen der Sage-Migration (015 Target-Mapper: Kontenplan, Konten, Zahlungsbedingungen)
        latCOA = COA,
        /// <summary>
        /// latAccount resolves to Account (1) and latCOA to COA (16).
        /// </summary>
        latAccount = Account,
        /// <summary>
        /// Payterm resolves to PayTerm (62). The semicolon after the enum's closing brace is
        /// permitted and has no effect.
        /// </summary>
        Payterm = PayTerm,
    };
}
