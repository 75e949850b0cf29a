using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Rechnungen für einen Zahlungslauf (CMD_PAYMENT_GET_INVOICE_FOR_PAYMENT_RUN) und für eine manuelle Zahlung
    /// (CMD_PAYMENT_INVOICE_LIST_GET): die Zahlungslauf-Maske (015 TzPaymentRunEditor), die Rechnungswahl des Abgleichs
    /// (015 TzInvoiceViewControl) und die manuelle Zahlung (015 TzManualPaymentEditor) senden die Tabelle "InvoiceFilter"
    /// (openStatus, discDate, personRoleFID, optional invoiceFID, partyFID, selectNextFY) und lesen die Tabelle "Invoice";
    /// ebenso CMD_INVOICE_LIST_GET (bllGetInvoiceList: 015 TzFormReminder; die Rechnungen einer Liste "Invoice" für den Abgleich)
    /// und CMD_INVOICE_GET mit "InvoiceFilter" (BizBus InvoiceQueryMsgHandler: Rechnungsdatum dateFrom bis dateUntil, withPostings).
    /// Aus bllGetPaymentInvoiceList und bllGetInvoiceList (selectNextFY) von TordaVo/src/application/documents/OnInvoice.cs
    /// (Schema einer anderen Fassung) in dieses Schema gebracht. Das Lesen je Rolle unterliegt der Lizenz der Debitoren/Kreditoren (TzDBManager).
    /// </summary>
    internal partial class OnInvoice
    {
        internal static TzCommandError bllGetInvoicesForPaymentRun(TzNetClient TZ_CI)
        {
            TzDBManager DBMgr = new TzDBManager(TZ_CI, TzTable.Invoice);
            DBMgr.SelFlt = DBMgr.SelFlt.All;
            DBMgr.FrnFlt = DBMgr.FrnFlt.Empty |
                            TzInvoiceFrnFilter.docDate |
                            TzInvoiceFrnFilter.docNum |
                            TzInvoiceFrnFilter.partyNum |
                            TzInvoiceFrnFilter.freePartyNum |
                            TzInvoiceFrnFilter.partyName |
                            TzInvoiceFrnFilter.partyShortName |
                            TzInvoiceFrnFilter.payMethodName |
                            TzInvoiceFrnFilter.payMethodAccountCode |
                            TzInvoiceFrnFilter.payMethodAccountNum |
                            TzInvoiceFrnFilter.payMethodBankCode |
                            TzInvoiceFrnFilter.payMethodBankSwift |
                            TzInvoiceFrnFilter.payMethodDateOfSigning |
                            TzInvoiceFrnFilter.payMethodMandanteID |
                            TzInvoiceFrnFilter.payTypeFID |
                            TzInvoiceFrnFilter.isKCAccount |
                            TzInvoiceFrnFilter.currencyFID |
                            TzInvoiceFrnFilter.currencyCode |
                            TzInvoiceFrnFilter.currencyUnit |
                            TzInvoiceFrnFilter.bankAccountFID |
                            TzInvoiceFrnFilter.bankAccountName |
                            TzInvoiceFrnFilter.payTermCode |
                            TzInvoiceFrnFilter.notConfirmedBalance |
                            TzInvoiceFrnFilter.notConfirmedBalanceFC |
                            TzInvoiceFrnFilter.discountPercent |
                            TzInvoiceFrnFilter.maxWithinDays |
                            TzInvoiceFrnFilter.isOpen;

            DateTime lastFiscalPeriodFrom = DateTime.Now;
            DateTime lastFiscalPeriodUntil = DateTime.Now;
            TzCommandError tmpError = GetDates(TZ_CI, ref lastFiscalPeriodFrom, ref lastFiscalPeriodUntil);
            if (tmpError != TzCommandError.OK)
                return tmpError;

            // Stichtag des Skontos
            DateTime discountDate = DateTime.Today;
            if (TZ_CI.ds_in.Tables.Contains("InvoiceFilter"))
            {
                DataTable filterTable = TZ_CI.ds_in.Tables["InvoiceFilter"];
                DataRow filter = filterTable.Rows[0];

                if (filterTable.Columns.Contains("personRoleFID") && !filter.IsNull("personRoleFID"))
                    DBMgr.Criteria.Add(TzInvoiceFilter.personRoleFID, TzSQLOperator.Equal, (int)filter["personRoleFID"]);

                if (filterTable.Columns.Contains("partyFID") && !filter.IsNull("partyFID"))
                    DBMgr.Criteria.Add(TzInvoiceFilter.partyFID, TzSQLOperator.Equal, (int)filter["partyFID"]);

                // mit den Rechnungen der folgenden Geschäftsjahre (manuelle Zahlung): ohne Grenze der Fälligkeit
                bool selectNextFY = filterTable.Columns.Contains("selectNextFY") && !filter.IsNull("selectNextFY") && (bool)filter["selectNextFY"];

                if (filterTable.Columns.Contains("invoiceFID") && !filter.IsNull("invoiceFID"))
                    DBMgr.Criteria.Add(TzInvoiceFilter.invoiceID, TzSQLOperator.Equal, (Guid)filter["invoiceFID"]);

                if (filterTable.Columns.Contains("openStatus") && !filter.IsNull("openStatus"))
                {
                    switch ((TzInvoiceSelectEnum)(int)filter["openStatus"])
                    {
                        case TzInvoiceSelectEnum.All:
                            if (!selectNextFY)
                                DBMgr.Criteria.Add(TzInvoiceFilter.dueDate, TzSQLOperator.LessOrEqual, lastFiscalPeriodUntil);
                            break;
                        case TzInvoiceSelectEnum.NotConfirmedOpen:
                            // offen, auch nach den noch nicht bestätigten Zahlungen (Zahlungsläufe)
                            DBMgr.Criteria.Add(TzInvoiceFrnFilter.notConfirmedBalance, TzSQLOperator.NotEqual, 0);
                            if (!selectNextFY)
                                DBMgr.Criteria.Add(TzInvoiceFilter.dueDate, TzSQLOperator.LessOrEqual, lastFiscalPeriodUntil);
                            break;
                    }
                }

                if (filterTable.Columns.Contains("discDate") && !filter.IsNull("discDate"))
                    discountDate = (DateTime)filter["discDate"];

                // Rechnungen eines Zeitraums (BizBus InvoiceQueryMsgHandler über CMD_INVOICE_GET)
                if (filterTable.Columns.Contains("dateFrom") && filterTable.Columns.Contains("dateUntil"))
                {
                    DBMgr.Criteria.Add(TzInvoiceFilter.invoiceDate, TzSQLOperator.GreaterOrEqual, filter["dateFrom"]);
                    DBMgr.Criteria.Add(TzInvoiceFilter.invoiceDate, TzSQLOperator.LessOrEqual, filter["dateUntil"]);
                }
            }

            // die gewählten Rechnungen (Tabelle "Invoice" mit invoiceID; 015 TzFormReconcilationPaymentRun, FillReconciliationInvoices)
            if (TZ_CI.ds_in.Tables.Contains("Invoice") && TZ_CI.ds_in.Tables["Invoice"].Columns.Contains("invoiceID"))
                DBMgr.Criteria.Add(TzInvoiceFilter.invoiceID, TzSQLOperator.IN, TableColumnToArray(TZ_CI.ds_in.Tables["Invoice"], "invoiceID"));

            DBMgr.Criteria.Add(TzInvoiceFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
            DBMgr.Order.Add(TzInvoiceFilter.invoiceNum);
            DBMgr.SetParam(TzFieldParam.fiscalYearFID, TZ_CI.FiscalYearID);
            DBMgr.SetParam(TzFieldParam.discountDate, discountDate);

            DataTable invoiceTable;
            tmpError = DBMgr.dbSelect(out invoiceTable);
            if (tmpError != TzCommandError.OK)
                return tmpError;

            TZ_CI.AddOutTable(invoiceTable);

            // mit den Buchungen der Rechnungen (withPostings; BizBus InvoiceQueryMsgHandler liest je Beleg die Positionen)
            if (TZ_CI.ds_in.Tables.Contains("InvoiceFilter") && TZ_CI.ds_in.Tables["InvoiceFilter"].Columns.Contains("withPostings"))
            {
                var invoiceIDArray = TableColumnToArray(invoiceTable, "invoiceID");
                DBMgr.Table = TzTable.Posting;
                DBMgr.SelFlt = DBMgr.SelFlt.All;
                DBMgr.FrnFlt = DBMgr.FrnFlt.Empty | TzPostingFrnFilter.accountCode | TzPostingFrnFilter.vatCode;
                DBMgr.Criteria.Add(TzPostingFilter.invoiceFID, TzSQLOperator.In, invoiceIDArray);
                TzDataTable postingsTable;
                tmpError = DBMgr.dbSelectSplit(out postingsTable, invoiceIDArray);
                if (tmpError != TzCommandError.OK)
                    return tmpError;
                TZ_CI.AddOutTable(postingsTable);
            }
            return TzCommandError.OK;
        }
    }
}
