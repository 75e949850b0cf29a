/*
 * Collects one client's accounting data into DS_OUT for export. For each table named in
 * parent.TableFilter, it builds a TzCriteria from parent.ExportKind, fetches rows with
 * parent.FindData (or with this.dbm for link tables in full or verify runs) and adds the result to
 * DS_OUT. Transaction, posting, invoice, payment and payment-run tables go through AnonymizeData
 * first. The first failing query returns its error at once, and tables added before it stay in
 * DS_OUT. Nothing is fetched when parent.clientID is -1, and the link steps read hasTransactions,
 * which only the transaction step sets.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using IxtaVik;

namespace JalraRex
{
  /// <summary>
  ///  TzTransactionManager.
  /// </summary>
  internal partial class TzTransactionManager : TzBaseManager
  {
    /// <summary>
    /// Returns err, which starts as 0. After that it holds the result of the last query that ran,
    /// or the first error met.
    /// </summary>
    internal override TzCommandError Export()
    {
      TzCommandError err = 0;
      TzCriteria criteria = null;
      DataTable dt = null;
      DataTable dt_lnk = null;

      parent.GetFYDates();
      bool hasTransactions = false;

      HashSet<Guid> transIDs = new HashSet<Guid>();

      if (parent.clientID != -1)
      {
        if (parent.TableFilter.Contains(TzTable.Transaction))
        {
          criteria = new TzCriteria();
          // Only FiscalYearSummary and Mandalink add conditions. Any other kind, including Full,
          // passes an empty criteria object to FindData.
          switch (parent.ExportKind)
          {
            case TzExportKind.FiscalYearSummary: criteria.Add(TzTransactionFilter.fiscalYearID, TzSQLOperator.Equal, parent.fiscalYearID); break;
            // Mandalink limits rows to non-deleted transactions dated on or before
            // parent.mandalinkDocDate.
            case TzExportKind.Mandalink: criteria.Add(TzTransactionFilter.docDate, TzSQLOperator.LessThanOrEqual, parent.mandalinkDocDate);
                                          criteria.Add(TzTransactionFilter.isDeleted, TzSQLOperator.Equal, false);
                                          break;
          }
          // Transactions are sorted by document date, then document number, then ledger account.
          // Postings below are fetched with a null order.
          TzOrder order = new TzOrder();
          order.Add(TzTransactionFilter.docDate);
          order.Add(TzTransactionFilter.docNum);
          order.Add(TzTransactionFilter.ledgerAccountRef);
          err = parent.FindData(ref dt, TzTable.Transaction, TzTransactionFrnFilter.None, criteria, order);
          if (err != TzCommandError.None) return err;
          foreach (DataRow row in dt.Rows)
          {
            transIDs.Add((Guid)row[transactionID_name]);
          }
          DS_OUT.Tables.Add(AnonymizeData(dt));
          // hasTransactions is set only for partial, non-verify exports, because only those link
          // branches check it. Otherwise it stays false.
          if ((parent.ExportKind != TzExportKind.Full) && (!parent.isClientVerify))
          {
            hasTransactions = (dt.Rows.Count > 0);
          }

          criteria = new TzCriteria();
          switch (parent.ExportKind)
          {
            case TzExportKind.FiscalYearSummary: criteria.Add(TzPostingFrnFilter.fiscalYearID, TzSQLOperator.Equal, parent.fiscalYearID); break;
            case TzExportKind.Mandalink: criteria.Add(TzPostingFrnFilter.docDate, TzSQLOperator.LessThanOrEqual, parent.mandalinkDocDate);
                                          criteria.Add(TzPostingFrnFilter.isDeleted, TzSQLOperator.Equal, false);
                                          break;
          }
          // Cleared so FindData fills a new table through the ref parameter rather than getting
          // the transaction table already added to DS_OUT.
          dt = null;
          err = parent.FindData(ref dt, TzTable.Posting, TzPostingFrnFilter.None, criteria, null);
          if (err != TzCommandError.None) return err;
          DS_OUT.Tables.Add(AnonymizeData(dt));
        }

        if (parent.TableFilter.Contains(TzTable.Invoice))
        {
          criteria = new TzCriteria();
          Dictionary<TzFieldParam, object> prmList = new Dictionary<TzFieldParam, object>();
          dt = null;
          switch (parent.ExportKind)
          {
            case TzExportKind.FiscalYearSummary:
              {
                // Builds the condition: fiscalYearID equals the current year, OR applyingDate
                // falls in the year. In the first fiscal year the lower bound is left out, so any
                // applying date up to FYEnd matches.
                criteria.BeginGroup();
                criteria.Add(TzInvoiceFrnFilter.fiscalYearID, TzSQLOperator.Equal, parent.fiscalYearID);
                criteria.GroupOperator(TzSQLGroupOperator.Or);
                criteria.BeginGroup();
                if (!parent.IsFirstFY)
                {
                  criteria.Add(TzInvoiceFrnFilter.applyingDate, TzSQLOperator.GreaterThanOrEqual, parent.FYBegin);
                  criteria.GroupOperator(TzSQLGroupOperator.And);
                }
                criteria.Add(TzInvoiceFrnFilter.applyingDate, TzSQLOperator.LessThanOrEqual, parent.FYEnd);
                criteria.EndGroup();
                criteria.EndGroup();

                // AsOfDate is passed with the criteria to FindData as the FYEnd value for the
                // InvoiceBalanceViewAll filter.
                prmList.Add(TzFieldParam.AsOfDate, parent.FYEnd);
                err = parent.FindData(ref dt, TzTable.Invoice, TzInvoiceFilter.InvoiceBalanceViewAll, criteria, null, prmList);
                if (err != TzCommandError.None) return err;

                // In the first fiscal year the first query's rows are exported as they are, and
                // the merge below is skipped.
                if (parent.IsFirstFY)
                {
                  break;
                }

                // A second query reuses the same criteria and parameter objects after clearing
                // them. It selects non-deleted invoices closed and last modified after FYBegin
                // whose posting total is non-zero in either amount column.
                criteria.Reset();
                prmList.Clear();
                criteria.Add(TzInvoiceFilter.isDeleted, TzSQLOperator.Equal, false);
                criteria.Add(TzInvoiceFilter.closingDate, TzSQLOperator.GreaterThan, parent.FYBegin);
                criteria.Add(TzInvoiceFrnFilter.lastModificationDate, TzSQLOperator.GreaterThan, parent.FYBegin);
                criteria.GroupOperator(TzSQLGroupOperator.And);
                criteria.BeginGroup();
                criteria.Add(TzInvoiceFrnFilter.totalPostingsAmount, TzSQLOperator.NotEqual, 0);
                criteria.GroupOperator(TzSQLGroupOperator.Or);
                criteria.Add(TzInvoiceFrnFilter.totalPostingsAmountFC, TzSQLOperator.NotEqual, 0);
                criteria.EndGroup();

                prmList.Add(TzFieldParam.AsOfDate, parent.FYEnd);
                // LowerLimitDate is the day before FYBegin, while AsOfDate stays FYEnd, so the two
                // dates bound the period passed with this query.
                prmList.Add(TzFieldParam.LowerLimitDate, parent.FYBegin.AddDays(-1));
                prmList.Add(TzFieldParam.MinDateSql, TzDataColumn.SqlMinDateTime);

                DataTable dt_tmp = null;

                // The last argument combines TzFilter.EmptyFilter with the two posting-total
                // fields used in the criteria above.
                err = parent.FindData(ref dt_tmp, TzTable.Invoice, 
                                      TzInvoiceFilter.InvoiceBalanceViewAll,
                                      criteria, 
                                      null, prmList,
                                      TzFilter.EmptyFilter |
                                        TzInvoiceFrnFilter.totalPostingsAmount | 
                                        TzInvoiceFrnFilter.totalPostingsAmountFC);
                if (err != TzCommandError.None) return err;

                // Merges the second result into dt. For each row, dt is searched for a non-deleted
                // row with the same invoiceNum and personRoleFID. For example, if invoice 42 for
                // role 7 already exists, that row's totalAmount and totalAmountFC are replaced by
                // periodBalance and periodBalanceFC.
                foreach (DataRow trow in dt_tmp.Rows)
                {
                  DataRow[] rows = dt.Select(string.Format("invoiceNum = {0} AND personRoleFID = {1} AND isDeleted = false", trow["invoiceNum"], trow["personRoleFID"]));
                  // ins_row first points at the temporary row, so in the else branch its totals
                  // are overwritten before ImportRow copies it into dt.
                  DataRow ins_row = trow;
                  // Only the first match is updated. Any further non-deleted matches with the same
                  // invoice number and role keep their original totals.
                  if (rows.Length > 0)
                  {
                    ins_row = rows[0];
                    ins_row["totalAmount"] = trow["periodBalance"];
                    ins_row["totalAmountFC"] = trow["periodBalanceFC"];
                  }
                  else
                  {
                    ins_row["totalAmount"] = trow["periodBalance"];
                    ins_row["totalAmountFC"] = trow["periodBalanceFC"];
                    dt.ImportRow(ins_row);
                  }
                }
                break;
              }
            // Mandalink exports take non-deleted invoices that meet any one of three date tests.
            // These are: invoice date or applying date on or before parent.mandalinkDocDate, or
            // closing date after parent.DateBegin.
            case TzExportKind.Mandalink:
              {
                criteria.Add(TzInvoiceFilter.isDeleted, TzSQLOperator.Equal, false);
                criteria.BeginGroup();
                criteria.Add(TzInvoiceFrnFilter.invoiceDate, TzSQLOperator.LessThanOrEqual, parent.mandalinkDocDate);
                criteria.GroupOperator(TzSQLGroupOperator.Or);
                criteria.Add(TzInvoiceFilter.closingDate, TzSQLOperator.GreaterThan, parent.DateBegin);
                criteria.GroupOperator(TzSQLGroupOperator.Or);
                criteria.Add(TzInvoiceFrnFilter.applyingDate, TzSQLOperator.LessThanOrEqual, parent.mandalinkDocDate);
                criteria.EndGroup();

                prmList.Add(TzFieldParam.AsOfDate, parent.mandalinkDocDate);
                err = parent.FindData(ref dt, TzTable.Invoice, 
                                      TzInvoiceFilter.InvoiceBalanceViewAll,
                                      criteria, null, prmList);
                if (err != TzCommandError.None) return err;
                break;
              }
            // Every other export kind fetches invoices with an empty criteria object and an empty
            // parameter list.
            default:
              {
                err = parent.FindData(ref dt, TzTable.Invoice,
                                      TzInvoiceFilter.InvoiceBalanceViewAll,
                                      criteria, null, prmList);
                if (err != TzCommandError.None) return err;
                break;
              }
          }

          DS_OUT.Tables.Add(AnonymizeData(dt));
        }

        if (parent.TableFilter.Contains(TzTable.Payment))
        {
          criteria = new TzCriteria();
          switch (parent.ExportKind)
          {
            // Payments follow the same pattern as transactions: the fiscal-year match, or
            // non-deleted rows dated on or before the Mandalink date.
            case TzExportKind.FiscalYearSummary: criteria.Add(TzPaymentFrnFilter.fiscalYearID, TzSQLOperator.Equal, parent.fiscalYearID); break;
            case TzExportKind.Mandalink: criteria.Add(TzPaymentFrnFilter.docDate, TzSQLOperator.LessThanOrEqual, parent.mandalinkDocDate);
                                          criteria.Add(TzPaymentFrnFilter.isDeleted, TzSQLOperator.Equal, false);
                                          break;
          }
          dt = null;
          err = parent.FindData(ref dt, TzTable.Payment, TzPaymentFrnFilter.None, criteria, null);
          if (err != TzCommandError.None) return err;
          DS_OUT.Tables.Add(AnonymizeData(dt));
        }

        if (parent.TableFilter.Contains(TzTable.PaymentRun))
        {
          criteria = new TzCriteria();
          switch (parent.ExportKind)
          {
            case TzExportKind.FiscalYearSummary: criteria.Add(TzPaymentRunFrnFilter.fiscalYearID, TzSQLOperator.Equal, parent.fiscalYearID); break;
            // Payment runs are bounded by valueDate rather than a document date in Mandalink
            // exports.
            case TzExportKind.Mandalink: criteria.Add(TzPaymentRunFrnFilter.valueDate, TzSQLOperator.LessThanOrEqual, parent.mandalinkDocDate);
                                          criteria.Add(TzPaymentRunFrnFilter.isDeleted, TzSQLOperator.Equal, false);
                                          break;
          }
          dt = null;
          err = parent.FindData(ref dt, TzTable.PaymentRun, TzPaymentRunFrnFilter.None, criteria, null);
          if (err != TzCommandError.None) return err;
          DS_OUT.Tables.Add(AnonymizeData(dt));
        }

        if (parent.TableFilter.Contains(TzTable.TransactionLink))
        {
          // Reset so that a link table is added only when one of the branches below actually runs
          // a query.
          dt_lnk = null;
          // Full and verify exports select through this.dbm directly. They take every link row
          // where either the clientID or the clientId_TransactionCheck side equals the client.
          if ((parent.ExportKind == TzExportKind.Full) || (parent.isClientVerify))
          {
            this.dbm.Table = TzTable.TransactionLink;
            this.dbm.SelFlt = this.dbm.SelFlt.All;
            this.dbm.Criteria.Add(TzTransactionLinkFrnFilter.clientID, TzSQLOperator.Equal, parent.clientID);
            this.dbm.Criteria.GroupOperator(TzSQLGroupOperator.Or);
            this.dbm.Criteria.Add(TzTransactionLinkFrnFilter.clientId_TransactionCheck, TzSQLOperator.Equal, parent.clientID);
            err = this.dbm.dbSelect(out dt_lnk);
            if (err != TzCommandError.None) return err;
          }
          else
          {
            // In partial exports, links are fetched only when the transaction step returned rows.
            // If it did not, or if transactions were not in the table filter, no TransactionLink
            // table is added.
            if (hasTransactions)
            {
              criteria = new TzCriteria();
              switch (parent.ExportKind)
              {
                // A link matches when either its own fiscalYearID or its check-side fiscalYearID
                // equals the exported year.
                case TzExportKind.FiscalYearSummary:
                  criteria.Add(TzTransactionLinkFrnFilter.fiscalYearID, TzSQLOperator.Equal, parent.fiscalYearID);
                  criteria.GroupOperator(TzSQLGroupOperator.Or);
                  criteria.Add(TzTransactionLinkFrnFilter.fiscalYearID_TransactionCheck, TzSQLOperator.Equal, parent.fiscalYearID);
                  break;
                // Mandalink keeps links where (either client column equals the client) AND (either
                // timestamp is on or before parent.mandalinkDocDate). A link is included if at
                // least one side qualifies on each test.
                case TzExportKind.Mandalink:
                  criteria.GroupOperator(TzSQLGroupOperator.And);
                  criteria.BeginGroup();
                  criteria.Add(TzTransactionLinkFrnFilter.clientID, TzSQLOperator.Equal, parent.clientID);
                  criteria.GroupOperator(TzSQLGroupOperator.Or);
                  criteria.Add(TzTransactionLinkFrnFilter.clientId_TransactionCheck, TzSQLOperator.Equal, parent.clientID);
                  criteria.EndGroup();
                  criteria.GroupOperator(TzSQLGroupOperator.And);
                  criteria.BeginGroup();
                  criteria.Add(TzTransactionLinkFrnFilter.timestampLink, TzSQLOperator.LessThanOrEqual, parent.mandalinkDocDate);
                  criteria.GroupOperator(TzSQLGroupOperator.Or);
                  criteria.Add(TzTransactionLinkFrnFilter.timestampCheck, TzSQLOperator.LessThanOrEqual, parent.mandalinkDocDate);
                  criteria.EndGroup();
                  break;
              }
              // Unlike the FiscalYearSummary branch, the Mandalink branch adds its client
              // condition to the criteria here. TzTransactionLinkFrnFilter.clientID is also passed
              // as the filter argument.
              err = parent.FindData(ref dt_lnk, TzTable.TransactionLink, TzTransactionLinkFrnFilter.clientID, criteria, null);
              if (err != TzCommandError.None) return err;
            }
          }

          if (dt_lnk != null)
          {
            // Link tables are added to DS_OUT without AnonymizeData.
            DS_OUT.Tables.Add(dt_lnk);
          }
        }

        if (parent.TableFilter.Contains(TzTable.BankLink))
        {
          dt_lnk = null;
          // Bank links follow the transaction-link pattern, but the full and verify query matches
          // only the BankLink clientID column.
          if ((parent.ExportKind == TzExportKind.Full) || (parent.isClientVerify))
          {
            this.dbm.Table = TzTable.BankLink;
            this.dbm.SelFlt = this.dbm.SelFlt.All;
            this.dbm.Criteria.Add(TzBankLinkFrnFilter.clientID, TzSQLOperator.Equal, parent.clientID);
            err = this.dbm.dbSelect(out dt_lnk);
            if (err != TzCommandError.None) return err;
          }
          else
          {
            if (hasTransactions)
            {
              criteria = new TzCriteria();
              switch (parent.ExportKind)
              {
                // FiscalYearSummary filters bank links only by fiscal year. Mandalink requires
                // both the client and a timestamp on or before the Mandalink date.
                case TzExportKind.FiscalYearSummary: criteria.Add(TzBankLinkFrnFilter.fiscalYearID, TzSQLOperator.Equal, parent.fiscalYearID); break;
                case TzExportKind.Mandalink:
                  criteria.Add(TzBankLinkFrnFilter.clientID, TzSQLOperator.Equal, parent.clientID);
                  criteria.Add(TzBankLinkFrnFilter.timestamp, TzSQLOperator.LessThanOrEqual, parent.mandalinkDocDate);
                  break;
              }
              err = parent.FindData(ref dt_lnk, TzTable.BankLink, TzBankLinkFrnFilter.clientID, criteria, null);
              if (err != TzCommandError.None) return err;
            }
          }

          if (dt_lnk != null)
          {
            DS_OUT.Tables.Add(dt_lnk);
          }
        }

        // Only full exports also add the Balance and InvoiceBalance tables. These are fetched with
        // empty criteria and added without anonymization.
        if (parent.ExportKind == TzExportKind.Full)
        {
          criteria = new TzCriteria();
          DataTable dt_bkbal = null;
          err = parent.FindData(ref dt_bkbal, TzTable.Balance, TzBalanceFrnFilter.None, criteria, null);
          if (err != TzCommandError.None) return err;
          DS_OUT.Tables.Add(dt_bkbal);

          criteria = new TzCriteria();
          DataTable dt_inv_bal = null;
          err = parent.FindData(ref dt_inv_bal, TzTable.InvoiceBalance, TzInvoiceBalanceFrnFilter.None, criteria, null);
          if (err != TzCommandError.None) return err;
          DS_OUT.Tables.Add(dt_inv_bal);
        }
      }

      // Reached after every selected step succeeded, or directly when clientID is -1.
      return err;
    }
  }
}
