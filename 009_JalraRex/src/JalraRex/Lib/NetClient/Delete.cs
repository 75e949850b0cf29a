/*
 * Removes one or more fiscal years of the current client, together with the records that hang off
 * them, through one reused TzDBManager. The years' rows are read first, so their combined date
 * span can drive a CAMT report cleanup over the message bus and the rows can feed the identifier
 * removal at the end. The other steps each set a table and criteria and run a delete, or a select
 * then an update, in an order that clears dependent data before the FiscalYear rows. The first
 * failing step's error is returned at once, and later steps are skipped.
 */
using EasyNetQ;
using MediatR;
using Microsoft.EntityFrameworkCore;
using PnP.Core.Services.Builder.Configuration;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using IxtaVik;

namespace JalraRex
{
  public partial class TzNetClient : INetClient, IxtaVik.IQueryManager
  {
    /// <summary>
    /// Delete fiscal year.
    /// </summary>
    /// <param name="fiscalYears">List of fiscal years</param>
    /// <returns>Return delete error.</returns>
    private TzCommandError DeleteFiscalYear(List<int> fiscalYears)
    {
        TzCommandError result = TzCommandError.NoError;

        #region delete camt reports 
        // One manager instance serves every step below. Each step switches Table and adds its own
        // criteria before calling the database.
        TzDBManager dbm = new TzDBManager(this, false);

        dbm.Table = TzTable.FiscalYear;
        // Only the year number and its two boundary dates are read. The date columns feed the span
        // below, and the whole table is kept for TzRemover near the end.
        dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.FiscalYear | TzFiscalYearFilter.DateFrom | TzFiscalYearFilter.DateUntil;
        dbm.FrnFlt = dbm.FrnFlt.Empty | TzFiscalYearFrnFilter.ClientID;
        dbm.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.EqualTo, ClientID);
        dbm.Criteria.Add(TzFiscalYearFilter.FiscalYear, TzSQLOperator.In, fiscalYears);
        result = dbm.dbSelect(out DataTable dtfy);
        if (result != TzCommandError.NoError)
            return result;

        // The span runs from the earliest dateFrom to the latest dateUntil among the selected
        // years. For example, two years covering months 1–12 and 13–24 give a span from month 1 to
        // month 24. If no row matched, Min and Max on the empty sequence throw
        // InvalidOperationException.
        DateTime dateFrom = dtfy.AsEnumerable().Min(dr => (DateTime) dr["dateFrom"]);
        DateTime dateTo = dtfy.AsEnumerable().Max(dr => (DateTime) dr["dateUntil"]);

        // The list query carries only the date span. Every report the service returns for that
        // span is then deleted.
        Obbenix.Core.Messages.CamtReports.ListQuery listQuery = new Obbenix.Core.Messages.CamtReports.ListQuery();
        listQuery.DateFrom = dateFrom;
        listQuery.DateUntil = dateTo;

        (TzCommandError status, Obbenix.Core.Common.DTO.CamtReports.ListResult camtReports, string errorMsg) = Send<Obbenix.Core.Common.DTO.CamtReports.ListResult>(listQuery);
        if (status != TzCommandError.NoError)
        {
            return status;
        }

        // Reports are deleted one command at a time. The first failed delete stops the loop and
        // the method, so reports later in the list stay.
        foreach (Obbenix.Core.Common.DTO.CamtReports.Report camtReport in ((Obbenix.Core.Common.DTO.CamtReports.ListResult) camtReports).Reports)
        {
          Obbenix.Core.Messages.CamtReports.DeleteCommand deleteCamtReportCommand = new Obbenix.Core.Messages.CamtReports.DeleteCommand() { ReportId = camtReport.camtReportId};
          (TzCommandError deletestatus, MediatR.Unit _, string error) = Send<MediatR.Unit>(deleteCamtReportCommand);
          if (deletestatus != TzCommandError.NoError)
            return deletestatus;
        }
        #endregion

        #region delete standing orders
        // Standing-order invoices, invoice balances and reminder details are removed before the
        // invoices themselves are deleted further down.
        dbm.Table = TzTable.StandingOrderInvoice;
        dbm.Criteria.Add(TzStandingOrderInvoiceFrnFilter.FiscalYear, TzSQLOperator.In, fiscalYears);
        result = dbm.dbDelete();
        if (result != TzCommandError.NoError)
            return result;
        #endregion

        #region delete invoice balance
        dbm.Table = TzTable.InvoiceBalance;
        dbm.Criteria.Add(TzInvoiceBalanceFrnFilter.FiscalYear, TzSQLOperator.In, fiscalYears);
        // With the or group, a balance row is deleted if it belongs to one of the years or if its
        // source fiscal year is one of them.
        dbm.Criteria.GroupOperator(TzSQLGroupOperator.or);
        dbm.Criteria.Add(TzInvoiceBalanceFilter.SourceFiscalYearFID, TzSQLOperator.In, fiscalYears);
        result = dbm.dbDelete();
        if (result != TzCommandError.NoError)
            return result;
        #endregion

