using System;
using System.Data;
namespace JalraRex
{
    // Prüfung vor dem Wechsel der Mandantenwährung (aus TzNetClient.ClientImportExport.cs hierher verschoben: der Rest dort ist noch nicht im Build);
    // TzCurrencyManager.PostImport ruft sie, wenn die Vorgaben eines bestehenden Mandanten ihre Währung neu setzen
    public partial class TzNetClient
    {
        /// <summary>
        /// Проверяет, можно ли поменять валюту у клиента
        /// </summary>
        public static IxtaVik.TzCommandError CheckCanChangeCurrency(IxtaVik.TzDBManager dbm, int clientFID)
        {
            int t_Count = 0;
            dbm.Table = IxtaVik.TzTable.Transaction;
            dbm.Criteria.Add(IxtaVik.TzTransactionFrnFilter.ClientFID, IxtaVik.TzSQLOperator.Equal, clientFID, true);
            IxtaVik.TzCommandError err = dbm.dbCount(out t_Count);
            if (err != IxtaVik.TzCommandError.OK)
            {
                return err;
            }
            if (t_Count > 0)
            {
                return IxtaVik.TzCommandError.DocumentsExist;
            }
            int invoiceCount = 0;
            dbm.Table = IxtaVik.TzTable.Invoice;
            dbm.Criteria.Add(IxtaVik.TzInvoiceFilter.iInvoiceCy, IxtaVik.TzSQLOperator.Equal, clientFID, true);
            err = dbm.dbCount(out invoiceCount);
            if (err != IxtaVik.TzCommandError.OK)
            {
                return err;
            }
            if (invoiceCount > 0)
            {
                return IxtaVik.TzCommandError.OpenItemsExist;
            }
            // Konten mit dauernden offenen Posten (OpenItemsFID/InvFID) hat dieses Schema nicht: die offenen Posten stehen
            // nur in Invoice (oben geprüft)
#if KONTEN_MIT_OFFENEN_POSTEN
            int accountCount = 0;
            dbm.Table = IxtaVik.TzTable.Account;
            dbm.Criteria.Add(IxtaVik.TzAccountFrnFilter.ClientFID, IxtaVik.TzSQLOperator.Equal, clientFID, true);
            dbm.Criteria.GroupOperator(IxtaVik.TzSQLGroupOperator.AndOperator);
            dbm.Criteria.BeginGroup();
            dbm.Criteria.Add(IxtaVik.TzAccountFilter.OpenItemsFID, IxtaVik.TzSQLOperator.Greater, 0, true);
            dbm.Criteria.GroupOperator(IxtaVik.TzSQLGroupOperator.OrOperator);
            dbm.Criteria.Add(IxtaVik.TzAccountFilter.InvFID, IxtaVik.TzSQLOperator.Greater, 0, true);
            dbm.Criteria.EndGroup();
            err = dbm.dbCount(out accountCount);
            if (err != IxtaVik.TzCommandError.OK)
            {
                return err;
            }
            if (accountCount > 0)
            {
                return IxtaVik.TzCommandError.PermanentOpenItemsExist;
            }
#endif
            int recurrentCount = 0;
            dbm.Table = IxtaVik.TzTable.RecurrentTransaction;
            dbm.Criteria.Add(IxtaVik.TzRecurrentTransactionFilter.rtrClientFID, IxtaVik.TzSQLOperator.Equal, clientFID, true);
            err = dbm.dbCount(out recurrentCount);
            if (err != IxtaVik.TzCommandError.OK)
            {
                return err;
            }
            if (recurrentCount > 0)
            {
                return IxtaVik.TzCommandError.RecurrentDocumentsExist;
            }
            DataTable dt_FY = null;
            dbm.Table = IxtaVik.TzTable.FiscalYear;
            dbm.SelFlt = IxtaVik.TzFilter.EmptyFilter | IxtaVik.TzFiscalYearFilter.FiscalYearID;
            dbm.Criteria.Add(IxtaVik.TzFiscalYearFilter.ClientNum, IxtaVik.TzSQLOperator.Equal, clientFID, true);
            err = dbm.dbSelect(out dt_FY);
            if (err != IxtaVik.TzCommandError.OK)
            {
                return err;
            }
            int reportFilterCount = 0;
            dbm.Table = IxtaVik.TzTable.ReportFilter;
            dbm.Criteria.Add(IxtaVik.TzReportFilterFilter.FilterClientFID, IxtaVik.TzSQLOperator.Equal, clientFID, true);
            dbm.Criteria.Add(IxtaVik.TzReportFilterFrnFilter.iReportCode, IxtaVik.TzSQLOperator.Equal, 59, true);
            err = dbm.dbCount(out reportFilterCount);
            if (err != IxtaVik.TzCommandError.OK)
            {
                return err;
            }
            if (reportFilterCount > 0)
            {
                return IxtaVik.TzCommandError.ReportFilterExists;
            }
            return IxtaVik.TzCommandError.OK;
        }
    }
}
