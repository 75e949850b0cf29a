using System;
using System.Collections.Generic;
using RenvaVex;
using TelbeNix;
using IxtaVik;

namespace JalraRex
{
    public interface IDocumentProvider
        : IFilesProxy
    {
        IFileProxySettings CreateFileSettings();

        string FillTransactionSettings(
            INetClient netClient,
            string fileName,
            IDMSTransactionFileSettings transactionDMSSettings,
            ISettings transactionFileSettings,
            string clientName,
            string fiscalYearName,
            string docNum,
            Guid transactionID,
            IDMSTransactionFileSettings filterSettings = null);

        string FillInvoiceSettings(
            INetClient netClient,
            string fileName,
            IDMSInvoiceFileSettings invoiceDMSSettings,
            ISettings invoiceFileSettings,
            string clientName,
            TzPersonRole personRole,
            string invoiceNum,
            Guid invoiceID,
            IDMSInvoiceFileSettings filterSettings = null);

        string FillReportSettings(
            INetClient netClient,
            string fileName,
            IDMSReportFileSettings reportDMSSettings,
            ISettings reportFileSettings,
            string clientName,
            int reportCollectionID);

        string FillClientSettings(
            INetClient netClient,
            string fileName,
            IDMSClientFileSettings clientDMSSettings,
            ISettings clientFileSettings,
            string clientName,
            bool isMandate);

        Dictionary<string, string> GetInvoiceMetaData(
            IDMSInvoiceFileSettings dmsSettings,
            ISettings fileSettings);

        Dictionary<string, string> GetTransactionMetaData(
            IDMSTransactionFileSettings dmsSettings,
            ISettings fileSettings);
        Dictionary<string, string> GetClientMetaData(
            IDMSClientFileSettings dmsSettings,
            ISettings fileSettings);
    }