        #region delete reminder
        dbm.Table = TzTable.ReminderDetail;
        dbm.Criteria.Add(TzReminderDetailFrnFilter.FiscalYear, TzSQLOperator.In, fiscalYears);
        result = dbm.dbDelete();
        if (result != TzCommandError.NoError)
            return result;
        #endregion

        #region search and delete recurring posting
        dbm.Table = TzTable.RecurrentPosting;
        // Only the distinct source IDs of recurring postings whose destination year is being
        // removed are read. These IDs then select rows in three tables.
        dbm.SelFlt = dbm.SelFlt.Empty | TzRecurrentPostingFilter.SourceID;
        dbm.Criteria.Add(TzRecurrentPostingFrnFilter.DestYear, TzSQLOperator.In, fiscalYears);
        result = dbm.dbSelectDistinct(out TzDataTable dtrpDlt);
        if (result != TzCommandError.NoError)
            return result;

        // When no recurring posting targets these years, the three dependent deletes are skipped
        // entirely.
        if (dtrpDlt.Rows.Count > 0)
        {
            List<Guid> delRpGuRt = new List<Guid>();

            foreach (TzDataRow dr in dtrpDlt.Rows)
              delRpGuRt.Add(dr[TzRecurrentPostingFilter.SourceID].GuidValue);

            // The same ID list matches RecTranID in recurrent transactions and SourceID in
            // recurrent postings and recurrent transaction links.
            dbm.Table = TzTable.RecurrentTransaction;
            dbm.Criteria.Add(TzRecurrentTransactionFilter.RecTranID, TzSQLOperator.In, delRpGuRt);
            result = dbm.dbDelete();
            if (result != TzCommandError.NoError)
                return result;

            dbm.Table = TzTable.RecurrentPosting;
            dbm.Criteria.Add(TzRecurrentPostingFilter.SourceID, TzSQLOperator.In, delRpGuRt);
            result = dbm.dbDelete();
            if (result != TzCommandError.NoError)
                return result;

            dbm.Table = TzTable.RecurrentTransactionLink;
            dbm.Criteria.Add(TzRecurrentTransactionLinkFilter.SourceID, TzSQLOperator.In, delRpGuRt);
            result = dbm.dbDelete();
            if (result != TzCommandError.NoError)
                return result;
        }
        #endregion

        #region delete invoice
        dbm.Table = TzTable.Invoice;
        dbm.Criteria.Add(TzInvoiceFrnFilter.FiscalYear, TzSQLOperator.In, fiscalYears);
        result = dbm.dbDelete();
        if (result != TzCommandError.NoError)
            return result;
        #endregion

        #region delete payment
        dbm.Table = TzTable.Payment;
        dbm.Criteria.Add(TzPaymentFrnFilter.FiscalYear, TzSQLOperator.In, fiscalYears);
        result = dbm.dbDelete();
        if (result != TzCommandError.NoError)
            return result;
        #endregion

        #region delete payment run
        dbm.Table = TzTable.PaymentRun;
        dbm.Criteria.Add(TzPaymentRunFrnFilter.FiscalYear, TzSQLOperator.In, fiscalYears);
        result = dbm.dbDelete();
        if (result != TzCommandError.NoError)
            return result;
        #endregion

        #region delete postings
        dbm.Table = TzTable.Posting;
        dbm.Criteria.Add(TzPostingFrnFilter.FiscalYear, TzSQLOperator.In, fiscalYears);
        result = dbm.dbDelete();
        if (result != TzCommandError.NoError)
            return result;
        #endregion

        #region delete recurring transaction links
        // This pass removes the recurring transaction links tied to the years by fiscal year,
        // beyond those already removed by source ID above.
        dbm.Table = TzTable.RecurrentTransactionLink;
        dbm.Criteria.Add(TzRecurrentTransactionLinkFrnFilter.FiscalYear, TzSQLOperator.In, fiscalYears);
        result = dbm.dbDelete();
        if (result != TzCommandError.NoError)
            return result;
        #endregion

        #region delete bank links
        dbm.Table = TzTable.BankLink;
        dbm.Criteria.Add(TzBankLinkFrnFilter.FiscalYear, TzSQLOperator.In, fiscalYears);
        result = dbm.dbDelete();
        if (result != TzCommandError.NoError)
          return result;
        #endregion
        TzDataTable dt;

        #region search, update bank status and delete transaction links
        // The links are selected before they are deleted, because their source and destination IDs
        // are needed afterwards to reset postings. A link qualifies when either end lies in one of
        // the years.
        dbm.Table = TzTable.TransactionLink;
        dbm.SelFlt = dbm.SelFlt.Empty | TzTransactionLinkFilter.SourceID | TzTransactionLinkFilter.DestID;
        dbm.Criteria.Add(TzTransactionLinkFrnFilter.SourceFY, TzSQLOperator.In, fiscalYears);
        dbm.Criteria.GroupOperator(TzSQLGroupOperator.or);
        dbm.Criteria.Add(TzTransactionLinkFrnFilter.DestFY, TzSQLOperator.In, fiscalYears);
        result = dbm.dbSelect(out dt);
        if (result != TzCommandError.NoError)
          return result;

