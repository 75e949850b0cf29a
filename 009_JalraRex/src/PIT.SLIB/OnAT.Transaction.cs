/*
 * Duplicates a cash, bank or sales invoice transaction of the current client onto the date given
 * in the input, and leaves the result in the output data set. The loaders GetInvoice or
 * GetTransaction first fill ds_out with the source data. The transaction row, its postings and,
 * for sales invoices, the invoice row are then edited in place under one new Guid and written
 * back. Foreign-currency postings are revalued at the current rate through GetRate and
 * FillUpDifference, which use the shared ratesCache and client fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Obbenix.Core.Common.Helpers;
using Obbenix.Core.ERP.Dto.Accounting;
using JalraRex.Utils;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Transakcie v evidencii faktúr - funkcie aplikačnej logiky
    /// </summary>
    internal partial class OnAT : SQLTransaction
    {
        // bllPrepareCommitDeleteTransaction, bllCommitDeleteTransaction, CommitDeleted: nach OnAT.CommitDeleted.cs verschoben (im Build)

        /// <summary>
        /// Клонирование существующей транзакции-фактуры (кассовой, банковской или выпущенной) на дату из входных данных.
        /// Создаётся дубликат транзакции (для выпущенной фактуры - также дубликат фактуры) и дубликаты проводок,
        /// суммы которых пересчитываются по текущему курсу валюты.
        /// </summary>
        internal static TzCommandError bllCloneTransaction(TzNetClient TZ_CI)
        {
            TzCommandError err = TzCommandError.OK;

            // Rejects the call unless the input has a Transactions table carrying the Guid and
            // TransactionType columns.
            err = TzDataManager.CheckInputValues(TZ_CI, TzTable.Transactions, 1, TzFilter.EmptyFilter | TzTransactionFilter.Guid | TzTransactionFilter.TransactionType);
            if (err != TzCommandError.OK)
                return err;

            // The input row supplies the source Guid, a fallback transaction type and the target
            // document date used for every copied row.
            TzDataRow tr = new TzDataTable(TzTable.Transactions, TZ_CI.ds_in).Rows[0];
            Guid trG = tr.Guid;
            Guid newTrG = Guid.NewGuid();
            TzTransactionType trt = (TzTransactionType)tr[TzTransactionFilter.TransactionType].IntValue;
            DateTime docDate = tr[TzTransactionFilter.DocDate].DateValue;
            Boolean countVAT = true;

            TzDBManager dbM = new TzDBManager(TZ_CI);
            dbM.Table = TzTable.Transactions;
            dbM.SelFlt = dbM.SelFlt.Empty | TzTransactionFilter.Guid | TzTransactionFilter.TransactionType | TzTransactionFilter.DocDate;
            // The client criterion limits the lookup to transactions of the calling client.
            dbM.Criteria.Add(TzTransactionFilter.Guid, TzSQLOperator.equal, trG);
            dbM.Criteria.Add(TzTransactionFrnFilter.ClientFID, TzSQLOperator.equal, TZ_CI.ClientID);
            TzDataTable trs = null;
            err = dbM.dbSelect(out trs);
            if (err != TzCommandError.OK)
                return err;

            DataSet src = TZ_CI.ds_out;

            // When the stored transaction is found, its type replaces the type sent by the caller.
            // Otherwise the input type is checked as sent.
            if (trs.Rows.Count > 0)
            {
                tr = new TzDataRow(trs.Rows[0]);
                trt = (TzTransactionType)tr[TzTransactionFilter.TransactionType].IntValue;
            }

            // Only the three invoice-like transaction types can be cloned. Any other type ends the
            // call before anything is loaded.
            if ((trt != TzTransactionType.CashInvoice) &&
                (trt != TzTransactionType.BankInvoice) &&
                (trt != TzTransactionType.SalesInvoice))
                return TzCommandError.errWrongTransactionType;

            DateTime dateBegin = DateTime.Now; DateTime dateEnd = DateTime.Now;
            err = GetDates(TZ_CI, ref dateBegin, ref dateEnd);// установка рабочего периода
            if (err != TzCommandError.OK)
                return err;

            TzDataRow mainInvoice = null;
            // The rate cache is reset on every call, and client is set from the client cache.
            // FilterPosting, GetRate and the later steps read these static fields.
            ratesCache = new Dictionary<int, decimal>();

            client = TZ_CI.sqlHelper.ClientCache[TZ_CI.ClientGUID];
            // Sales invoices share their Guid with the transaction, so the invoice is looked up
            // with the same trG. The insert right checked depends on the invoice's person role.
            if (trt == TzTransactionType.SalesInvoice)//если дубликат фактуры - проверяется доступ к фактурам
            {
                dbM.Table = TzTable.Invoices;
                dbM.SelFlt = dbM.SelFlt.Empty | TzInvoiceFilter.Guid | TzInvoiceFilter.PersonRole | TzInvoiceFilter.DateCreated;
                dbM.Criteria.Add(TzInvoiceFilter.Guid, TzSQLOperator.equal, trG);
                dbM.Criteria.Add(TzInvoiceFilter.ClientFID, TzSQLOperator.equal, TZ_CI.ClientID);
                TzDataTable invs = null;
                err = dbM.dbSelect(out invs);
                if (err != TzCommandError.OK)
                    return err;

                if (invs.Rows.Count == 0)
                    return TzCommandError.errDataNotFound;

                TzPersonRole prt = (TzPersonRole)invs.Rows[0][TzInvoiceFilter.PersonRole].IntValue;
                TzAccessArea accArea = (prt == TzPersonRole.Customer ? TzAccessArea.CustomerInvoices : TzAccessArea.ReceivedInvoices);
                if (!TZ_CI.Access(accArea, TzAccessMethod.Insert))
                    return TzCommandError.errAccessDenied;

                mainInvoice = invs.Rows[0];
                // After this call the invoice data sits in src (ds_out). The next line re-reads it
                // from there.
                err = OnInvoice.GetInvoice(TZ_CI, mainInvoice, true, false, true, ci_docNum: docDate); // получение оригинала на основе сущестующей фактуры
                if (err != TzCommandError.OK)
                    return err;

                mainInvoice = new TzDataTable(TzTable.Invoices, src).Rows[0];
                // The invoice gets the same new Guid as the transaction row and, further down, as
                // each posting's InvoiceGUID.
                mainInvoice.Guid = newTrG;
                DateTime dateCreated = mainInvoice[TzInvoiceFilter.DateCreated].DateValue;
                DateTime dateUsed = mainInvoice[TzInvoiceFilter.DateUsed].DateValue;
                // The gap between creation and use date is kept. For example, created on the 1st
                // and used on the 15th gives 14 days, so the clone is used 14 days after docDate.
                TimeSpan invoiceDiff = dateUsed.Subtract(dateCreated);
                // A non-negative Balance2 or a negative EUR total clears countVAT. The invoice
                // totals copied from the first posting are then negated.
                if ((mainInvoice[TzInvoiceFilter.Balance2].IntValue >= 0) || (mainInvoice[TzInvoiceFilter.TotalAmountEUR].DecimalValue < 0.0M))
                    countVAT = false;

                dateCreated = docDate;
                mainInvoice[TzInvoiceFilter.DateCreated].Value = (object)dateCreated;
                mainInvoice[TzInvoiceFilter.DateUsed].Value = (object)dateCreated.Add(invoiceDiff);

                mainInvoice[TzInvoiceFilter.UserModified].Value = (object)TZ_CI.UserID;
                mainInvoice[TzInvoiceFilter.TimeModified].Value = DateTime.Now;
                mainInvoice[TzInvoiceFrnFilter.AR].Value = false;
                mainInvoice[TzInvoiceFrnFilter.YamlPacked].Value = false;
                mainInvoice[TzInvoiceFilter.Processed].Value = false;
                mainInvoice[TzInvoiceFrnFilter.BookingType].Value = 0;
                mainInvoice[TzInvoiceFrnFilter.Dispatch].Value = false;
                // For the Client role, the control flag follows the client setting. The controller
                // is the current user, or -1 when control is off.
                if (prt == TzPersonRole.Client)
                {
                    mainInvoice[TzInvoiceFilter.Controlled].Value = client[TzClientFilter.Controlled].BooleanValue;
                    if (client[TzClientFilter.Controlled].BooleanValue)
                        mainInvoice[TzInvoiceFilter.ControlerFID].Value = TZ_CI.UserID;
                    else
                        mainInvoice[TzInvoiceFilter.ControlerFID].Value = -1;
                }
            }
            else
            {
                if (!TZ_CI.Access(TzAccessArea.AccountingDocuments, TzAccessMethod.Insert))
                    return TzCommandError.errAccessDenied;

                err = GetTransaction(TZ_CI, tr, ci_docNum: docDate);
                if (err != TzCommandError.OK)
                    return err;

                // The TransactionLink table is dropped so that the clone carries no links of the
                // source transaction.
                if (src.Tables.Contains("TransactionLink"))
                    src.Tables.Remove("TransactionLink");
            }

            // Without a transaction row in the loaded data, nothing is rewritten and the OK result
            // of the loader is returned.
            DataTable trTable = src.Tables[tr.TableName];
            if ((trTable != null) && (trTable.Rows.Count > 0))
            {
                tr = new TzDataRow(trTable.Rows[0]);
                tr.Guid = newTrG;
                // DocNumber 0 leaves the clone without a document number of its own, and the
                // fiscal year becomes the caller's current one.
                tr[TzTransactionFilter.DocNumber].Value = 0;
                tr[TzTransactionFilter.DocDate].Value = docDate;
                tr[TzTransactionFilter.UserModified].Value = TZ_CI.UserID;
                tr[TzTransactionFilter.FiscalYearFID].Value = TZ_CI.FiscalYearID;
                tr[TzTransactionFilter.TimeCreated].Value = DateTime.Now;
                tr[TzTransactionFilter.TimeModified].Value = DateTime.Now;
                tr[TzTransactionFilter.DeletedProposed].Value = false;
                tr[TzTransactionFilter.Processed].Value = false;
                tr[TzTransactionFrnFilter.YamlPacked].Value = false;
                // The table is emptied and refilled with just the edited header row.
                trTable.Clear();
                tr.ExportToDataRow(trTable);

                TzDataTable postings = new TzDataTable(TzTable.Postings, src);
                DataTable postingsTable = src.Tables[postings.TableName];
                // The postings table is emptied here. The postings are written back at the end,
                // after every posting has been edited.
                postingsTable.Clear();
                Boolean vat = client[TzClientFilter.VATPayer].BooleanValue;
                decimal diff = 0.0M; Boolean diffSet = false;
                foreach (TzDataRow p in postings.Rows)
                {
                    p[TzPostingFilter.TransactionGUID].Value = newTrG;
                    p[TzPostingFilter.Paired].Value = false;
                    if (trt == TzTransactionType.SalesInvoice)
                        p[TzPostingFilter.InvoiceGUID].Value = newTrG;
                    // Only postings with an account (AccountFID other than -1) go through
                    // FilterPosting.
                    if (p[TzPostingFilter.AccountFID].IntValue != -1)
                        FilterPosting(p, vat);
                    // Postings flagged as transaction amounts are not revalued. They serve as
                    // counterparts that absorb EUR differences.
                    if (!p[TzPostingFrnFilter.TransactionAmount].BooleanValue)
                    {
                        Nullable<decimal> rate; GetRate(p[TzPostingFrnFilter.CurrencyFID].IntValue, out rate);
                        if (err != TzCommandError.OK)
                            return err;

                        // A posting is recalculated only when a current rate exists and differs
                        // from its stored DocRate. The foreign Amount and VATAmount stay
                        // unchanged, and only the EUR values move.
                        if ((rate != null) && (rate != p[TzPostingFilter.DocRate].DecimalValue))
                        {
                            Boolean isDebit = p[TzPostingFilter.IsDebit].BooleanValue;
                            decimal sumEURValueOrg = p[TzPostingFilter.AmountEUR].DecimalValue;
                            diffSet = true;
                            decimal amtValueOrg = p[TzPostingFilter.Amount].DecimalValue;
                            decimal vatAmtValueOrg = p[TzPostingFilter.VATAmount].DecimalValue;
                            p[TzPostingFilter.DocRate].Value = (decimal)rate;
                            p[TzPostingFilter.AmountEUR].Value = TzFormat.CalcAmount(amtValueOrg, rate.Value, 1, client[TzClientFilter.UseRounding].BooleanValue);
                            p[TzPostingFilter.VATAmountEUR].Value = TzFormat.CalcAmount(vatAmtValueOrg, rate.Value, 1, client[TzClientFilter.UseRounding].BooleanValue);
                            // The EUR change is new minus old. For example, 80 becoming 82 gives
                            // 2.
                            decimal sumEURValue = p[TzPostingFilter.AmountEUR].DecimalValue - sumEURValueOrg;
                            if (sumEURValue != 0.0M)
                            {
                                // Counterparts are the flagged postings on the opposite side.
                                TzDataRow[] pairs = postings.Rows.Where(
                                    pair => (pair[TzPostingFilter.IsDebit].BooleanValue == !isDebit) &&
                                    (pair[TzPostingFrnFilter.TransactionAmount].BooleanValue)).ToArray<TzDataRow>();

                                // If FillUpDifference cannot place the change, it is collected in
                                // diff, negated for debit postings. A debit change of 2 adds -2.
                                if (!FillUpDifference(sumEURValue, pairs, vat))
                                    diff += sumEURValue * (isDebit ? -1 : 1);
                            }
                        }
                    }
                }

                // In debug mode a leftover diff is booked on a placeholder posting. A positive
                // diff becomes a debit and a negative one a credit, for the absolute amount: diff
                // -2 gives a credit of 2.
                if ((diff != 0.0M) && TZ_CI.IsDebug)
                {
                    Boolean isDebit = diff > 0.0M;
                    decimal sumEURValue = Math.Abs(diff);
                    TzDataRow p = new TzDataRow(TzTable.Postings);
                    p[TzPostingFilter.TransactionGUID].Value = newTrG;
                    p[TzPostingFilter.AmountEUR].Value = sumEURValue;
                    p[TzPostingFilter.IsDebit].Value = isDebit;
                    p[TzPostingFrnFilter.AccountNum].Value = "<diff. acc>";
                    p[TzPostingFilter.Text].Value = "Difference";
                    postings.Rows.Add(p);
                    // PostingCode is set after the row is added, so it equals the new row count,
                    // which is its position in the list.
                    p[TzPostingFilter.PostingCode].Value = postings.Rows.Count();
                }

                if (trt == TzTransactionType.SalesInvoice)
                {
                    TzDataRow p0 = postings.Rows.FirstOrDefault();
                    // Invoice totals and rate are taken from the first posting, only when at least
                    // one posting was revalued. The sign follows countVAT.
                    if ((p0 != null) && diffSet)
                    {
                        mainInvoice[TzInvoiceFilter.TotalAmountEUR].Value = p0[TzPostingFilter.AmountEUR].DecimalValue * (countVAT ? 1 : -1);
                        mainInvoice[TzInvoiceFilter.TotalAmount].Value = p0[TzPostingFilter.Amount].DecimalValue * (countVAT ? 1 : -1);
                        mainInvoice[TzInvoiceFilter.DocRate].Value = p0[TzPostingFilter.DocRate].Value;
                    }
                    DataTable invTable = src.Tables[mainInvoice.TableName];
                    invTable.Clear();
                    mainInvoice.ExportToDataRow(invTable);
                }
                foreach (TzDataRow pr in postings.Rows)
                    pr.ExportToDataRow(postingsTable);
                // With the output prepared, the result of AnalizeDefNumRange is the call's result.
                return AnalizeDefNumRange(TZ_CI);
            }

            return err;
        }
    }
}
