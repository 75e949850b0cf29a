-- Obbenix: Skript einer neuen Firmendatenbank (TzSQLManager.CreateDradeRen, ZenveRa.Properties.Resources.Obbenix).
-- Je TzTable-Tabelle eine Tabelle; die Spalten aus ihrem [TzSetupTable]-Filter-Enum ([TzField]) nach den Regeln von
-- TzDBManager.GetCreationFieldString (int, nvarchar(n)/ntext, bit, datetime, numeric(19,4) bzw. (15,6) für "rate",
-- uniqueidentifier); der Schlüssel der Tabelle (TzTableSettings) ist IDENTITY. Dazu die Spalten, die 009s EF-Modell
-- (ObbenixContext) liest. Danach die Datenbankversion (DBInfo), die Zeilen der Systemtabellen aus den Enums des Codes
-- und die Vorgabe-Benutzergruppe und der -Benutzer (ohne withUser schneidet CreateDradeRen sie heraus).
CREATE TABLE [dbo].[Account] (
	[accountID] int IDENTITY(1,1) NOT NULL,
	[accTypeFID] int NULL,
	[currencyFID] int NULL,
	[vatFID] int NULL,
	[costCenterFID] int NULL,
	[coaTreeViewFID] int NULL,
	[isMoneyAcc] [bit] NULL,
	[noAccDetails] [bit] NULL,
	[isCcRequired] [bit] NULL,
	[noZeroPrint] [bit] NULL,
	[noDirectPosting] [bit] NULL,
	[isInactiv] [bit] NULL,
	[startingBalance] [numeric](19, 4) NULL,
	[startingBalanceFC] [numeric](19, 4) NULL,
	[inclInValuation] [bit] NULL,
	[syncTemplate] [nvarchar](512) NULL,
	CONSTRAINT [PK_Account] PRIMARY KEY ([accountID])
)
GO
CREATE TABLE [dbo].[AccountArea] (
	[accAreaID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[name] [nvarchar](30) NULL,
	[balanceOrNominal] [bit] NULL,
	CONSTRAINT [PK_AccountArea] PRIMARY KEY ([accAreaID])
)
GO
CREATE TABLE [dbo].[AccountType] (
	[accTypeID] int IDENTITY(1,1) NOT NULL,
	[name] [nvarchar](22) NULL,
	CONSTRAINT [PK_AccountType] PRIMARY KEY ([accTypeID])
)
GO
CREATE TABLE [dbo].[Assignment] (
	[assignmentID] int IDENTITY(1,1) NOT NULL,
	[coaTreeViewFID] int NULL,
	[liquidityGroupFID] int NULL,
	[depreciationFID] int NULL,
	[capitalPartnerFID] int NULL,
	[privatePartnerFID] int NULL,
	[interestFID] int NULL,
	CONSTRAINT [PK_Assignment] PRIMARY KEY ([assignmentID])
)
GO
CREATE TABLE [dbo].[AutoText] (
	[autoTextID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[name] [nvarchar](20) NULL,
	[text] [nvarchar](64) NULL,
	CONSTRAINT [PK_AutoText] PRIMARY KEY ([autoTextID])
)
GO
CREATE TABLE [dbo].[Balance] (
	[balanceID] int IDENTITY(1,1) NOT NULL,
	[fiscalYearFID] int NULL,
	[accountFID] int NULL,
	[amountDebit] [numeric](19, 4) NULL,
	[amountCredit] [numeric](19, 4) NULL,
	[resultCFDebitAmount] [numeric](19, 4) NULL,
	[resultCFCreditAmount] [numeric](19, 4) NULL,
	[amountDebitFC] [numeric](19, 4) NULL,
	[amountCreditFC] [numeric](19, 4) NULL,
	[numDebit] int NULL,
	[numCredit] int NULL,
	CONSTRAINT [PK_Balance] PRIMARY KEY ([balanceID])
)
GO
CREATE TABLE [dbo].[Bank] (
	[bankID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[code] [nvarchar](12) NULL,
	[name] [nvarchar](64) NULL,
	[address] [nvarchar](64) NULL,
	[postAddress] [nvarchar](64) NULL,
	[city] [nvarchar](64) NULL,
	[bankPC] [nvarchar](22) NULL,
	[swift] [nvarchar](12) NULL,
	[zipCode] [nvarchar](22) NULL,
	[countryFID] int NULL,
	CONSTRAINT [PK_Bank] PRIMARY KEY ([bankID])
)
GO
CREATE TABLE [dbo].[BankAccount] (
	[bankAccountID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[accountFID] int NULL,
	[bankFID] int NULL,
	[bankConnectionSettingsFID] int NULL,
	[bankAccountTypeFID] int NULL,
	[accountNum] [nvarchar](36) NULL,
	[name] [nvarchar](52) NULL,
	[iban] [nvarchar](36) NULL,
	[altIban] [nvarchar](36) NULL,
	[creditLine] [numeric](19, 4) NULL,
	[isInactive] [bit] NULL,
	[esrPartyNum] [nvarchar](9) NULL,
	[senderID] [nvarchar](35) NULL,
	[publicSettings] [ntext] NULL,
	CONSTRAINT [PK_BankAccount] PRIMARY KEY ([bankAccountID])
)
GO
CREATE TABLE [dbo].[BankAccountType] (
	[bankAccountTypeID] int IDENTITY(1,1) NOT NULL,
	[name] [nvarchar](30) NULL,
	CONSTRAINT [PK_BankAccountType] PRIMARY KEY ([bankAccountTypeID])
)
GO
CREATE TABLE [dbo].[BankConnectionSettings] (
	[bankConnectionSettingsID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[name] [nvarchar](64) NULL,
	[description] [nvarchar](512) NULL,
	[settings] [ntext] NULL,
	[automationSettings] [ntext] NULL,
	CONSTRAINT [PK_BankConnectionSettings] PRIMARY KEY ([bankConnectionSettingsID])
)
GO
CREATE TABLE [dbo].[BankLink] (
	[bankLinkID] int IDENTITY(1,1) NOT NULL,
	[transactionFID] [uniqueidentifier] NULL,
	[entryID] [nvarchar](35) NULL,
	CONSTRAINT [PK_BankLink] PRIMARY KEY ([bankLinkID])
)
GO
CREATE TABLE [dbo].[Budget] (
	[budgetID] int IDENTITY(1,1) NOT NULL,
	[fiscalYearFID] int NULL,
	[name] [nvarchar](24) NULL,
	[comment] [nvarchar](64) NULL,
	CONSTRAINT [PK_Budget] PRIMARY KEY ([budgetID])
)
GO
CREATE TABLE [dbo].[BudgetPeriod] (
	[budgetPeriodID] int IDENTITY(1,1) NOT NULL,
	[accountFID] int NULL,
	[costCenterFID] int NULL,
	[budgetFID] int NULL,
	[periodDate] [datetime] NULL,
	[amount] [numeric](19, 4) NULL,
	CONSTRAINT [PK_BudgetPeriod] PRIMARY KEY ([budgetPeriodID])
)
GO
CREATE TABLE [dbo].[CamtReport] (
	[camtReportID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[type] int NULL,
	[iban] [nvarchar](34) NULL,
	[accNumber] [nvarchar](50) NULL,
	[dateFrom] [datetime] NULL,
	[dateUntil] [datetime] NULL,
	[ClientId] int NULL,
	[BankAccountNumber] [nvarchar](max) NULL,
	[AltIban] [nvarchar](max) NULL,
	[FileId] [nvarchar](max) NULL,
	[Processed] [bit] NULL,
	CONSTRAINT [PK_CamtReport] PRIMARY KEY ([camtReportID])
)
GO
CREATE TABLE [dbo].[Client] (
	[clientID] int IDENTITY(1,1) NOT NULL,
	[name] [nvarchar](100) NULL,
	[code] [nvarchar](10) NULL,
	[GUID] [uniqueidentifier] NULL,
	[version] [ntext] NULL,
	[street] [nvarchar](100) NULL,
	[zip] [nvarchar](10) NULL,
	[city] [nvarchar](50) NULL,
	[telephone] [nvarchar](50) NULL,
	[person] [nvarchar](100) NULL,
	[remarks] [nvarchar](255) NULL,
	[vatNumber] [nvarchar](50) NULL,
	[vatRequired] [bit] NULL,
	[vatSimplefied] [bit] NULL,
	[vatPaymentBased] [bit] NULL,
	[vatAgreed] [bit] NULL,
	[vatNonStopPayment] [bit] NULL,
	[vatTaxIn] [bit] NULL,
	[vatTaxInEU] [bit] NULL,
	[isVATSwissRounded] [bit] NULL,
	[isKCSwissRounded] [bit] NULL,
	[isDiscountSwissRounded] [bit] NULL,
	[keyCurrDecimals] [bit] NULL,
	[isTemplate] [bit] NULL,
	[userFID] int NULL,
	[lastTimestamp] [datetime] NULL,
	[backupTS] [datetime] NULL,
	[modifyDate] [datetime] NULL,
	[creationDate] [datetime] NULL,
	[dmsType] int NULL,
	[dmsProvider] int NULL,
	[xmlBackupState] int NULL,
	[verificationVersion] [ntext] NULL,
	[buildNumber] [nvarchar](50) NULL,
	[passKey] [nvarchar](255) NULL,
	[usePassInAPI] [bit] NULL,
	[tag] [nvarchar](255) NULL,
	[showAllLastTransaction] [bit] NULL,
	[incSalesInvFreeNum] [bit] NULL,
	[incPurchaseInvFreeNum] [bit] NULL,
	[autoCreateCCPosting] [bit] NULL,
	[allowBookClosedFY] [bit] NULL,
	[isDebtorsMonitoring] [bit] NULL,
	[isCreditorsMonitoring] [bit] NULL,
	[masterPassHash] [nvarchar](max) NULL,
	[isInvoiceAuthorized] [bit] NULL,
	CONSTRAINT [PK_Client] PRIMARY KEY ([clientID])
)
GO
CREATE TABLE [dbo].[COA] (
	[coaID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[name] [nvarchar](50) NULL,
	[isMaster] [bit] NULL,
	[creationDate] [datetime] NULL,
	CONSTRAINT [PK_COA] PRIMARY KEY ([coaID])
)
GO
CREATE TABLE [dbo].[COAGridColumn] (
	[coaGridColumnID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[fiscalYearFID] int NULL,
	[budgetFID] int NULL,
	[columnType] int NULL,
	[columnOrder] int NULL,
	[isPreviousYear] [bit] NULL,
	[isBalanceCF] [bit] NULL,
	[isPercentage] [bit] NULL,
	[dateFrom] [datetime] NULL,
	[dateUntil] [datetime] NULL,
	[dateFromJoker] [nvarchar](64) NULL,
	[dateUntilJoker] [nvarchar](64) NULL,
	[value] [ntext] NULL,
	[balanceTitle] [ntext] NULL,
	[nominalTitle] [ntext] NULL,
	[columnName] [ntext] NULL,
	CONSTRAINT [PK_COAGridColumn] PRIMARY KEY ([coaGridColumnID])
)
GO
CREATE TABLE [dbo].[COATreeView] (
	[coaTreeViewID] int IDENTITY(1,1) NOT NULL,
	[coaFID] int NULL,
	[accAreaFID] int NULL,
	[accountFID] int NULL,
	[parentID] int NULL,
	[groupID] int NULL,
	[compareFID] int NULL,
	[type] [tinyint] NULL,
	[linesBefore] int NULL,
	[code] [nvarchar](22) NULL,
	[name] [nvarchar](255) NULL,
	[name2] [nvarchar](255) NULL,
	[remarks] [nvarchar](256) NULL,
	[name2usage] [bit] NULL,
	[isInvisible] [bit] NULL,
	[pageBefore] [bit] NULL,
	[isCredit] [bit] NULL,
	[noAccBalance] [bit] NULL,
	[userFID] int NULL,
	[modifyDate] [datetime] NULL,
	CONSTRAINT [PK_COATreeView] PRIMARY KEY ([coaTreeViewID])
)
GO
CREATE TABLE [dbo].[COATreeViewState] (
	[coaStateID] int IDENTITY(1,1) NOT NULL,
	[coaTreeViewFID] int NULL,
	[coaViewFID] int NULL,
	[isExpanded] [bit] NULL,
	CONSTRAINT [PK_COATreeViewState] PRIMARY KEY ([coaStateID])
)
GO
CREATE TABLE [dbo].[COAView] (
	[coaViewID] int IDENTITY(1,1) NOT NULL,
	[coaFID] int NULL,
	[name] [nvarchar](100) NULL,
	CONSTRAINT [PK_COAView] PRIMARY KEY ([coaViewID])
)
GO
CREATE TABLE [dbo].[ConsolidationClient] (
	[consolidationClientID] int IDENTITY(1,1) NOT NULL,
	[masterClientGUID] [uniqueidentifier] NULL,
	[childClientGUID] [uniqueidentifier] NULL,
	CONSTRAINT [PK_ConsolidationClient] PRIMARY KEY ([consolidationClientID])
)
GO
CREATE TABLE [dbo].[CostCenter] (
	[costcenterID] int IDENTITY(1,1) NOT NULL,
	[code] [nvarchar](16) NULL,
	[name] [nvarchar](64) NULL,
	[comment] [nvarchar](128) NULL,
	[userFID] int NULL,
	[modifyDate] [datetime] NULL,
	[isProject] [bit] NULL,
	[startDate] [datetime] NULL,
	[endDate] [datetime] NULL,
	[isInactive] [bit] NULL,
	[groupFID] int NULL,
	[parentFID] int NULL,
	[isGroup] [bit] NULL,
	[clientFID] int NULL,
	CONSTRAINT [PK_CostCenter] PRIMARY KEY ([costcenterID])
)
GO
CREATE TABLE [dbo].[CostCenterMethod] (
	[costCenterMethodID] int IDENTITY(1,1) NOT NULL,
	[costCenterMasterFID] int NULL,
	[costCenterChildFID] int NULL,
	[percentage] [numeric](19, 4) NULL,
	CONSTRAINT [PK_CostCenterMethod] PRIMARY KEY ([costCenterMethodID])
)
GO
CREATE TABLE [dbo].[CounterDetail] (
	[counterDetID] int IDENTITY(1,1) NOT NULL,
	[counterFID] int NULL,
	[coaTreeViewFID] int NULL,
	[state] [bit] NULL,
	CONSTRAINT [PK_CounterDetail] PRIMARY KEY ([counterDetID])
)
GO
CREATE TABLE [dbo].[Country] (
	[countryID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[code] [nvarchar](3) NULL,
	[name] [nvarchar](30) NULL,
	CONSTRAINT [PK_Country] PRIMARY KEY ([countryID])
)
GO
CREATE TABLE [dbo].[Creditor] (
	[creditorID] int IDENTITY(1,1) NOT NULL,
	[partyFID] int NULL,
	[accountFID] int NULL,
	[payTermFID] int NULL,
	[payMethodFID] int NULL,
	[creditLine] [numeric](19, 4) NULL,
	[isInactiv] [bit] NULL,
	[vatNumber] [nvarchar](20) NULL,
	[ourCustomerNum] [nvarchar](20) NULL,
	[freeCode] [nvarchar](13) NULL,
	[userFID] int NULL,
	[modifyDate] [datetime] NULL,
	[noDefaultVAT] [bit] NULL,
	[noPaymentRun] [bit] NULL,
	[billerID] [nvarchar](20) NULL,
	CONSTRAINT [PK_Creditor] PRIMARY KEY ([creditorID])
)
GO
CREATE TABLE [dbo].[CriteriaField] (
	[criteriaFieldID] [uniqueidentifier] NOT NULL,
	[dataViewFID] [uniqueidentifier] NULL,
	[fiscalYearFID] int NULL,
	[clientFID] int NULL,
	[itemFID] int NULL,
	[firstValue] [nvarchar](256) NULL,
	[lastValue] [nvarchar](256) NULL,
	[singleValue] [nvarchar](256) NULL,
	[isEqual] [bit] NULL,
	[isInverted] [bit] NULL,
	[isEmpty] [bit] NULL,
	CONSTRAINT [PK_CriteriaField] PRIMARY KEY ([criteriaFieldID])
)
GO
CREATE TABLE [dbo].[Currency] (
	[currencyID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[profitAccountFID] int NULL,
	[lossAccountFID] int NULL,
	[isoCode] [nvarchar](3) NULL,
	[symbol] [nvarchar](5) NULL,
	[name] [nvarchar](50) NULL,
	[rate] [numeric](15, 6) NULL,
	[unit] [numeric](19, 4) NULL,
	CONSTRAINT [PK_Currency] PRIMARY KEY ([currencyID])
)
GO
CREATE TABLE [dbo].[CurrencyRate] (
	[currencyRateID] int IDENTITY(1,1) NOT NULL,
	[currencyFID] int NULL,
	[dateFrom] [datetime] NULL,
	[rate] [numeric](15, 6) NULL,
	[userFID] int NULL,
	[modifyDate] [datetime] NULL,
	CONSTRAINT [PK_CurrencyRate] PRIMARY KEY ([currencyRateID])
)
GO
CREATE TABLE [dbo].[DataView] (
	[dataViewID] [uniqueidentifier] NOT NULL,
	[userFID] int NULL,
	[clientFID] int NULL,
	[dataViewEnumFID] int NULL,
	[name] [nvarchar](32) NULL,
	[comment] [nvarchar](128) NULL,
	[topValue] int NULL,
	[isDefault] [bit] NULL,
	[state] int NULL,
	[useImmediate] [bit] NULL,
	CONSTRAINT [PK_DataView] PRIMARY KEY ([dataViewID])
)
GO
CREATE TABLE [dbo].[DataViewReport] (
	[dataViewReportID] [uniqueidentifier] NOT NULL,
	[userFID] int NULL,
	[clientFID] int NULL,
	[dataViewEnumFID] int NULL,
	[reportBodyFID] int NULL,
	CONSTRAINT [PK_DataViewReport] PRIMARY KEY ([dataViewReportID])
)
GO
CREATE TABLE [dbo].[DBInfo] (
	[dbInfoID] [uniqueidentifier] NOT NULL,
	[product] [nvarchar](32) NULL,
	[dbVersion] [nvarchar](128) NULL,
	[reportVersion] [nvarchar](128) NULL,
	[reportTreeConfig] [ntext] NULL,
	[data] [ntext] NULL,
	CONSTRAINT [PK_DBInfo] PRIMARY KEY ([dbInfoID])
)
GO
CREATE TABLE [dbo].[Debtor] (
	[debtorID] int IDENTITY(1,1) NOT NULL,
	[partyFID] int NULL,
	[accountFID] int NULL,
	[payTermFID] int NULL,
	[payMethodFID] int NULL,
	[creditLine] [numeric](19, 4) NULL,
	[freeCode] [nvarchar](13) NULL,
	[noReminders] [bit] NULL,
	[noRemindersFee] [bit] NULL,
	[isInactiv] [bit] NULL,
	[maxReminderLevel] int NULL,
	[userFID] int NULL,
	[modifyDate] [datetime] NULL,
	CONSTRAINT [PK_Debtor] PRIMARY KEY ([debtorID])
)
GO
CREATE TABLE [dbo].[DefaultText] (
	[defaultTextID] [uniqueidentifier] NOT NULL,
	[clientFID] int NULL,
	[jokerTypeFID] int NULL,
	[textIndex] int NULL,
	[text] [nvarchar](64) NULL,
	CONSTRAINT [PK_DefaultText] PRIMARY KEY ([defaultTextID])
)
GO
CREATE TABLE [dbo].[Depreciation] (
	[depreciationID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[name] [nvarchar](22) NULL,
	[rate] [numeric](15, 6) NULL,
	CONSTRAINT [PK_Depreciation] PRIMARY KEY ([depreciationID])
)
GO
CREATE TABLE [dbo].[ESRDetail] (
	[esrDetailID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[partyNumIndex] int NULL,
	[partyNumLength] int NULL,
	[invoiceNumIndex] int NULL,
	[invoiceNumLength] int NULL,
	[useReferenceNumber] [bit] NULL,
	[useInvoiceFreeNumber] [bit] NULL,
	[usePartyFreeNumber] [bit] NULL,
	[discountToleranceAmount] [numeric](19, 4) NULL,
	[writeOffToleranceAmount] [numeric](19, 4) NULL,
	[trimPartyFreeNumber] [bit] NULL,
	[trimInvoiceFreeNumber] [bit] NULL,
	[toleranceDays] int NULL,
	CONSTRAINT [PK_ESRDetail] PRIMARY KEY ([esrDetailID])
)
GO
CREATE TABLE [dbo].[Files] (
	[id] [ntext] NOT NULL,
	[content] [varbinary](max) NULL,
	CONSTRAINT [PK_Files] PRIMARY KEY ([id])
)
GO
CREATE TABLE [dbo].[FiscalYear] (
	[fiscalYearID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[defDocumentNumberFID] int NULL,
	[defValuationDate] [datetime] NULL,
	[defUseDailyRates] [bit] NULL,
	[defBudgetFID] int NULL,
	[resultAccountFID] int NULL,
	[name] [nvarchar](24) NULL,
	[dateFrom] [datetime] NULL,
	[dateUntil] [datetime] NULL,
	[docdateFrom] [datetime] NULL,
	[docdateUntil] [datetime] NULL,
	[closedFlag] [bit] NULL,
	[userFID] int NULL,
	[modifyDate] [datetime] NULL,
	[yearStart] int NULL,
	CONSTRAINT [PK_FiscalYear] PRIMARY KEY ([fiscalYearID])
)
GO
CREATE TABLE [dbo].[FRFormulaItem] (
	[frFormulaItemID] int IDENTITY(1,1) NOT NULL,
	[frTreeViewFID] int NULL,
	[formulaString] [ntext] NULL,
	[formulaType] int NULL,
	[isDebit] [bit] NULL,
	CONSTRAINT [PK_FRFormulaItem] PRIMARY KEY ([frFormulaItemID])
)
GO
CREATE TABLE [dbo].[FRGroupItem] (
	[frGroupItemID] int IDENTITY(1,1) NOT NULL,
	[frTreeViewFID] int NULL,
	[isFound] [bit] NULL,
	[increase] [nvarchar](256) NULL,
	[decrease] [nvarchar](256) NULL,
	[openingBalance] [nvarchar](256) NULL,
	[closingBalance] [nvarchar](256) NULL,
	[total] [nvarchar](256) NULL,
	[changeOfFounds] [nvarchar](256) NULL,
	CONSTRAINT [PK_FRGroupItem] PRIMARY KEY ([frGroupItemID])
)
GO
CREATE TABLE [dbo].[FRTree] (
	[frTreeID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[treeOrder] int NULL,
	[name] [nvarchar](128) NULL,
	[description] [nvarchar](256) NULL,
	[treeType] int NULL,
	CONSTRAINT [PK_FRTree] PRIMARY KEY ([frTreeID])
)
GO
CREATE TABLE [dbo].[FRTreeView] (
	[frTreeViewID] int IDENTITY(1,1) NOT NULL,
	[frTreeFID] int NULL,
	[parentItemFID] int NULL,
	[itemOrder] int NULL,
	[name] [nvarchar](128) NULL,
	[description] [nvarchar](256) NULL,
	[itemType] int NULL,
	[isExapnded] [bit] NULL,
	CONSTRAINT [PK_FRTreeView] PRIMARY KEY ([frTreeViewID])
)
GO
CREATE TABLE [dbo].[Interest] (
	[interestID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[name] [nvarchar](22) NULL,
	CONSTRAINT [PK_Interest] PRIMARY KEY ([interestID])
)
GO
CREATE TABLE [dbo].[InterestRate] (
	[interestRateID] int IDENTITY(1,1) NOT NULL,
	[interestFID] int NULL,
	[debitInterest] [numeric](19, 4) NULL,
	[creditInterest] [numeric](19, 4) NULL,
	[fromDate] [datetime] NULL,
	CONSTRAINT [PK_InterestRate] PRIMARY KEY ([interestRateID])
)
GO
CREATE TABLE [dbo].[Invoice] (
	[invoiceID] [uniqueidentifier] NOT NULL,
	[clientFID] int NULL,
	[partyFID] int NULL,
	[personRoleFID] int NULL,
	[payTermFID] int NULL,
	[payMethodFID] int NULL,
	[vatFID] int NULL,
	[authorizerFID] int NULL,
	[invoiceNum] int NULL,
	[freeInvoiceNum] [nvarchar](64) NULL,
	[reminderLevel] int NULL,
	[payslipCode] [nvarchar](64) NULL,
	[text] [nvarchar](255) NULL,
	[invoiceDate] [datetime] NULL,
	[dueDate] [datetime] NULL,
	[totalAmount] [numeric](19, 4) NULL,
	[totalAmountFC] [numeric](19, 4) NULL,
	[exchangeRate] [numeric](15, 6) NULL,
	[noReminders] [bit] NULL,
	[isAuthorized] [bit] NULL,
	[modifyDate] [datetime] NULL,
	[creationDate] [datetime] NULL,
	[userFID] int NULL,
	[creatorFID] int NULL,
	[barCode] [nvarchar](64) NULL,
	[paymentAccountFID] int NULL,
	[isDeleted] [bit] NULL,
	[hasDocument] [bit] NULL,
	[remarks] [nvarchar](255) NULL,
	CONSTRAINT [PK_Invoice] PRIMARY KEY ([invoiceID])
)
GO
CREATE TABLE [dbo].[InvoiceBalance] (
	[invoiceBalanceID] [uniqueidentifier] NOT NULL,
	[invoiceFID] [uniqueidentifier] NULL,
	[fiscalYearFID] int NULL,
	[debitAmount] [numeric](19, 4) NULL,
	[creditAmount] [numeric](19, 4) NULL,
	[notConfirmedDebitAmount] [numeric](19, 4) NULL,
	[notConfirmedCreditAmount] [numeric](19, 4) NULL,
	[debitAmountFC] [numeric](19, 4) NULL,
	[creditAmountFC] [numeric](19, 4) NULL,
	[notConfirmedDebitAmountFC] [numeric](19, 4) NULL,
	[notConfirmedCreditAmountFC] [numeric](19, 4) NULL,
	[transactionFID] [uniqueidentifier] NULL,
	CONSTRAINT [PK_InvoiceBalance] PRIMARY KEY ([invoiceBalanceID])
)
GO
CREATE TABLE [dbo].[IsDefault] (
	[defaultID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[defCountryFID] int NULL,
	[defCurrencyFID] int NULL,
	[defLanguageFID] int NULL,
	[defBankAccountFID] int NULL,
	[defDebitPaymentTypeFID] int NULL,
	[defCreditPaymentTypeFID] int NULL,
	[defDebtorPaymentTermFID] int NULL,
	[defCreditorPaymentTermFID] int NULL,
	[defDebtorDiscountAccountFID] int NULL,
	[defCreditorDiscountAccountFID] int NULL,
	[defDebtorWriteOffAccountFID] int NULL,
	[defCreditorWriteOffAccountFID] int NULL,
	[defFeeAccountFID] int NULL,
	[defDebtorAccountFID] int NULL,
	[defCreditorAccountFID] int NULL,
	[defBudgetPeriodFID] int NULL,
	[defAutoDiscountAmount] [numeric](19, 4) NULL,
	[defNoReminderAmount] [numeric](19, 4) NULL,
	[currPartyNum] int NULL,
	[currPurchaseInvoiceNum] int NULL,
	[currSalesInvoiceNum] int NULL,
	[currReminderNum] int NULL,
	[clientConfig] [varbinary](max) NULL,
	[defAccrualAccountFID] int NULL,
	[defDeferralAccountFID] int NULL,
	[defRecurrentDateFrom] [datetime] NULL,
	[defRecurrentDateUntil] [datetime] NULL,
	[inclAddressInReport] [bit] NULL,
	[defRepLanguageFID] int NULL,
	[isLeftPosition] [bit] NULL,
	[useDebtorFreePartyNum] [bit] NULL,
	[useDebtorFreeInvoiceNum] [bit] NULL,
	[useCreditorFreePartyNum] [bit] NULL,
	[useCreditorFreeInvoiceNum] [bit] NULL,
	[defPartyCountryFID] int NULL,
	[defPartyLanguageFID] int NULL,
	[inclSenderAddressIR] [bit] NULL,
	[isLeftPositionIR] [bit] NULL,
	[isVATIncludedIR] [bit] NULL,
	[useVATIR] [bit] NULL,
	[useTotalRow1IR] [bit] NULL,
	[currSalesInvoiceFreeNum] [nvarchar](64) NULL,
	[currPurchaseInvoiceFreeNum] [nvarchar](64) NULL,
	[updateRate] [bit] NULL,
	[controlMDISO] [bit] NULL,
	[autoDiscountCreditNote] [bit] NULL,
	[defRoundDifferenceAccountFID] int NULL,
	[defShippingAccountFID] int NULL,
	[defChargeAccountFID] int NULL,
	[defDiscountAccountFID] int NULL,
	[defDebtorPartyFID] int NULL,
	[defCashAccountFID] int NULL,
	[defCostAccountFID] int NULL,
	[defRevenueAccountFID] int NULL,
	CONSTRAINT [PK_IsDefault] PRIMARY KEY ([defaultID])
)
GO
CREATE TABLE [dbo].[Language] (
	[languageID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[code] [nvarchar](3) NULL,
	[name] [nvarchar](35) NULL,
	CONSTRAINT [PK_Language] PRIMARY KEY ([languageID])
)
GO
CREATE TABLE [dbo].[LiquidityGroupType] (
	[liquidityGroupTypeID] int IDENTITY(1,1) NOT NULL,
	[name] [nvarchar](32) NULL,
	CONSTRAINT [PK_LiquidityGroupType] PRIMARY KEY ([liquidityGroupTypeID])
)
GO
CREATE TABLE [dbo].[MandaLink] (
	[mandaLinkID] [uniqueidentifier] NOT NULL,
	[clientFID] int NULL,
	[lockDocDate] [datetime] NULL,
	[lockModifyDate] [datetime] NULL,
	CONSTRAINT [PK_MandaLink] PRIMARY KEY ([mandaLinkID])
)
GO
CREATE TABLE [dbo].[NumRange] (
	[numRangeID] int IDENTITY(1,1) NOT NULL,
	[fiscalYearFID] int NULL,
	[code] [nvarchar](16) NULL,
	[name] [nvarchar](48) NULL,
	[startNum] int NULL,
	[currNum] int NULL,
	CONSTRAINT [PK_NumRange] PRIMARY KEY ([numRangeID])
)
GO
CREATE TABLE [dbo].[OrderField] (
	[orderFieldID] [uniqueidentifier] NOT NULL,
	[dataViewEnumFID] int NULL,
	[userFID] int NULL,
	[clientFID] int NULL,
	[itemFID] int NULL,
	[isASC] [bit] NULL,
	[isOrdered] [bit] NULL,
	[dataViewFID] [uniqueidentifier] NULL,
	CONSTRAINT [PK_OrderField] PRIMARY KEY ([orderFieldID])
)
GO
CREATE TABLE [dbo].[Partner] (
	[partnerID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[name] [nvarchar](22) NULL,
	[description] [nvarchar](50) NULL,
	[participation] [numeric](19, 4) NULL,
	[partType] int NULL,
	CONSTRAINT [PK_Partner] PRIMARY KEY ([partnerID])
)
GO
CREATE TABLE [dbo].[Party] (
	[partyID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[languageFID] int NULL,
	[countryFID] int NULL,
	[partyNum] int NULL,
	[isPrivate] [bit] NULL,
	[shortName] [nvarchar](22) NULL,
	[name] [nvarchar](70) NULL,
	[zip] [nvarchar](16) NULL,
	[city] [nvarchar](35) NULL,
	[telephone] [nvarchar](24) NULL,
	[telefax] [nvarchar](24) NULL,
	[address1] [nvarchar](36) NULL,
	[address2] [nvarchar](36) NULL,
	[email] [nvarchar](60) NULL,
	[web] [nvarchar](60) NULL,
	[remarks] [nvarchar](4000) NULL,
	[addressBlock] [nvarchar](128) NULL,
	[line1] [nvarchar](60) NULL,
	[line2] [nvarchar](60) NULL,
	[freePartyNum] [nvarchar](64) NULL,
	[userFID] int NULL,
	[modifyDate] [datetime] NULL,
	[uid] int NULL,
	[normalName] [nvarchar](70) NULL,
	[lei] [nvarchar](20) NULL,
	CONSTRAINT [PK_Party] PRIMARY KEY ([partyID])
)
GO
CREATE TABLE [dbo].[Payment] (
	[paymentID] [uniqueidentifier] NOT NULL,
	[accountFID] int NULL,
	[personRoleFID] int NULL,
	[partyFID] int NULL,
	[paymentTransactionTypeFID] int NULL,
	[text] [nvarchar](255) NULL,
	[amount] [numeric](19, 4) NULL,
	[fcAmount] [numeric](19, 4) NULL,
	[paymentRate] [numeric](15, 6) NULL,
	CONSTRAINT [PK_Payment] PRIMARY KEY ([paymentID])
)
GO
CREATE TABLE [dbo].[PaymentOrder] (
	[paymentOrderID] [uniqueidentifier] NOT NULL,
	[fiscalYearFID] int NULL,
	[userFID] int NULL,
	[creationDate] [datetime] NULL,
	[sendDate] [datetime] NULL,
	[orderNum] int NULL,
	[orderType] int NULL,
	[state] int NULL,
	[text] [nvarchar](255) NULL,
	[orderSettings] [ntext] NULL,
	[bankMessage] [nvarchar](255) NULL,
	CONSTRAINT [PK_PaymentOrder] PRIMARY KEY ([paymentOrderID])
)
GO
CREATE TABLE [dbo].[PaymentOrderDetail] (
	[paymentOrderDetailID] [uniqueidentifier] NOT NULL,
	[paymentOrderFID] [uniqueidentifier] NULL,
	[paymentRunFID] [uniqueidentifier] NULL,
	[paymentNum] int NULL,
	[state] int NULL,
	[bankMessage] [nvarchar](255) NULL,
	CONSTRAINT [PK_PaymentOrderDetail] PRIMARY KEY ([paymentOrderDetailID])
)
GO
CREATE TABLE [dbo].[PaymentOrderTransaction] (
	[paymentOrderTransactionID] [uniqueidentifier] NOT NULL,
	[paymentOrderDetailFID] [uniqueidentifier] NULL,
	[transactionNum] int NULL,
	[state] int NULL,
	[bankMessage] [nvarchar](255) NULL,
	CONSTRAINT [PK_PaymentOrderTransaction] PRIMARY KEY ([paymentOrderTransactionID])
)
GO
CREATE TABLE [dbo].[PaymentOrderInvoice] (
	[paymentOrderInvoiceID] [uniqueidentifier] NOT NULL,
	[paymentOrderTransactionFID] [uniqueidentifier] NULL,
	[invoiceFID] [uniqueidentifier] NULL,
	CONSTRAINT [PK_PaymentOrderInvoice] PRIMARY KEY ([paymentOrderInvoiceID])
)
GO
CREATE TABLE [dbo].[PaymentRun] (
	[paymentRunID] [uniqueidentifier] NOT NULL,
	[bankAccountFID] int NULL,
	[valueDate] [datetime] NULL,
	[isPrinted] [bit] NULL,
	[isSent] [bit] NULL,
	[isInFile] [bit] NULL,
	[isInstant] [bit] NULL,
	[sentDate] [datetime] NULL,
	CONSTRAINT [PK_PaymentRun] PRIMARY KEY ([paymentRunID])
)
GO
CREATE TABLE [dbo].[PayMethod] (
	[payMethodID] int IDENTITY(1,1) NOT NULL,
	[partyFID] int NULL,
	[payTypeFID] int NULL,
	[accountFID] int NULL,
	[bankFID] int NULL,
	[bankAccountFID] int NULL,
	[personRole] int NULL,
	[accountNum] [nvarchar](36) NULL,
	[name] [nvarchar](52) NULL,
	[payslipCode] [nvarchar](36) NULL,
	[mandanteID] [nvarchar](35) NULL,
	[dateOfSigning] [datetime] NULL,
	CONSTRAINT [PK_PayMethod] PRIMARY KEY ([payMethodID])
)
GO
CREATE TABLE [dbo].[PayTerm] (
	[payTermID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[code] [nvarchar](8) NULL,
	[description] [nvarchar](40) NULL,
	[dueDays] int NULL,
	CONSTRAINT [PK_PayTerm] PRIMARY KEY ([payTermID])
)
GO
CREATE TABLE [dbo].[PayTermDetail] (
	[payTermDetailID] int IDENTITY(1,1) NOT NULL,
	[payTermFID] int NULL,
	[discount] [numeric](19, 4) NULL,
	[withinDays] int NULL,
	CONSTRAINT [PK_PayTermDetail] PRIMARY KEY ([payTermDetailID])
)
GO
CREATE TABLE [dbo].[PayType] (
	[payTypeID] int IDENTITY(1,1) NOT NULL,
	[personRoleFID] int NULL,
	[name] [nvarchar](32) NULL,
	[isManual] [bit] NULL,
	CONSTRAINT [PK_PayType] PRIMARY KEY ([payTypeID])
)
GO
CREATE TABLE [dbo].[Person] (
	[personID] int IDENTITY(1,1) NOT NULL,
	[partyFID] int NULL,
	[personRoleFID] int NULL,
	[isMale] [bit] NULL,
	[title] [nvarchar](50) NULL,
	[firstName] [nvarchar](50) NULL,
	[middleName] [nvarchar](50) NULL,
	[lastName] [nvarchar](50) NULL,
	[jobTitle] [nvarchar](50) NULL,
	[titleSuffix] [nvarchar](50) NULL,
	[telephone] [nvarchar](50) NULL,
	[mobile] [nvarchar](50) NULL,
	[email] [nvarchar](60) NULL,
	[salutation] [nvarchar](128) NULL,
	CONSTRAINT [PK_Person] PRIMARY KEY ([personID])
)
GO
CREATE TABLE [dbo].[PersonRole] (
	[personRoleID] int IDENTITY(1,1) NOT NULL,
	[name] [nvarchar](24) NULL,
	CONSTRAINT [PK_PersonRole] PRIMARY KEY ([personRoleID])
)
GO
CREATE TABLE [dbo].[Posting] (
	[postingID] [uniqueidentifier] NOT NULL,
	[transactionFID] [uniqueidentifier] NULL,
	[invoiceFID] [uniqueidentifier] NULL,
	[accountFID] int NULL,
	[contraAccountFID] int NULL,
	[costCenterFID] int NULL,
	[vatFID] int NULL,
	[vatAccountFID] int NULL,
	[postingTypeFID] int NULL,
	[amount] [numeric](19, 4) NULL,
	[fcAmount] [numeric](19, 4) NULL,
	[exchangeRate] [numeric](15, 6) NULL,
	[vatAmount] [numeric](19, 4) NULL,
	[vatFcAmount] [numeric](19, 4) NULL,
	[vatPercent] [numeric](19, 4) NULL,
	[vatQuote] [numeric](19, 4) NULL,
	[text] [nvarchar](255) NULL,
	[freeCode] [nvarchar](13) NULL,
	[isDebit] [bit] NULL,
	[isInclusive] [bit] NULL,
	[isInvisible] [bit] NULL,
	[postingIndex] int NULL,
	CONSTRAINT [PK_Posting] PRIMARY KEY ([postingID])
)
GO
CREATE TABLE [dbo].[PartyProduct] (
	[partyProductID] int IDENTITY(1,1) NOT NULL,
	[accountFID] int NULL,
	[partyFID] int NULL,
	[productCode] [nvarchar](128) NULL,
	CONSTRAINT [PK_PartyProduct] PRIMARY KEY ([partyProductID])
)
GO
CREATE TABLE [dbo].[RecurrentPosting] (
	[recurrentPostingID] [uniqueidentifier] NOT NULL,
	[recurrentTransactionFID] [uniqueidentifier] NULL,
	[invoiceFID] [uniqueidentifier] NULL,
	[accountFID] int NULL,
	[contraAccountFID] int NULL,
	[costCenterFID] int NULL,
	[amount] [numeric](19, 4) NULL,
	[fcAmount] [numeric](19, 4) NULL,
	[exchangeRate] [numeric](15, 6) NULL,
	[text] [nvarchar](255) NULL,
	[freeCode] [nvarchar](13) NULL,
	[isDebit] [bit] NULL,
	[postingIndex] int NULL,
	[postingTypeFID] int NULL,
	CONSTRAINT [PK_RecurrentPosting] PRIMARY KEY ([recurrentPostingID])
)
GO
CREATE TABLE [dbo].[RecurrentTransaction] (
	[recurrentTransactionID] [uniqueidentifier] NOT NULL,
	[clientFID] int NULL,
	[userFID] int NULL,
	[docType] [nvarchar](2) NULL,
	[dateFrom] [datetime] NULL,
	[dateUntil] [datetime] NULL,
	[dateValue] [datetime] NULL,
	[modifyDate] [datetime] NULL,
	[deferralAccountFID] int NULL,
	[accrualAccountFID] int NULL,
	CONSTRAINT [PK_RecurrentTransaction] PRIMARY KEY ([recurrentTransactionID])
)
GO
CREATE TABLE [dbo].[RecurrentTransactionLink] (
	[recurrentTransactionLinkID] [uniqueidentifier] NOT NULL,
	[transactionFID] [uniqueidentifier] NULL,
	[recurrentTransactionFID] [uniqueidentifier] NULL,
	CONSTRAINT [PK_RecurrentTransactionLink] PRIMARY KEY ([recurrentTransactionLinkID])
)
GO
CREATE TABLE [dbo].[Reminder] (
	[reminderID] [uniqueidentifier] NOT NULL,
	[partyFID] int NULL,
	[reminderLevel] int NULL,
	[isPrinted] [bit] NULL,
	[reminderDate] [datetime] NULL,
	[valueDate] [datetime] NULL,
	[currencyFID] int NULL,
	[consideredDate] [datetime] NULL,
	[modifyDate] [datetime] NULL,
	[userFID] int NULL,
	CONSTRAINT [PK_Reminder] PRIMARY KEY ([reminderID])
)
GO
CREATE TABLE [dbo].[ReminderMessage] (
	[reminderMessageID] [uniqueidentifier] NOT NULL,
	[languageFID] int NULL,
	[reminderFeeFID] int NULL,
	[header] [ntext] NULL,
	[body] [ntext] NULL,
	[footer] [ntext] NULL,
	[salutation] [ntext] NULL,
	CONSTRAINT [PK_ReminderMessage] PRIMARY KEY ([reminderMessageID])
)
GO
CREATE TABLE [dbo].[ReminderMessageTitle] (
	[reminderMessageTitleID] [uniqueidentifier] NOT NULL,
	[languageFID] int NULL,
	[invoiceNum] [nvarchar](64) NULL,
	[invoiceDate] [nvarchar](64) NULL,
	[dueDate] [nvarchar](64) NULL,
	[text] [nvarchar](64) NULL,
	[currency] [nvarchar](64) NULL,
	[totalAmount] [nvarchar](64) NULL,
	[balance] [nvarchar](64) NULL,
	[currentReminderLevel] [nvarchar](64) NULL,
	[totalLine] [nvarchar](64) NULL,
	[customerNum] [nvarchar](64) NULL,
	[invoiceFreeNum] [nvarchar](64) NULL,
	[paymentConsUntil] [nvarchar](64) NULL,
	[reminderFee] [nvarchar](64) NULL,
	CONSTRAINT [PK_ReminderMessageTitle] PRIMARY KEY ([reminderMessageTitleID])
)
GO
CREATE TABLE [dbo].[ReminderDetail] (
	[reminderDetailID] [uniqueidentifier] NOT NULL,
	[reminderFID] [uniqueidentifier] NULL,
	[invoiceFID] [uniqueidentifier] NULL,
	[reminderLevel] int NULL,
	CONSTRAINT [PK_ReminderDetail] PRIMARY KEY ([reminderDetailID])
)
GO
CREATE TABLE [dbo].[ReminderFee] (
	[reminderFeeID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[dayorder] int NULL,
	[days] int NULL,
	[fee] [numeric](19, 4) NULL,
	CONSTRAINT [PK_ReminderFee] PRIMARY KEY ([reminderFeeID])
)
GO
CREATE TABLE [dbo].[Report] (
	[reportID] [uniqueidentifier] NOT NULL,
	[clientFID] int NULL,
	[fiscalYearFID] int NULL,
	[reportType] int NULL,
	CONSTRAINT [PK_Report] PRIMARY KEY ([reportID])
)
GO
CREATE TABLE [dbo].[ReportBody] (
	[reportBodyID] int IDENTITY(1,1) NOT NULL,
	[reportFID] [uniqueidentifier] NULL,
	[repLanguageFID] int NULL,
	[name] [nvarchar](255) NULL,
	[reportBody] [varbinary](max) NULL,
	[isWithoutFrames] [bit] NULL,
	[isShowProperties] [bit] NULL,
	[bodyHash] [nvarchar](24) NULL,
	CONSTRAINT [PK_ReportBody] PRIMARY KEY ([reportBodyID])
)
GO
CREATE TABLE [dbo].[ReportCollection] (
	[reportCollectionID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[reportLanguageFID] int NULL,
	[name] [nvarchar](50) NULL,
	[description] [nvarchar](256) NULL,
	CONSTRAINT [PK_ReportCollection] PRIMARY KEY ([reportCollectionID])
)
GO
CREATE TABLE [dbo].[ReportCollectionItem] (
	[reportCollectionItemID] int IDENTITY(1,1) NOT NULL,
	[reportCollectionFID] int NULL,
	[reportFID] [uniqueidentifier] NULL,
	[reportFilterFID] int NULL,
	[reportOrder] int NULL,
	[filePath] [ntext] NULL,
	CONSTRAINT [PK_ReportCollectionItem] PRIMARY KEY ([reportCollectionItemID])
)
GO
CREATE TABLE [dbo].[ReportFilter] (
	[reportFilterID] int IDENTITY(1,1) NOT NULL,
	[reportFID] [uniqueidentifier] NULL,
	[clientFID] int NULL,
	[name] [nvarchar](255) NULL,
	[isDefault] [bit] NULL,
	[isShowProperties] [bit] NULL,
	CONSTRAINT [PK_ReportFilter] PRIMARY KEY ([reportFilterID])
)
GO
CREATE TABLE [dbo].[ReportFilterBody] (
	[reportFilterBodyID] int IDENTITY(1,1) NOT NULL,
	[reportFilterFID] int NULL,
	[fiscalYearFID] int NULL,
	[filterBody] [varbinary](max) NULL,
	CONSTRAINT [PK_ReportFilterBody] PRIMARY KEY ([reportFilterBodyID])
)
GO
CREATE TABLE [dbo].[ReportString] (
	[reportStringID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[repLanguageID] int NULL,
	[reportFID] [uniqueidentifier] NULL,
	[stringName] [nvarchar](128) NULL,
	[stringValue] [ntext] NULL,
	CONSTRAINT [PK_ReportString] PRIMARY KEY ([reportStringID])
)
GO
CREATE TABLE [dbo].[ReportTitle] (
	[reportTitleID] int IDENTITY(1,1) NOT NULL,
	[languageFID] int NULL,
	[invoiceTitle] [nvarchar](64) NULL,
	[creditNoteTitle] [nvarchar](64) NULL,
	[body] [ntext] NULL,
	[footer] [ntext] NULL,
	[bankInfo] [nvarchar](64) NULL,
	[remarks] [ntext] NULL,
	[description] [nvarchar](64) NULL,
	[amount] [nvarchar](64) NULL,
	[customerNum] [nvarchar](64) NULL,
	[vatNum] [nvarchar](64) NULL,
	[subtotal] [nvarchar](64) NULL,
	[vatAmount] [nvarchar](64) NULL,
	[totalRow1] [nvarchar](64) NULL,
	[totalRow2] [nvarchar](64) NULL,
	[paymentConditionRow] [nvarchar](64) NULL,
	CONSTRAINT [PK_ReportTitle] PRIMARY KEY ([reportTitleID])
)
GO
CREATE TABLE [dbo].[ReportTransaction] (
	[reportTransactionID] [uniqueidentifier] NOT NULL,
	[transactionFID] [uniqueidentifier] NULL,
	[reportFID] [uniqueidentifier] NULL,
	CONSTRAINT [PK_ReportTransaction] PRIMARY KEY ([reportTransactionID])
)
GO
CREATE TABLE [dbo].[ReportType] (
	[reportTypeID] int IDENTITY(1,1) NOT NULL,
	[footerText] [ntext] NULL,
	[repLanguageFID] int NULL,
	[clientFID] int NULL,
	CONSTRAINT [PK_ReportType] PRIMARY KEY ([reportTypeID])
)
GO
CREATE TABLE [dbo].[RepLanguage] (
	[repLanguageID] int IDENTITY(1,1) NOT NULL,
	[code] [nvarchar](10) NULL,
	[name] [nvarchar](32) NULL,
	[isSystem] [bit] NULL,
	[reportTreeConfig] [ntext] NULL,
	[version] [nvarchar](128) NULL,
	CONSTRAINT [PK_RepLanguage] PRIMARY KEY ([repLanguageID])
)
GO
CREATE TABLE [dbo].[SelectField] (
	[selectFieldID] [uniqueidentifier] NOT NULL,
	[dataViewEnumFID] int NULL,
	[userFID] int NULL,
	[clientFID] int NULL,
	[itemFID] int NULL,
	[isVisible] [bit] NULL,
	[fieldOrder] int NULL,
	[columnWidth] int NULL,
	[dataViewFID] [uniqueidentifier] NULL,
	CONSTRAINT [PK_SelectField] PRIMARY KEY ([selectFieldID])
)
GO
CREATE TABLE [dbo].[StandingOrder] (
	[standingOrderID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[orderType] int NULL,
	[startDate] [datetime] NULL,
	[periodicity] int NULL,
	[isDebit] [bit] NULL,
	[amount] [numeric](19, 4) NULL,
	[amountFc] [numeric](19, 4) NULL,
	[exchangeRate] [numeric](15, 6) NULL,
	[currencyFID] int NULL,
	[recurrence] int NULL,
	[name] [ntext] NULL,
	CONSTRAINT [PK_StandingOrder] PRIMARY KEY ([standingOrderID])
)
GO
CREATE TABLE [dbo].[StandingOrderInvoice] (
	[standingOrderInvoiceID] int IDENTITY(1,1) NOT NULL,
	[standingOrderFID] int NULL,
	[invoiceFID] [uniqueidentifier] NULL,
	CONSTRAINT [PK_StandingOrderInvoice] PRIMARY KEY ([standingOrderInvoiceID])
)
GO
CREATE TABLE [dbo].[Template] (
	[templateID] [uniqueidentifier] NOT NULL,
	[transactionTypeFID] int NULL,
	[clientFID] int NULL,
	[code] [nvarchar](22) NULL,
	[description] [nvarchar](128) NULL,
	CONSTRAINT [PK_Template] PRIMARY KEY ([templateID])
)
GO
CREATE TABLE [dbo].[TemplateRecord] (
	[templateRecordID] [uniqueidentifier] NOT NULL,
	[templateFID] [uniqueidentifier] NULL,
	[sessionIndex] int NULL,
	[orderID] int NULL,
	[controlID] int NULL,
	[controlValue] [nvarchar](128) NULL,
	[actionID] int NULL,
	CONSTRAINT [PK_TemplateRecord] PRIMARY KEY ([templateRecordID])
)
GO
CREATE TABLE [dbo].[TemplateSettings] (
	[templateSettingsID] [uniqueidentifier] NOT NULL,
	[userFID] int NULL,
	[clientFID] int NULL,
	[typeFID] int NULL,
	[name] [nvarchar](128) NULL,
	[body] [ntext] NULL,
	CONSTRAINT [PK_TemplateSettings] PRIMARY KEY ([templateSettingsID])
)
GO
CREATE TABLE [dbo].[Transaction] (
	[transactionID] [uniqueidentifier] NOT NULL,
	[fiscalYearFID] int NULL,
	[transactionTypeFID] int NULL,
	[userFID] int NULL,
	[creatorFID] int NULL,
	[docNum] int NULL,
	[docType] [nvarchar](2) NULL,
	[docDate] [datetime] NULL,
	[modifyDate] [datetime] NULL,
	[creationDate] [datetime] NULL,
	[isConfirmed] [bit] NULL,
	[isDeleted] [bit] NULL,
	[barCode] [nvarchar](64) NULL,
	[hasDocument] [bit] NULL,
	[rawId] [nvarchar](32) NULL,
	CONSTRAINT [PK_Transaction] PRIMARY KEY ([transactionID])
)
GO
CREATE TABLE [dbo].[TransactionLink] (
	[transactionLinkID] [uniqueidentifier] NOT NULL,
	[originTransactionFID] [uniqueidentifier] NULL,
	[linkedTransactionFID] [uniqueidentifier] NULL,
	CONSTRAINT [PK_TransactionLink] PRIMARY KEY ([transactionLinkID])
)
GO
CREATE TABLE [dbo].[UserAccount] (
	[userID] int IDENTITY(1,1) NOT NULL,
	[userGroupFID] int NULL,
	[currLocLanguageFID] int NULL,
	[name] [nvarchar](30) NULL,
	[login] [nvarchar](30) NULL,
	[passHash] [nvarchar](64) NULL,
	[salt] [varbinary](max) NULL,
	[config] [varbinary](max) NULL,
	[sspi] [bit] NULL,
	[useGroupLicense] [bit] NULL,
	[isMobileUser] [bit] NULL,
	[isInactive] [bit] NULL,
	[isAutoAssign] [bit] NULL,
	[installCode] [nvarchar](60) NULL,
	[computerName] [nvarchar](256) NULL,
	[licenseKey] [nvarchar](60) NULL,
	[licenseName] [nvarchar](256) NULL,
	[isAPIUser] [bit] NULL,
	[loginTime] [datetime] NULL,
	[certThumbprint] [ntext] NULL,
	[street] [nvarchar](36) NULL,
	[zipCode] [nvarchar](22) NULL,
	[city] [nvarchar](22) NULL,
	[country] [nvarchar](30) NULL,
	[businessEMail] [nvarchar](60) NULL,
	[businessEMail2] [nvarchar](60) NULL,
	[privateEMail] [nvarchar](60) NULL,
	[businessPhone] [nvarchar](24) NULL,
	[mobilePhone] [nvarchar](24) NULL,
	[customUserSettings] [ntext] NULL,
	[syncTime] [datetime] NULL,
	[isWebUser] [bit] NULL,
	[isObbenixUser] [bit] NULL,
	[demo] [bit] NULL,
	[userAccountToken] [ntext] NULL,
	CONSTRAINT [PK_UserAccount] PRIMARY KEY ([userID])
)
GO
CREATE TABLE [dbo].[UserClient] (
	[userClientID] int IDENTITY(1,1) NOT NULL,
	[userFID] int NULL,
	[clientFID] int NULL,
	[currFiscalYearFID] int NULL,
	[currVatPeriodFID] int NULL,
	[currRepLanguageFID] int NULL,
	[useTime] [datetime] NULL,
	[config] [varbinary](max) NULL,
	[useTordaVo] [bit] NULL,
	[useEInvoice] [bit] NULL,
	[useDocuWare] [bit] NULL,
	[useDMSViewer] [bit] NULL,
	[useObbenixArchive] [bit] NULL,
	[useDMS] [bit] NULL,
	[currIsDefaultFID] int NULL,
	[buyOnline] [bit] NULL,
	[buyRuleBased] [bit] NULL,
	[sideProject] [bit] NULL,
	CONSTRAINT [PK_UserClient] PRIMARY KEY ([userClientID])
)
GO
CREATE TABLE [dbo].[UserFiscalYear] (
	[UserFiscalYearID] int IDENTITY(1,1) NOT NULL,
	[userFID] int NULL,
	[fiscalYearFID] int NULL,
	[defSimpleNumRangeFID] int NULL,
	[defCompoundNumRangeFID] int NULL,
	[defPurchaseInvoiceNumRangeFID] int NULL,
	[defSalesInvoiceNumRangeFID] int NULL,
	[defPurchaseManualNumRangeFID] int NULL,
	[defSalesManualNumRangeFID] int NULL,
	[defPurchasePaymentRunNumRangeFID] int NULL,
	[defSalesPaymentRunNumRangeFID] int NULL,
	[defESRPaymentNumRangeFID] int NULL,
	[currentViewDateDataEmployee] int NULL,
	[currentViewDataAccounting] int NULL,
	[currentViewDataCarrier] int NULL,
	[currentViewDataCountry] int NULL,
	[currentViewDataCreditor] int NULL,
	[currentViewDataCustomer] int NULL,
	[currentViewDataForwarder] int NULL,
	[currentViewDataWarehouse] int NULL,
	[currentViewDateDataPrice] int NULL,
	CONSTRAINT [PK_UserFiscalYear] PRIMARY KEY ([UserFiscalYearID])
)
GO
CREATE TABLE [dbo].[UserGroup] (
	[userGroupID] int IDENTITY(1,1) NOT NULL,
	[name] [nvarchar](20) NULL,
	[isSystem] [bit] NULL,
	[sar] [ntext] NULL,
	[description] [nvarchar](128) NULL,
	[syncTime] [datetime] NULL,
	CONSTRAINT [PK_UserGroup] PRIMARY KEY ([userGroupID])
)
GO
CREATE TABLE [dbo].[VAT] (
	[vatID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[code] [nvarchar](12) NULL,
	[description] [nvarchar](80) NULL,
	[isInclusive] [bit] NULL,
	CONSTRAINT [PK_VAT] PRIMARY KEY ([vatID])
)
GO
CREATE TABLE [dbo].[VATGroup] (
	[vatGroupID] [uniqueidentifier] NOT NULL,
	[code] [nvarchar](16) NULL,
	[description] [nvarchar](128) NULL,
	CONSTRAINT [PK_VATGroup] PRIMARY KEY ([vatGroupID])
)
GO
CREATE TABLE [dbo].[VATGroupDetail] (
	[vatGroupDetailID] int IDENTITY(1,1) NOT NULL,
	[vatPeriodGroupFID] int NULL,
	[vatFID] int NULL,
	CONSTRAINT [PK_VATGroupDetail] PRIMARY KEY ([vatGroupDetailID])
)
GO
CREATE TABLE [dbo].[VATPeriod] (
	[vatPeriodID] int IDENTITY(1,1) NOT NULL,
	[clientFID] int NULL,
	[dateFrom] [datetime] NULL,
	[vatReportFID] [uniqueidentifier] NULL,
	CONSTRAINT [PK_VATPeriod] PRIMARY KEY ([vatPeriodID])
)
GO
CREATE TABLE [dbo].[VATPeriodGroup] (
	[vatPeriodGroupID] int IDENTITY(1,1) NOT NULL,
	[vatPeriodFID] int NULL,
	[vatGroupFID] [uniqueidentifier] NULL,
	[useInReportTransaction] [bit] NULL,
	CONSTRAINT [PK_VATPeriodGroup] PRIMARY KEY ([vatPeriodGroupID])
)
GO
CREATE TABLE [dbo].[VATRate] (
	[vatRateID] int IDENTITY(1,1) NOT NULL,
	[vatFID] int NULL,
	[vatPeriodFID] int NULL,
	[accountFID] int NULL,
	[isInputTax] [bit] NULL,
	[rate] [numeric](15, 6) NULL,
	[quote] [numeric](19, 4) NULL,
	CONSTRAINT [PK_VATRate] PRIMARY KEY ([vatRateID])
)
GO
CREATE TABLE [dbo].[ZipCode] (
	[zipcodeID] int IDENTITY(1,1) NOT NULL,
	[country] [nvarchar](3) NULL,
	[zip] [nvarchar](16) NULL,
	[city] [nvarchar](35) NULL,
	CONSTRAINT [PK_ZipCode] PRIMARY KEY ([zipcodeID])
)
GO
INSERT [dbo].[DBInfo]([dbInfoID], [product], [dbVersion], [reportVersion], [reportTreeConfig], [data]) VALUES (NEWID(), N'Obbenix', N'10.1.5.1060', N'0.0.0.0', N'', N'')
GO
SET IDENTITY_INSERT [dbo].[AccountType] ON
INSERT [dbo].[AccountType]([accTypeID], [name]) VALUES (1, N'Assets')
INSERT [dbo].[AccountType]([accTypeID], [name]) VALUES (2, N'Liabilities')
INSERT [dbo].[AccountType]([accTypeID], [name]) VALUES (3, N'Revenue')
INSERT [dbo].[AccountType]([accTypeID], [name]) VALUES (4, N'Cost')
SET IDENTITY_INSERT [dbo].[AccountType] OFF
GO
SET IDENTITY_INSERT [dbo].[BankAccountType] ON
INSERT [dbo].[BankAccountType]([bankAccountTypeID], [name]) VALUES (1, N'BankAccount')
INSERT [dbo].[BankAccountType]([bankAccountTypeID], [name]) VALUES (2, N'PostalAccount')
INSERT [dbo].[BankAccountType]([bankAccountTypeID], [name]) VALUES (3, N'GLAccount')
SET IDENTITY_INSERT [dbo].[BankAccountType] OFF
GO
SET IDENTITY_INSERT [dbo].[LiquidityGroupType] ON
INSERT [dbo].[LiquidityGroupType]([liquidityGroupTypeID], [name]) VALUES (1, N'Liquid Assets')
INSERT [dbo].[LiquidityGroupType]([liquidityGroupTypeID], [name]) VALUES (2, N'Receivables')
INSERT [dbo].[LiquidityGroupType]([liquidityGroupTypeID], [name]) VALUES (3, N'Stock')
INSERT [dbo].[LiquidityGroupType]([liquidityGroupTypeID], [name]) VALUES (4, N'Credit Capital')
SET IDENTITY_INSERT [dbo].[LiquidityGroupType] OFF
GO
SET IDENTITY_INSERT [dbo].[PersonRole] ON
INSERT [dbo].[PersonRole]([personRoleID], [name]) VALUES (1, N'PartyPerson')
INSERT [dbo].[PersonRole]([personRoleID], [name]) VALUES (2, N'Debtor')
INSERT [dbo].[PersonRole]([personRoleID], [name]) VALUES (3, N'Creditor')
SET IDENTITY_INSERT [dbo].[PersonRole] OFF
GO
SET IDENTITY_INSERT [dbo].[PayType] ON
INSERT [dbo].[PayType]([payTypeID], [personRoleFID], [name], [isManual]) VALUES (1, 1, N'ISR', 0)
INSERT [dbo].[PayType]([payTypeID], [personRoleFID], [name], [isManual]) VALUES (2, 1, N'Red PS Bank', 0)
INSERT [dbo].[PayType]([payTypeID], [personRoleFID], [name], [isManual]) VALUES (3, 1, N'Red PS Post', 0)
INSERT [dbo].[PayType]([payTypeID], [personRoleFID], [name], [isManual]) VALUES (4, 1, N'Red PS Trust', 0)
INSERT [dbo].[PayType]([payTypeID], [personRoleFID], [name], [isManual]) VALUES (5, 1, N'LSV', 0)
INSERT [dbo].[PayType]([payTypeID], [personRoleFID], [name], [isManual]) VALUES (6, 1, N'Manual', 1)
INSERT [dbo].[PayType]([payTypeID], [personRoleFID], [name], [isManual]) VALUES (7, 1, N'Postal Mandate', 0)
INSERT [dbo].[PayType]([payTypeID], [personRoleFID], [name], [isManual]) VALUES (8, 1, N'Foreign Currency', 0)
INSERT [dbo].[PayType]([payTypeID], [personRoleFID], [name], [isManual]) VALUES (9, 1, N'IBAN', 0)
INSERT [dbo].[PayType]([payTypeID], [personRoleFID], [name], [isManual]) VALUES (10, 1, N'SEPA', 0)
INSERT [dbo].[PayType]([payTypeID], [personRoleFID], [name], [isManual]) VALUES (11, 1, N'QR', 0)
SET IDENTITY_INSERT [dbo].[PayType] OFF
GO
SET IDENTITY_INSERT [dbo].[UserGroup] ON
INSERT [dbo].[UserGroup]([userGroupID], [name], [isSystem], [sar], [description], [syncTime]) VALUES (1, N'Administrator', 1, N'', N'', GETDATE())
SET IDENTITY_INSERT [dbo].[UserGroup] OFF
GO
SET IDENTITY_INSERT [dbo].[UserAccount] ON
INSERT [dbo].[UserAccount]([userID], [userGroupFID], [currLocLanguageFID], [name], [login], [passHash], [salt], [config], [sspi], [useGroupLicense], [isMobileUser], [isInactive], [isAutoAssign], [installCode], [computerName], [licenseKey], [licenseName], [isAPIUser], [loginTime], [certThumbprint], [street], [zipCode], [city], [country], [businessEMail], [businessEMail2], [privateEMail], [businessPhone], [mobilePhone], [customUserSettings], [syncTime], [isWebUser], [isObbenixUser]) VALUES (1, 1, 1, N'TopUser', N'TopUser', N'jizYZpCBb2+bRx2pFalLWnvJwhx4rGVNCrFOPw1cDmY=', 0xDDD0862C932C9B4596CCB2A36492C2A7, 0x, 0, 0, 0, 0, 1, N'', N'', N'', N'', 0, CAST(N'1753-01-01T00:00:00.000' AS DateTime), N'', N'', N'', N'', N'', N'', N'', N'', N'', N'', N'', GETDATE(), 0, 1)
SET IDENTITY_INSERT [dbo].[UserAccount] OFF
GO