        dbm.Table = TzTable.TransactionLink;
        dbm.Criteria.Add(TzTransactionLinkFrnFilter.SourceFY, TzSQLOperator.In, fiscalYears);
        dbm.Criteria.GroupOperator(TzSQLGroupOperator.or);
        dbm.Criteria.Add(TzTransactionLinkFrnFilter.DestFY, TzSQLOperator.In, fiscalYears);
        result = dbm.dbDelete();
        if (result != TzCommandError.NoError)
          return result;

        // Both ends of every deleted link are gathered without duplicates. For example, rows (a,b)
        // and (b,c) yield [a,b,c].
        if (dt.Rows.Count > 0)
        {
            List<Guid> bankStatusIDs = new List<Guid>();

            foreach (TzDataRow dataRow in dt.Rows)
            {
              if (!bankStatusIDs.Contains(dataRow[TzTransactionLinkFilter.SourceID].GuidValue))
                bankStatusIDs.Add(dataRow[TzTransactionLinkFilter.SourceID].GuidValue);

              if (!bankStatusIDs.Contains(dataRow[TzTransactionLinkFilter.DestID].GuidValue))
                bankStatusIDs.Add(dataRow[TzTransactionLinkFilter.DestID].GuidValue);
            }

            // Postings whose bank status ID appears in the gathered list get BankJoining set to
            // false, so they no longer count as joined once their links are gone.
            dbm.Table = TzTable.Posting;
            dbm.UpdFlt = dbm.UpdFlt.Empty | TzPostingFilter.BankJoining;
            dbm.DataRow[TzPostingFilter.BankJoining].Value = (Boolean)false;
            dbm.Criteria.Add(TzPostingFilter.BankStatusID, TzSQLOperator.In, bankStatusIDs);
            result = dbm.dbUpdate();
            if (result != TzCommandError.NoError)
                return result;
        }
        #endregion


        #region delete transactions
        // Transactions, balances, budget periods, budgets, number ranges and user fiscal years are
        // cleared before the fiscal year rows they refer to.
        dbm.Table = TzTable.Transaction;
        dbm.Criteria.Add(TzTransactionFilter.FiscalYear, TzSQLOperator.In, fiscalYears);
        result = dbm.dbDelete();
        if (result != TzCommandError.NoError)
            return result;
        #endregion

        #region delete balances
        dbm.Table = TzTable.Balance;
        dbm.Criteria.Add(TzBalanceFilter.FiscalYear, TzSQLOperator.In, fiscalYears);
        result = dbm.dbDelete();
        if (result != TzCommandError.NoError)
            return result;
        #endregion

        #region delete budget periods
        dbm.Table = TzTable.BudgetPeriod;
        dbm.Criteria.Add(TzBudgetPeriodFrnFilter.FiscalYear, TzSQLOperator.In, fiscalYears);
        result = dbm.dbDelete();
        if (result != TzCommandError.NoError)
            return result;
        #endregion

        #region delete budgets
        dbm.Table = TzTable.Budget;
        dbm.Criteria.Add(TzBudgetFilter.FiscalYear, TzSQLOperator.In, fiscalYears);
        result = dbm.dbDelete();
        if (result != TzCommandError.NoError)
            return result;
        #endregion

        #region delete number ranges
        dbm.Table = TzTable.NumRange;
        dbm.Criteria.Add(TzNumRangeFilter.FiscalYear, TzSQLOperator.In, fiscalYears);
        result = dbm.dbDelete();
        if (result != TzCommandError.NoError)
            return result;
        #endregion

        #region delete user fiscal years
        dbm.Table = TzTable.UserFiscalYear;
        dbm.Criteria.Add(TzUserFiscalYearFilter.FiscalYear, TzSQLOperator.In, fiscalYears);
        result = dbm.dbDelete();
        if (result != TzCommandError.NoError)
            return result;
        #endregion

        #region delete fiscal years 
        // The FiscalYear rows are removed only after every dependent table above has been cleared
        // without error.
        dbm.Table = TzTable.FiscalYear;
        dbm.Criteria.Add(TzFiscalYearFilter.FiscalYear, TzSQLOperator.In, fiscalYears);
        result = dbm.dbDelete();
        if (result != TzCommandError.NoError)
            return result;
        #endregion

        #region delete identifiers
        // The remover works from the rows read at the start, since those rows no longer exist in
        // the database.
        TzRemover remover = new TzRemover(dtfy);

        result = remover.Remove(this, ds_out);
        if (result != TzCommandError.NoError)
            return result;
        #endregion

        // drop caches
        sqlHelper.ClientCache.GetData(ClientGUID).DeleteFiscalYears(fiscalYears);

        // Every earlier failure has already returned, so at this point result holds NoError from
        // the last step.
        return result;
    }

  }
}