    internal enum TzInternalReportTypes
    {
        [TzBankReport] MD_BANK = 1,
        [TzBankAccountReport] MD_BANK_ACCOUNT = 2,
        [TzCountryReport] MD_COUNTRY = 3,
        [TzCurrencyReport] MD_CURRENCY = 4,
        [TzDepreciationReport] MD_DEPRECIATION = 5,
        [TzLanguageReport] MD_LANGUAGE = 6,
        [TzNumberRangeReport] MD_NUMBER_RANGE = 7,
        [TzPartnerReport] MD_PARTNER = 8,
        [TzPaymentTypeReport] MD_PAYMENT_TYPE = 9,
        [TzPaymentTermReport] MD_PAYMENT_TERM = 10,
        [TzReminderFeeReport] MD_REMINDER_FEE = 11,
        [TzVATCodeReport] MD_VAT_CODE = 12,
        [TzZIPCodeReport] MD_ZIP_CODE = 13,
        [TzInterestReport] MD_INTEREST_RATE = 14,
        [TzCOAReport] COA = 15,
        [TzCOATechnicalReprot] COA_TECHNICAL = 16,
        [TzCOAPeriodsReprot] COA_PERIODS = 76,
        [TzCOAGenericReport] COA_GENERIC = 94,
        [TzReceivablesDueDateOpenInvoicesReport] RECEIVABLES_OPEN_INVOICES_DUE_DATE = 17,
        [TzReceivablesInvoiceJournalReport] RECEIVABLES_INVOICES_JOURNAL = 18,
        [TzReceivablesPaymentJournalReport] RECEIVABLES_PAIMENT_JOURNAL = 19,
        [TzReceivablesPaymentRunReport] RECEIVABLES_PAIMENT_RUN = 20,
        [TzESRJournalReport] RECEIVABLES_ESR_JOURNAL = 61,
        [TzReceivablesReminderRunReport] RECEIVABLES_REMINDER_RUN = 23,
        [TzReceivablesRemindersReport] RECEIVABLES_REMINDERS = 24,
        [TzReceivablesMaximumRemindersReport] RECEIVABLES_MAXIMUM_REMINDERS = 86,
        [TzReceivablesOpenInvoicesReport] RECEIVABLES_OPEN_INVOICES = 25,
        [TzReceivablesSingleInvoicesReport] RECEIVABLES_SINGLE_INVOICE = 85,
        [TzPayablesDueDateOpenInvoicesReport] PAYABLES_OPEN_INVOICES_DUE_DATE = 26,
        [TzPayablesInvoiceJournalReport] PAYABLES_INVOICES_JOURNAL = 27,
        [TzPayablesPaymentJournalReport] PAYABLES_PAIMENT_JOURNAL = 28,
        [TzPayablesPaymentRunReport] PAYABLES_PAIMENT_RUN = 29,
        [TzDTAJournalReport] PAYABLES_DTA_JOURNAL = 30,
        [TzEZAGJournalReport] PAYABLES_EZAG_JOURNAL = 60,
        [TzPayablesOpenInvoicesReport] PAYABLES_OPEN_INVOICES = 31,
        [TzOrderForRemittanceReport] PAYABLES_ORDER_FOR_REMITANCE = 64,
        [TzAdivceSettlementReport] PAYABLES_ADVICE_OF_SETTLEMENT = 65,
        [TzCostCenterInvoicesReport] COST_CENTER_INVOICES = 87,
        [TzVATOfficialReport] GL_VAT_OFFICIAL = 32,
        [TzVATOfficialSavedReport] GL_VAT_OFFICIAL_SAVED = 59,
        [TzVATControlReport] GL_VAT_CONTROL = 33,
        [TzTransactionListReport] GL_TRANSACTION_LIST = 34,
        [TzAccountStatementReport] GL_ACCOUNT_STATEMENTS = 35,
        [TzCostCenterAccountStatementReport] GL_COST_CENTER_ACCOUNT_STATEMENTS = 89,
        [TzAccountStatementReportWithBudget] GL_ACCOUNT_STATEMENTS_WITH_BUDGET = 91,
        [TzGLBalanceSheetReport] GL_BALANCE_SHEET = 36,
        [TzGLProfitLossReport] GL_PROFIT_LOSS = 37,
        [TzGLSimpleBalanceReport] GL_SIMPLE_BALANCE = 38,
        [TzCostCenterStatementReport] GL_COST_CENTER_STATEMENT = 69,
        [TzProjectStatementReport] GL_PROJECT_STATEMENT = 82,
        [TzGLStartingBalanceReport] STARTING_BALANCE = 73,
        [TzGLValuationReport] GL_VALUATION = 80,
        [TzTransactionLogReport] GL_TRANSACTION_LOG = 90,
        [TzFinancialStatementReport] GL_FINANCIAL_STATEMENT = 93,
        [TzDocumentQRCodeReportReport] GL_QRCODE = 95,
        [TzDebtorTurnoverReport] DEBTOR_TURNOVER = 62,
        [TzCreditorTurnoverReport] CREDITOR_TURNOVER = 63,
        [TzDebtorStatementReport] DEBTOR_STATEMENT = 68,
        [TzCreditorStatementReport] CREDITOR_STATEMENT = 67,
        [TzDebtorsListReport] PARTY_DEBTORS = 40,
        [TzCreditorsListReport] PARTY_CREDITORS = 41,
        [TzPartyReport] PARTY = 42,
        [TzPartyAddressListReport] PARTY_ADDRESS_LIST = 43,
        [TzPartyAddressLabelsReport] PARTY_ADDRESS_LABELS = 44,
        [TzBalanceSheetWithPYReport] BALANCE_SHEET_WITH_PY = 45,
        [TzBalanceSheetWithPYandDiffReport] BALANCE_SHEET_WITH_PY_AND_DIFFERENCE = 46,
        [TzProfitLossWithPYReport] PROFIT_LOSS_WITH_PY = 48,
        [TzProfitLossWithPYandDiffReport] PROFIT_LOSS_WITH_PY_AND_DIFFERENCE = 49,
        [TzProfitLossWithPYandBudgetReport] PROFIT_LOSS_WITH_PY_AND_BUDGET = 50,
        [TzProfitLossWithPYandBudgetandDiffReport] PROFIT_LOSS_WITH_PY_AND_BUDGET_AND_DIFFERENCE = 51,
        [TzCostCenterSingleReport] COSTCENTER_SINGLE = 52,
        [TzCostCenterSinglePYandBudgetReport] COSTCENTER_SINGLE_WITH_PY_ND_BUDGET = 92,
        [TzCostCenterSingleOnlyCCReport] COSTCENTER_SINGLE_ONLY_CC = 88,
        [TzCostCenterReport] COSTCENTERS = 53,
        [TzMultiBalanceReport] MULTI_AMOUNT = 78,
        [TzMultiCostCenterReport] MULTI_COSTCENTER = 79,
        [TzManagmentReport] MANADGMENT = 54,
        [TzCashFlowReport] CASH_FLOW = 55,
        [TzInterestComputationReport] INTEREST = 70,
        [TzLiquidityLevelsReport] LIQUIDITY_LEVELS = 71,
        [TzDepreciationTableReport] DEPRECIATION_TABLE = 72,
        [TzCapitalStatementReport] CAPITAL_STATEMENT = 74,
        [TzFinancialRatioReport] FINANCIAL_RATIO = 75,
        [TzLiquidityPlaningReport] LIQUIDITY_PLANING = 77,
        [TzProjectSingleReport] PROJECTS_SINGLE = 81,
        [TzClientsListReport] CLIENTS = 57,
        [TzClientAddressLabelReport] CLIENT_ADDRESS_LABELS = 58,
        [TzBudgetReport] GL_BUDGET = 66,
        [TzDocumentReport] DOCUMENT = 84,
        [TzDocumentTemplateReport] DOCUMENT_TEMPLATE = 83
    }
}
