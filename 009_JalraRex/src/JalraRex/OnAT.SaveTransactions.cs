/*
 * Saves a batch of accounting transactions together with their postings and any invoice,
 * transaction link, recurrent link or report rows sent with them, then re-saves closing payments
 * that are affected by a currency rate. bllSaveTransactions reads the tables from the client's
 * input DataSet and runs TransactionRowProcessing on each transaction row to settle its fiscal
 * year, number range and document number. It then writes every table in one Import call and walks
 * the postings to find closing payments that must take the posting's paymentRate, passing them to
 * OnPayment.SavePayment. TransactionRowProcessing keeps one dictionary of TzTransactionNumberArray
 * objects, keyed by number range ID, shared across all rows of a batch, so numbers given to
 * earlier rows are seen by later ones. The save ends by adding a UserSettings table with the last
 * saved transaction to the output.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;
using System.Collections.Concurrent;
using System.Linq;

namespace JalraRex
{
    internal partial class OnAT : SQLTransaction
    {
        // FindTransactionLinkTable steht im Build in SQLServer/SQLTransaction/Transaction/Transaction/OnAT.GetTransaction.cs (dorthin verschoben)

        #region bllSaveTransactions
        internal static TzCommandError bllSaveTransactions(TzNetClient TZ_CI)
        {
            // tzError stays TZE_NO_ERROR unless a step fails; every failing step returns its error
            // at once and skips all remaining steps.
            TzCommandError tzError = TzCommandError.TZE_NO_ERROR;

            // dsTMP_In is the same object as TZ_CI.ds_in, which the payment loop below clears, so
            // every read of the input tables happens before that loop.
            DataSet dsTMP_In = TZ_CI.ds_in;
            DataSet dsTMP_Out = TZ_CI.ds_out;

            // A single TzDBManager serves all queries in the payment loop; each query sets Table,
            // the filters and Criteria before it runs.
            TzDBManager dbManager = new TzDBManager(TZ_CI);

            // Transaction and Posting are required input and are wrapped without a presence check,
            // unlike the optional tables below.
            TzDataTable dt_Transaction = new TzDataTable(dsTMP_In.Tables["Transaction"]);
            TzDataTable dt_Posting = new TzDataTable(dsTMP_In.Tables["Posting"]);
            TzDataTable dt_Invoice = null;
            TzDataTable dt_TransactionLink = null;

            TzDataTable dt_RecurrentTransactionLink = null;

            TzDataTable dt_ReportTransaction = null;

            // RecurrentTransactionLink is used only when the optional-input check passes; the XOR
            // takes transactionID out of the All filter, so every other column of that table is
            // checked.
            if (TzDataManager.CheckOptionalInputValues(TZ_CI, TzTable.RecurrentTransactionLink, -1, new TzFilter(typeof(TzRecurrentTransactionLinkFilter)).All ^ TzRecurrentTransactionLinkFilter.transactionID) == TzCommandError.TZE_NO_ERROR)
            {
                dt_RecurrentTransactionLink = new TzDataTable(dsTMP_In.Tables["RecurrentTransactionLink"]);
            }

            // TransactionLink
            if (CheckOnOptionalInputValues(TZ_CI.ds_in, "TransactionLink", -1,
                    new object[]
                    {
                        "originTransactionFID", "System.Guid",
                        "linkedTransactionFID", "System.Guid"
                    }) == TzCommandError.TZE_NO_ERROR)
            {
                // TransactionLink is used only when it carries originTransactionFID and
                // linkedTransactionFID as Guid columns.
                dt_TransactionLink = new TzDataTable(dsTMP_In.Tables["TransactionLink"]);
            }

            // Invoice
            if (dsTMP_In.Tables.Contains("Invoice"))
            {
                // Invoice needs only to exist; its columns are not checked here.
                dt_Invoice = new TzDataTable(dsTMP_In.Tables["Invoice"]);
            }

            // dictNumbers is passed to every TransactionRowProcessing call, so two rows drawing
            // from the same range get consecutive numbers instead of the same one.
            Dictionary<int, TzTransactionNumberArray> dictNumbers = new Dictionary<int, TzTransactionNumberArray>();
            // dictTRow maps each transaction GUID to its row, so the payment loop can read the
            // document date of a posting's own transaction.
            Dictionary<Guid, TzDataRow> dictTRow = new Dictionary<Guid, TzDataRow>();
            // A single transaction that names an optionalTransactionFID is saved as a new
            // transaction under a fresh GUID and is tied to the named one through a
            // ReportTransaction row.
            if (dt_Transaction.Rows.Count == 1 && dt_Transaction.Rows[0][TzTransactionFrnFilter.optionalTransactionFID].GuidValue != Guid.Empty)
            {
                Guid newTransactionGuid = Guid.NewGuid();
                Guid optionalGuid = dt_Transaction.Rows[0][TzTransactionFrnFilter.optionalTransactionFID].GuidValue;
                dt_Transaction.Rows[0][TzTransactionFilter.GUID].Value = newTransactionGuid;
                // Every posting is moved onto the new GUID so that postings and header still match
                // after the header's GUID is replaced.
                foreach (TzDataRow row in dt_Posting.Rows)
                {
                    row[TzPostingFilter.transactionHdrFID].Value = newTransactionGuid;
                }
                if (dt_Invoice != null)
                {
                    // Only the first invoice row is moved to the new GUID.
                    dt_Invoice.Rows[0][TzInvoiceFilter.transactionFID].Value = newTransactionGuid;
                }

                // The ReportTransaction table is built here with one row pairing the new
                // transaction (transactionFID) with the given one (originalTransactionFID).
                dt_ReportTransaction = new TzDataTable(TzTable.ReportTransaction);
                TzDataRow rt_Row = dt_ReportTransaction.NewRow();
                rt_Row[TzReportTransactionFilter.transactionFID].Value = newTransactionGuid;
                rt_Row[TzReportTransactionFilter.originalTransactionFID].Value = optionalGuid;
                dt_ReportTransaction.Rows.Add(rt_Row);

            }

            foreach (TzDataRow row in dt_Transaction.Rows)
            {
                dictTRow[row.Guid] = row;
                // TransactionRowProcessing writes numRangeFID, fiscalYearFID and docNum back into
                // the row, so the exported table below carries the resolved values.
                tzError = TransactionRowProcessing(TZ_CI, row, null, dictNumbers);
                if (tzError != TzCommandError.TZE_NO_ERROR)
                {
                    return tzError;
                }
            }

            // dsIn gathers the exported tables so that all of them go to the database in a single
            // Import call.
            DataSet dsIn = new DataSet();

            dsIn.Tables.Add(dt_Transaction.Export());
            dsIn.Tables.Add(dt_Posting.Export());
            if (dt_Invoice != null)
            {
                dsIn.Tables.Add(dt_Invoice.Export());
            }
            if (dt_TransactionLink != null)
            {
                dsIn.Tables.Add(dt_TransactionLink.Export());
            }

            TzDataManager tzDataManager = new TzDataManager(TZ_CI, true);
            // clearFilter starts with Transaction and gains ReportTransaction and
            // RecurrentTransactionLink only when those tables are part of dsIn.
            TzFilter clearFilter = TzFilter.EmptyFilter | TzTable.Transaction;

            if (dt_ReportTransaction != null)
            {
                dsIn.Tables.Add(dt_ReportTransaction.Export());
                clearFilter |= TzTable.ReportTransaction;
            }

            if (dt_RecurrentTransactionLink != null)
            {
                dsIn.Tables.Add(dt_RecurrentTransactionLink.Export());
                clearFilter |= TzTable.RecurrentTransactionLink;
            }

            // Import runs before the payment loop, so the transactions are already written when
            // the loop reads the database or returns a warning.
            tzError = tzDataManager.Import(TzImportKind.Records, clearFilter, dsIn);
            if (tzError != TzCommandError.TZE_NO_ERROR)
            {
                return tzError;
            }
            dsIn.Dispose();
            dsIn = null;

            // withWarnings defaults to true and is replaced only when ValuationSettings has
            // exactly one row and a withWarnings column.
            bool withWarnings = true;
            DataTable dtValuationSettings = TZ_CI.ds_in.Tables["ValuationSettings"];
            if (dtValuationSettings != null && dtValuationSettings.Rows.Count == 1 && dtValuationSettings.Columns.Contains("withWarnings"))
            {
                withWarnings = (bool)TZ_CI.ds_in.Tables["ValuationSettings"].Rows[0]["withWarnings"];
            }

            foreach (TzDataRow postingROW in dt_Posting.Rows)
            {
                // inv_hdrFID takes the posting's transactionDtlFID, which is matched against
                // invoiceFID below, and inv_dtlFID takes its transactionHdrFID, the posting's own
                // transaction.
                Guid inv_hdrFID = postingROW[TzPostingFilter.transactionDtlFID].GuidValue;
                Guid inv_dtlFID = postingROW[TzPostingFilter.transactionHdrFID].GuidValue;
                // A posting qualifies when it points at a different, non-empty transaction,
                // nothing is settled yet and it has a non-zero currency rate; for example
                // settledAmount 0 and currencyRate 1.1 qualifies, while settledAmount 0 and
                // currencyRate 0 does not.
                if (inv_dtlFID != inv_hdrFID && inv_hdrFID != Guid.Empty && postingROW[TzPostingFilter.settledAmount].DecimalValue == decimal.Zero && postingROW[TzPostingFilter.currencyRate].DecimalValue != decimal.Zero)
                {
                    // The dictionary indexer is used, so the posting's transactionHdrFID must be
                    // one of the transactions of this batch.
                    DateTime txDocDate = dictTRow[inv_dtlFID][TzTransactionFilter.txDocDate].DateValue;
                    // burdaki tüm closing hareketlerinin(accountingProcessKind==4) kayıtlarçekip banka payment run kayıtlarınıda çekmek gerekli(useKind==3)

                    dbManager.Table = TzTable.Posting;
                    // The query returns distinct transactionHdrFID, useKind and transactionKind of
                    // postings that meet every criterion below: dated on or after this
                    // transaction's document date, accountingProcessKind 4, whose false, and
                    // pointing at the same invoice.
                    dbManager.SelFlt = dbManager.SelFlt.Empty | TzPostingFilter.transactionHdrFID;
                    dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzPostingFrnFilter.useKind | TzPostingFrnFilter.transactionKind;

                    dbManager.Criteria.Add(TzPostingFrnFilter.txDocDate, TzSQLOperator.greaterOrEqual, txDocDate, true);
                    dbManager.Criteria.Add(TzPostingFrnFilter.accountingProcessKind, TzSQLOperator.equal, 4, true);
                    dbManager.Criteria.Add(TzPostingFrnFilter.whose, TzSQLOperator.equal, false, true);
                    dbManager.Criteria.Add(TzPostingFilter.transactionDtlFID, TzSQLOperator.equal, inv_hdrFID, true);

                    TzDataTable drTxs;
                    tzError = dbManager.dbSelectDistinct(out drTxs);
                    if (tzError != TzCommandError.TZE_NO_ERROR)
                    {
                        return tzError;
                    }

                    // Each found row is one closing transaction that has to be saved again with
                    // the new payment rate.
                    foreach (TzDataRow drTx in drTxs.Rows)
                    {
                        // uyarı verip durdur: İşleme devam ettiğinde içeride ödeme fişi açılmalı
                        if (withWarnings)
                        {
                            // With warnings on, the first closing transaction found stops the
                            // method with this warning, after the import has already been done.
                            return TzCommandError.TZ_WARNING_NEED_PAYMENT_TO_VALUE_CURRENCY_DIFFERENCE;
                        }

                        Guid closingTxGuid = drTx[TzPostingFilter.transactionHdrFID].GuidValue;
                        DataTable dt_Dtl = null, dt_Inv = null, dt_Ref = null, dt_Det = null, dt_Frn = null;
                        // GetPaymentDetail fills five detail tables for the closing transaction;
                        // only dt_Dtl and dt_Inv are passed on to SavePayment.
                        tzError = OnPayment.GetPaymentDetail(TZ_CI, closingTxGuid, true, ref dt_Dtl, ref dt_Inv, ref dt_Ref, ref dt_Det, ref dt_Frn);
                        if (tzError != TzCommandError.TZE_NO_ERROR)
                        {
                            return tzError;
                        }

                        foreach (DataRow row in dt_Inv.Rows)
                        {
                            // Only invoice lines for the current posting's invoice are changed;
                            // lines for other invoices in the same payment keep their rate.
                            if ((System.Guid) row["invoiceFID"] == inv_hdrFID)
                            {
                                row["paymentRate"] = postingROW[TzPostingFilter.paymentRate].Value;
                                // toPayKC is recalculated by TzFormat.CalcAmount from toPay, the
                                // posting's paymentRate and a factor of one.
                                row["toPayKC"] = TzFormat.CalcAmount((decimal) row["toPay"],
                                    postingROW[TzPostingFilter.paymentRate].DecimalValue, decimal.One);
                            }
                        }

                        // SavePayment takes its input from TZ_CI.ds_in, so the client's original
                        // input tables are dropped here to make room for the payment tables.
                        TZ_CI.ds_in.Tables.Clear();
                        TZ_CI.ds_out.Tables.Clear();

                        #region Transactions
                        // The full row of the closing transaction is loaded so that SavePayment
                        // receives its header.
                        dbManager.Table = TzTable.Transaction;
                        dbManager.SelFlt = dbManager.SelFlt.All;
                        dbManager.Criteria.Add(TzTransactionFilter.GUID, TzSQLOperator.equal, closingTxGuid, true);
                        TzDataTable dt_Transactions;
                        tzError = dbManager.dbSelect(out dt_Transactions);
                        if (tzError != TzCommandError.TZE_NO_ERROR)
                        {
                            return tzError;
                        }
                        //detail
                        if(drTx[TzPostingFrnFilter.useKind].IntValue == 3)
                        {
                            // A closing transaction with useKind 3 also brings its PaymentRun
                            // rows, found by paymentTransactionFID.
                            dbManager.Table = TzTable.PaymentRun;
                            dbManager.SelFlt = dbManager.SelFlt.All;
                            dbManager.Criteria.Add(TzPaymentRunFilter.paymentTransactionFID, TzSQLOperator.equal, closingTxGuid, true);
                            DataTable dt_PaymentRun;
                            tzError = dbManager.dbSelect(out dt_PaymentRun);
                            if (tzError != TzCommandError.TZE_NO_ERROR)
                            {
                                return tzError;
                            }

                            TZ_CI.ds_in.Tables.Add(dt_PaymentRun);
                        }
                        
                        TZ_CI.ds_in.Tables.Add(dt_Dtl);
                        TZ_CI.ds_in.Tables.Add(dt_Inv);

                        // The transaction header is added to ds_in after the detail tables, so
                        // SavePayment gets header, details, invoice lines and any payment run
                        // together.
                        dt_Transactions.ExportToDataSet(TZ_CI.ds_in);
                        tzError = OnPayment.SavePayment(TZ_CI.ds_in, TZ_CI.ds_out, TZ_CI);
                        if (tzError != TzCommandError.TZE_NO_ERROR)
                        {
                            return tzError;
                        }

                        // Clearing again leaves ds_in empty for the next closing transaction and
                        // for the end of the method.
                        TZ_CI.ds_in.Tables.Clear();
                        TZ_CI.ds_out.Tables.Clear();
                        #endregion
                    }
                }
            }

            #region UserLastTransaction

            // INSERT_OR_UPDATE LAST USER TRANSACTION

            TzTransactionManager LvtManager = (tzDataManager.GetManager(TzTable.Transaction) as TzTransactionManager);

            Guid lastTransactionID = LvtManager.lastTransactionID;
            // The output table has a single row holding the last transaction FID and isLastInsert
            // from the Transaction manager used by the import, and an empty
            // previousTransactionFID.
            DataTable dtLastUserTransaction = new DataTable("UserSettings");
            // The row is added before the columns exist; DataTable adds the columns to that row as
            // they are created.
            dtLastUserTransaction.Rows.Add(dtLastUserTransaction.NewRow());
            dtLastUserTransaction.Columns.Add("previousTransactionFID", typeof(Guid));
            dtLastUserTransaction.Columns.Add("lastTransactionFID", typeof(Guid));
            dtLastUserTransaction.Columns.Add("isLastInsert", typeof(bool));

            dtLastUserTransaction.Rows[0]["lastTransactionFID"] = LvtManager.lastTransactionID;
            dtLastUserTransaction.Rows[0]["previousTransactionFID"] = Guid.Empty;
            dtLastUserTransaction.Rows[0]["isLastInsert"] = LvtManager.isLastInsert;

            // The UserSettings table is handed to the client as output of this command.
            TZ_CI.AddOutTable(dtLastUserTransaction);
            #endregion
            return tzError;
        }
        #endregion

        #region TransactionRowProcessing
        /// <summary>
        /// Settles a transaction row's fiscal year, number range and document number and writes
        /// them back into the row. The fiscal year comes from the row or the client; a date past
        /// its end moves the row to the year that contains the date, carrying over the range by ID
        /// or by code. A date before its start, or a range that cannot be resolved, hands the
        /// lookup to OnMDNumRange.GetByDocDateAndDocNum. A missing document number is taken from
        /// the range's counter, and a given number outside the range moves the row to the range
        /// that holds it. When defEnum is set, the chosen range is also stored in that column of
        /// the user's fiscal year record.
        /// </summary>
        internal static TzCommandError TransactionRowProcessing(TzNetClient TZ_CI, TzDataRow dr_Transaction, Enum defEnum, Dictionary<int,TzTransactionNumberArray> dictNumbers = null)
        {
            // Without a shared dictionary the counters start fresh from the database ranges for
            // this call only.
            if(dictNumbers == null)
            {
                dictNumbers = new Dictionary<int, TzTransactionNumberArray>();
            }
            TzCommandError tzError = TzCommandError.TZE_NO_ERROR;

            TzDBManager dbManager = new TzDBManager(TZ_CI); 

            int fiscalYearID = dr_Transaction[TzTransactionFilter.fiscalYearFID].IntValue;
            // A fiscalYearFID of -1 stands for the client's current fiscal year.
            if (fiscalYearID == -1) { fiscalYearID = TZ_CI.FiscalYearID; }
            int docNum = dr_Transaction[TzTransactionFilter.docNum].IntValue;
            DateTime txDocDate = dr_Transaction[TzTransactionFilter.txDocDate].DateValue;
            bool notCheckMDNumRangeDate = dr_Transaction[TzTransactionFrnFilter.notCheckMDNumRangeDate].BooleanValue;

            DateTime FY_StartDate = DateTime.MinValue;
            DateTime FY_EndDate = DateTime.MinValue;
            DateTime FY_BCStartDate = DateTime.MinValue;
            DateTime FY_BCEndDate = DateTime.MinValue;
            // GetDates gives the start and end dates of that fiscal year, which decide below
            // whether the row belongs to a later or earlier year.
            tzError = GetDates(TZ_CI, ref FY_StartDate, ref FY_EndDate, ref FY_BCStartDate, ref FY_BCEndDate, fiscalYearID);
            if (tzError != TzCommandError.TZE_NO_ERROR)
            {
                return tzError;
            }
            if (docNum == -1)
            {
                // A row with no document number (-1) gets checkMDNumRange set to false.
                dr_Transaction[TzTransactionFrnFilter.checkMDNumRange].Value = false;
            }

            int numRangeID = dr_Transaction[TzTransactionFrnFilter.numRangeFID].IntValue;
            // new-year transaction
            if (txDocDate > FY_EndDate) // Transaction date after the FY end date?
            {
                // Only commands 5412 and 5409 look up the following fiscal year here; any other
                // command clears numRangeID so that the lookup by date below is used.
                if ((TZ_CI.Cmd == 5412) || (TZ_CI.Cmd == 5409))
                {
                    // Find the next financial year
                    dbManager.Table = TzTable.FiscalYear;
                    // The fiscal year wanted is the client's year whose open and close dates
                    // enclose txDocDate.
                    dbManager.SelFlt = dbManager.SelFlt.Empty | TzFiscalYearFilter.ID | TzFiscalYearFilter.defDocumentNumberFID;
                    dbManager.Criteria.Add(TzFiscalYearFilter.openDate, TzSQLOperator.lessOrEqual, txDocDate, true);
                    dbManager.Criteria.Add(TzFiscalYearFilter.closeDate, TzSQLOperator.greaterOrEqual, txDocDate, true);
                    dbManager.Criteria.Add(TzFiscalYearFilter.businessKindFID, TzSQLOperator.equal, TZ_CI.ClientID, true);
                    TzDataTable dt_FiscalYear = null;
                    tzError = dbManager.dbSelect(out dt_FiscalYear);
                    if (tzError != TzCommandError.TZE_NO_ERROR)
                    {
                        return tzError;
                    }
                    if (dt_FiscalYear.Rows.Count == 0)
                    {
                        // No fiscal year covers the document date, so ERROR_6021 is returned.
                        return TzCommandError.ERROR_6021;
                    }
                    fiscalYearID = dt_FiscalYear.Rows[0].ID;

                    // The given range is kept only if the same range ID also belongs to the new
                    // fiscal year.
                    if (numRangeID != -1)
                    {
                        // Search for a range ID in the new financial year that has the same code as the range
                        // originally selected for the operation carried out.
                        dbManager.Table = TzTable.NumRange;
                        dbManager.SelFlt = dbManager.SelFlt.Empty | TzNumRangeFilter.ID;
                        dbManager.Criteria.Add(TzNumRangeFilter.ID, TzSQLOperator.equal, numRangeID, true);
                        dbManager.Criteria.Add(TzNumRangeFilter.fiscalYearFID, TzSQLOperator.equal, fiscalYearID, true);
                        dbManager.Criteria.Add(TzNumRangeFrnFilter.businessKindFID, TzSQLOperator.equal, TZ_CI.ClientID, true);
                        TzDataTable dtNumRange = null;
                        tzError = dbManager.dbSelect(out dtNumRange);
                        if (tzError != TzCommandError.TZE_NO_ERROR)
                        {
                            return tzError;
                        }
                        if (dtNumRange.Rows.Count == 0)
                        {
                            // Otherwise its code is read from the client's current fiscal year, so
                            // a range with that code can be sought in the new year.
                            dbManager.Table = TzTable.NumRange;
                            dbManager.SelFlt = dbManager.SelFlt.Empty | TzNumRangeFilter.ID | TzNumRangeFilter.code;
                            dbManager.Criteria.Add(TzNumRangeFilter.ID, TzSQLOperator.equal, numRangeID, true);
                            dbManager.Criteria.Add(TzNumRangeFilter.fiscalYearFID, TzSQLOperator.equal, TZ_CI.FiscalYearID, true);
                            dbManager.Criteria.Add(TzNumRangeFrnFilter.businessKindFID, TzSQLOperator.equal, TZ_CI.ClientID, true);
                            dtNumRange = null;
                            tzError = dbManager.dbSelect(out dtNumRange);
                            if (tzError != TzCommandError.TZE_NO_ERROR)
                            {
                                return tzError;
                            }

                            // numRangeID is cleared first, so a missing range or missing code
                            // match ends with -1.
                            numRangeID = -1;
                            if (dtNumRange.Rows.Count > 0)
                            {
                                string lOldNumRange = dtNumRange.Rows[0][TzNumRangeFilter.code].StringTrimValue;
                                // search for suited range number
                                dbManager.Table = TzTable.NumRange;
                                dbManager.SelFlt = dbManager.SelFlt.Empty | TzNumRangeFilter.ID;
                                dbManager.Criteria.Add(TzNumRangeFilter.code, TzSQLOperator.equal, lOldNumRange, true);
                                dbManager.Criteria.Add(TzNumRangeFilter.fiscalYearFID, TzSQLOperator.equal, fiscalYearID, true);
                                dbManager.Criteria.Add(TzNumRangeFrnFilter.businessKindFID, TzSQLOperator.equal, TZ_CI.ClientID, true);
                                dtNumRange = null;
                                tzError = dbManager.dbSelect(out dtNumRange);
                                if (tzError != TzCommandError.TZE_NO_ERROR)
                                {
                                    return tzError;
                                }

                                if (dtNumRange.Rows.Count > 0)
                                {
                                    numRangeID = dtNumRange.Rows[0].ID;
                                }
                            }
                        } //if (dtNumRange.Rows.Count == 0)
                    } //if (numRangeID != -1)

                    // Get the AAN number range ID :
                    if (numRangeID == -1)
                    {
                        // Without a matching range the new fiscal year's default document number
                        // range is used.
                        numRangeID = dt_FiscalYear.Rows[0][TzFiscalYearFilter.defDocumentNumberFID].IntValue;

                        TzDataCell dataCell = dr_Transaction[TzTransactionFilter.docNum];
                        // docNum is cleared in the row and the local so that a fresh number from
                        // the new range is assigned below.
                        dataCell.Value = docNum = -1;
                    }
                }
                else // rows inserted additionally later in Transaction table
                {
                    // numRangeID -1 sends these rows to the date-based lookup that follows.
                    numRangeID = -1;
                }
            }
            else // Date not close to the end of the financial year
            {
                // If date lower than first day of current financial year...
                if (txDocDate < FY_StartDate)
                {
                    // Search for the previous open number range
                    numRangeID = -1;
                }
            }
            
            // Year not today or not insert operation
            if (numRangeID == -1)
            {
                TzDataTable dtFiscalYear = null;
                TzDataTable dtNumRanges = null;
                // Search the new financial year
                tzError = OnMDNumRange.GetByDocDateAndDocNum(TZ_CI, txDocDate, docNum, ref dtFiscalYear, ref dtNumRanges, ref numRangeID);
                if (tzError != TzCommandError.TZE_NO_ERROR)
                {
                    return tzError;
                }
                fiscalYearID = dtFiscalYear.Rows[0].ID;
            }

            // get all the number ranges
            dbManager.Table = TzTable.NumRange;
            // All ranges of the fiscal year are read in ascending startNum order; that order
            // builds the previous-range chain below.
            dbManager.SelFlt = dbManager.SelFlt.All;
            dbManager.Criteria.Add(TzNumRangeFilter.fiscalYearFID, TzSQLOperator.equal, fiscalYearID, true);
            dbManager.Order.Add(TzNumRangeFilter.startNum);
            TzDataTable dt_NumRange = null;
            tzError = dbManager.dbSelect(out dt_NumRange);
            if (tzError != TzCommandError.TZE_NO_ERROR)
            {
                return tzError;
            }

            TzTransactionNumberArray numberRange = null;
            TzTransactionNumberArray previousNum = null;
            foreach (TzDataRow row_Num in dt_NumRange.Rows)
            {
                TzTransactionNumberArray numberArray = null;
                // A range already in dictNumbers keeps the counter left by earlier rows of the
                // batch instead of being rebuilt from the database.
                if (dictNumbers.ContainsKey(row_Num.ID))
                {
                    numberArray = dictNumbers[row_Num.ID];
                }
                else
                {
                    // A new array gets the range's start and stop numbers and the array of the
                    // range just before it in startNum order.
                    numberArray = new TzTransactionNumberArray(row_Num.ID, 
                                                row_Num[TzNumRangeFilter.startNum].IntValue,
                                                row_Num[TzNumRangeFilter.stopNum].IntValue,
                                                previousNum);
                    dictNumbers.Add(row_Num.ID, numberArray);
                }
                previousNum = numberArray;
                if (row_Num.ID == numRangeID)
                {
                    // numberRange is the array for the selected range, or stays null if that range
                    // is not part of this fiscal year.
                    numberRange = numberArray;
                }
            }

            if (numberRange == null)
            {
                // A range not found in the fiscal year is stored as -1 and no document number is
                // assigned.
                numRangeID = -1;
            }
            else
            {
                // Eğer evrak numarası verilmediyse en son evrak numarasından sonrası otomatik verilir
                if (docNum <= 0)
                {
                    // A number is assigned only when the row has a GUID and no transaction with
                    // that GUID exists for the client yet; rows already saved keep their document
                    // number.
                    if (dr_Transaction.Guid != Guid.Empty)
                    {
                        dbManager.Table = TzTable.Transaction;
                        dbManager.SelFlt = dbManager.SelFlt.Empty | TzTransactionFilter.GUID;
                        dbManager.Criteria.Add(TzTransactionFilter.GUID, TzSQLOperator.equal, dr_Transaction.Guid, true);
                        dbManager.Criteria.Add(TzTransactionFrnFilter.businessKindFID, TzSQLOperator.equal, TZ_CI.ClientID, true);
                        DataTable transTable2 = null;
                        tzError = dbManager.dbSelect(out transTable2);
                        if (tzError != TzCommandError.TZE_NO_ERROR)
                        {
                            return tzError;
                        }
                        // Evrak ile daha önceden kayıtlı değilse
                        if (transTable2.Rows.Count == 0)
                        {
                            docNum = numberRange.CurrNum;
                            // The range's current number is passed to Add, and the value Add
                            // returns becomes the document number.
                            docNum = numberRange.Add(docNum);
                        }
                    }
                }
                else
                {
                    // Evrak numarası bulunulan aralığın altındaysa kontrol yap giriş/çıkış fişlerini bakma
                    if (docNum < numberRange.StartNum)
                    {
                        // A number below the range start is rejected with ERROR_6046 only when
                        // notCheckMDNumRangeDate is set; otherwise processing goes on.
                        if (notCheckMDNumRangeDate)
                        {
                            return TzCommandError.ERROR_6046;
                        }
                    }
                }
                // Aralığı bul
                if (docNum > 0)
                {
                    TzTransactionNumberArray numRange = null;
                    if (docNum < numberRange.StartNum)
                    {
                        // For a number below the range, the range with the highest start not above
                        // it is chosen; with ranges 1-999 and 1000-1999 and docNum 500, the range
                        // 1-999 is chosen.
                        numRange = (
                                from r in dictNumbers.Values
                                where r.StartNum <= docNum
                                orderby r.StartNum descending
                                select r).FirstOrDefault();
                    }
                    else if (docNum > numberRange.StopNum)
                    {
                        // For a number above the range, the range with the lowest start whose stop
                        // is at least the number is chosen; with 1000-1999 and 2000-2999 and
                        // docNum 2500, the range 2000-2999 is chosen.
                        numRange = (
                                from r in dictNumbers.Values
                                where r.StopNum >= docNum
                                orderby r.StartNum
                                select r).FirstOrDefault();
                    }
                    // dictNumbers can hold ranges of other fiscal years from earlier rows, so the
                    // match may come from any of them; if nothing matches, the range stays as it
                    // was.
                    if (numRange != null)
                    {
                        numRangeID = numRange.NumRangeID;
                    }
                }
            }


            // The resolved values go back into the row, which the caller then exports and imports.
            dr_Transaction[TzTransactionFrnFilter.numRangeFID].Value = numRangeID;
            dr_Transaction[TzTransactionFilter.fiscalYearFID].Value = fiscalYearID;
            dr_Transaction[TzTransactionFilter.docNum].Value = docNum;


            // With defEnum set, the chosen range is also written to that column of the user's
            // fiscal year record.
            if (defEnum != null)
            {
                // Kullanıcının bulduğu financial year'a kayıtlı user_financial_year bakılır
                dbManager.Table = TzTable.UserFiscalYear;
                dbManager.SelFlt = dbManager.SelFlt.Empty | TzUserFiscalYearFilter.ID;
                dbManager.Criteria.Add(TzUserFiscalYearFilter.fiscalYearFID, TzSQLOperator.equal, fiscalYearID, true);
                dbManager.Criteria.Add(TzUserFiscalYearFilter.userFID, TzSQLOperator.equal, TZ_CI.UserID, true);
                TzDataTable dt_UserFiscalYear = null;
                tzError = dbManager.dbSelect(out dt_UserFiscalYear);
                if (tzError != TzCommandError.TZE_NO_ERROR)
                {
                    return tzError;
                }
                int userFiscalYearId = -1;
                // Kayıtlı degilse...
                if (dt_UserFiscalYear.Rows.Count == 0)
                {
                    // If the user has no record for this fiscal year, one is created and its ID is
                    // used for the update.
                    tzError = TZ_CI.CreateUserFiscalYear_by_FiscalYear(fiscalYearID, out userFiscalYearId);
                    if (tzError != TzCommandError.TZE_NO_ERROR)
                    {
                        return tzError;
                    }
                }
                else
                {
                    userFiscalYearId = dt_UserFiscalYear.Rows[0].ID;
                }

                // user_financial_year belirlenen numaradan kayıt edilir
                dbManager.Table = TzTable.UserFiscalYear;
                // defEnum serves both as the update filter flag and as the column that receives
                // numRangeID.
                dbManager.UpdFlt = dbManager.UpdFlt.Empty | defEnum; // numRangeFID
                dbManager.DataRow[defEnum].Value = numRangeID;
                dbManager.Criteria.Add(TzUserFiscalYearFilter.ID, TzSQLOperator.equal, userFiscalYearId, true);
                tzError = dbManager.dbUpdate();
                // The result of the update is returned.
                return tzError;
            }

            return tzError;
        }
        #endregion
    }
}
