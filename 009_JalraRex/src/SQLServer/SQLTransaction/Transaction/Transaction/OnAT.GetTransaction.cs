using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Einen Beleg mit seinen Buchungen lesen (CMD_TRANSACTION_GET über bllGetTransaction): aus OnAT.cs dieses Ordners
    /// hierher verschoben und an das Schema der Installation angepasst (Transaction, Posting; Geschäftsjahr mit
    /// closedFlag, MWST-Perioden nur mit Beginn dateFrom). Lieferscheine (WaybillHeader), Kassenbelege (EasyPointCash)
    /// und Belegverknüpfungen von Lieferscheinen gibt es in diesem Schema nicht.
    /// </summary>
    internal partial class OnAT : SQLTransaction
    {
        internal static TzCommandError GetTransactionData(TzNetClient TZ_CI, TzDataRow transaction, DateTime? docDate = null)
        {
            TzCommandError errCode;
            DataTable dt_Transaction;
            DataTable dt_Posting;

            errCode = GetTransactionData(TZ_CI, transaction, out dt_Transaction, out dt_Posting, docDate);

            if (errCode != TzCommandError.NO_ERROR)
                return errCode;

            TZ_CI.ds_out.Tables.Add(dt_Transaction);

            if (!TZ_CI.ds_out.Tables.Contains("Posting"))
                TZ_CI.ds_out.Tables.Add(dt_Posting);

            return errCode;
        }

        internal static TzCommandError GetTransactionData(TzNetClient TZ_CI, IList<TzDataRow> transactions, out DataTable allTransaction, out DataTable allPosting)
        {
            TzCommandError errCode = TzCommandError.NO_ERROR;

            allTransaction = null;
            allPosting = null;

            foreach (TzDataRow transaction in transactions)
            {
                DataTable dt_Transaction;
                DataTable dt_Posting;
                errCode = GetTransactionData(TZ_CI, transaction, out dt_Transaction, out dt_Posting);

                if (errCode != TzCommandError.NO_ERROR)
                    return errCode;

                if (allTransaction == null)
                {
                    if (dt_Posting != null && dt_Posting.Rows.Count > 0)
                    {
                        allTransaction = dt_Transaction;
                        allPosting = dt_Posting;
                    }
                }
                else
                {
                    foreach (DataRow drTrans in dt_Transaction.Rows)
                    {
                        allTransaction.ImportRow(drTrans);
                    }
                    foreach (DataRow drPost in dt_Posting.Rows)
                    {
                        allPosting.ImportRow(drPost);
                    }
                }
            }
            return errCode;
        }

        internal static TzCommandError GetTransactionData(TzNetClient TZ_CI, TzDataRow transaction, out DataTable dt_Transaction, out DataTable dt_Posting, DateTime? docDate = null)
        {
            TzCommandError errCode;

            TzTransactionType transType = (TzTransactionType)transaction[TzTransactionFilter.FIDTransactionTypeID].IntValue;
            TzTransactionEditorType editorType = (TzTransactionEditorType)transaction[TzTransactionFrnFilter.EditorTypeFID].IntValue;
            TzDBManager dbMan = new TzDBManager(TZ_CI, TzTable.FiscalYear);
            bool isClosedFY = false;
            bool allowBookClosedFY = TZ_CI.ClientRow[TzClientFilter.AllowBookClosedFY].BooleanValue;
            // Buchen in abgeschlossenen Jahren: Recht, Geschäftsjahre zu ändern (ein eigenes Recht dafür gibt es hier nicht)
            bool hasFYRights = TZ_CI.Access(TzAccessArea.FISCAL_YEAR, TzAccessMethod.Modify);
            dt_Transaction = new DataTable("Transaction");
            dt_Posting = new DataTable("Posting");
            DataRow r;

            if (transaction.Guid == Guid.Empty)
            {
                dbMan.Table = TzTable.FiscalYear;
                dbMan.SelFlt = dbMan.SelFlt.Empty | TzFiscalYearFilter.ClosingFiscalYearFID | TzFiscalYearFilter.FromDate | TzFiscalYearFilter.ToDate;
                dbMan.Criteria.Add(TzFiscalYearFilter.FYID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
                TzDataTable dtFiscalYear;
                errCode = dbMan.dbSelect(out dtFiscalYear);
                if (errCode != TzCommandError.NO_ERROR)
                    return errCode;
                if (dtFiscalYear.Rows.Count == 0)
                    return TzCommandError.FISCAL_YEAR_NOT_EXIST;

                isClosedFY = dtFiscalYear.Rows[0][TzFiscalYearFilter.ClosingFiscalYearFID].BooleanValue;
                if (isClosedFY)
                {
                    if (!hasFYRights || !allowBookClosedFY)
                        return TzCommandError.FISCAL_YEAR_CLOSED;
                }

                if (docDate == null)
                {
                    // ohne Datum: heute, begrenzt auf das Geschäftsjahr (dateUntil ist der erste Tag danach)
                    DateTime fromDate = dtFiscalYear.Rows[0][TzFiscalYearFilter.FromDate].DateValue;
                    DateTime lastDate = dtFiscalYear.Rows[0][TzFiscalYearFilter.ToDate].DateValue.AddDays(-1);
                    docDate = transaction[TzTransactionFilter.DocumentDate].Assigned ? transaction[TzTransactionFilter.DocumentDate].DateValue : DateTime.Today;
                    if (docDate < fromDate)
                        docDate = fromDate;
                    else if (docDate > lastDate)
                        docDate = lastDate;
                }

                dt_Transaction.Columns.Add("transactionID", typeof(Guid));
                dt_Transaction.Columns.Add("transactionTypeFID", typeof(int));
                dt_Transaction.Columns.Add("transactionEditorTypeFID", typeof(int));
                dt_Transaction.Columns.Add("docType", typeof(string));
                dt_Transaction.Columns.Add("docDate", typeof(DateTime));
                dt_Transaction.Columns.Add("reportFID", typeof(Guid));
                r = dt_Transaction.NewRow();
                r["transactionID"] = Guid.Empty;
                r["transactionTypeFID"] = transType;
                r["transactionEditorTypeFID"] = editorType;
                r["docType"] = "";
                r["docDate"] = docDate;
                r["reportFID"] = transaction[TzTransactionFrnFilter.ReportProcFID].GuidValue;
                dt_Transaction.Rows.Add(r);

                dt_Posting = new TzDataRow(TzTable.Posting).ExportToDataTable().Clone();
            }
            else
            {
                dbMan.Table = TzTable.Transaction;
                dbMan.SelFlt = dbMan.SelFlt.All;
                dbMan.FrnFlt = dbMan.FrnFlt.Empty | TzTransactionFrnFilter.clientFID | TzTransactionFrnFilter.userName
                    | TzTransactionFrnFilter.creatorName | TzTransactionFrnFilter.numRangeFID;
                dbMan.Criteria.Add(TzTransactionFilter.TransactionID, TzSQLOperator.Equal, transaction.Guid);
                dbMan.Criteria.Add(TzTransactionFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
                errCode = dbMan.dbSelect(out dt_Transaction);
                if (errCode != TzCommandError.NO_ERROR)
                    return errCode;

                if (dt_Transaction.Rows.Count == 0)
                    return TzCommandError.TRANSACTION_NOT_FOUND;

                if (docDate == null)
                    docDate = dt_Transaction.Rows[0].GetSafeValue(TzTransactionFilter.DocumentDate, DateTime.Today);

                // das Geschäftsjahr des Belegdatums (dateUntil ist der erste Tag danach)
                dbMan.Table = TzTable.FiscalYear;
                dbMan.SelFlt = dbMan.SelFlt.Empty | TzFiscalYearFilter.ClosingFiscalYearFID | TzFiscalYearFilter.FromDate | TzFiscalYearFilter.ToDate;
                dbMan.Criteria.Add(TzFiscalYearFilter.Client, TzSQLOperator.Equal, TZ_CI.ClientID);
                dbMan.Criteria.Add(TzFiscalYearFilter.FromDate, TzSQLOperator.LessOrEqual, docDate);
                dbMan.Criteria.Add(TzFiscalYearFilter.ToDate, TzSQLOperator.Greater, docDate);

                TzDataTable dtFiscalYear;
                errCode = dbMan.dbSelect(out dtFiscalYear);
                if (errCode != TzCommandError.NO_ERROR)
                    return errCode;
                if (dtFiscalYear.Rows.Count == 1)
                    isClosedFY = dtFiscalYear.Rows[0][TzFiscalYearFilter.ClosingFiscalYearFID].BooleanValue;

                dt_Transaction.Columns.Add("transactionEditorTypeFID", typeof(int));
                dt_Transaction.Rows[0]["transactionEditorTypeFID"] = editorType;
                dt_Transaction.TableName = "Transaction";

                dbMan.Table = TzTable.Posting;
                dbMan.SelFlt = dbMan.SelFlt.All;
                dbMan.FrnFlt = dbMan.FrnFlt.Empty | TzPostingFrnFilter.transactionTypeFID | TzPostingFrnFilter.docDate
                    | TzPostingFrnFilter.accountCode | TzPostingFrnFilter.accountName | TzPostingFrnFilter.currencyFID
                    | TzPostingFrnFilter.currencyCode | TzPostingFrnFilter.currencyUnit | TzPostingFrnFilter.isKCAccount
                    | TzPostingFrnFilter.vatCode | TzPostingFrnFilter.vatAccountCode | TzPostingFrnFilter.costCenterCode;
                dbMan.Criteria.Add(TzPostingFilter.TransactionID, TzSQLOperator.Equal, transaction.Guid);
                dbMan.Order.Add(TzPostingFilter.SortOrder);
                errCode = dbMan.dbSelect(out dt_Posting);
                if (errCode != TzCommandError.NO_ERROR)
                    return errCode;

                if (dt_Posting.Rows.Count == 0)
                    return TzCommandError.TRANSACTION_CONTAINS_NO_POSTINGS;
            }

            dt_Transaction.Columns.Add("isClosedFY", typeof(bool));
            dt_Transaction.Rows[0]["isClosedFY"] = isClosedFY;
            dt_Transaction.Columns.Add("allowBookClosedFY", typeof(bool));
            dt_Transaction.Rows[0]["allowBookClosedFY"] = allowBookClosedFY;
            dt_Transaction.Columns.Add("hasFYRights", typeof(bool));
            dt_Transaction.Rows[0]["hasFYRights"] = hasFYRights;

            return errCode;
        }

        /// <summary>
        /// MWST-Periode eines Datums: die Periode mit dem spätesten Beginn (dateFrom) bis zum Datum; vor der ersten
        /// Periode die erste, ohne Perioden die geöffnete.
        /// </summary>
        internal static TzCommandError GetVatPeriodByDate
        (
            TzNetClient TZ_CI,
            DateTime docDate,
            out int vatPeriodID
        )
        {
            vatPeriodID = -1;

            var dbMan = new TzDBManager(TZ_CI)
            {
                Table = TzTable.VATPeriod
            };
            dbMan.SelFlt = dbMan.SelFlt.Empty | TzVATPeriodFilter.ID | TzVATPeriodFilter.DateFrom;

            dbMan.Criteria.Add(TzVATPeriodFilter.Client, TzSQLOperator.Equal, TZ_CI.ClientID);
            dbMan.Order.Add(TzVATPeriodFilter.DateFrom, SortOrder.Ascending);

            TzDataTable periods;
            var errCode = dbMan.dbSelect(out periods);
            if (errCode != TzCommandError.NO_ERROR)
            {
                return errCode;
            }

            TzDataRow period = null;
            foreach (TzDataRow row in periods.Rows)
            {
                if (period == null || row[TzVATPeriodFilter.DateFrom].DateValue <= docDate)
                    period = row;
            }

            vatPeriodID = period?.ID ?? TZ_CI.VatPeriodID;

            return errCode;
        }

        internal static TzCommandError GetTransaction(TzNetClient TZ_CI, TzDataRow transaction, int vatPeriodID = -1, DateTime? docDate = null)
        {
            TzTransactionType transType = (TzTransactionType)transaction[TzTransactionFilter.FIDTransactionTypeID].IntValue;

            // Recht auf Buchungen (auch für Zahlungen: deren eigene Prüfung in OnPayment.Get ist noch nicht im Build)
            if (!TZ_CI.Access(TzAccessArea.transaction, TzAccessMethod.Read))
                return TzCommandError.INSUFFICIENT_RIGHTS;

            TzCommandError errCode = GetTransactionData(TZ_CI, transaction, docDate);
            if (errCode != TzCommandError.NO_ERROR)
                return errCode;

            DataTable posting = TZ_CI.ds_out.Tables["Posting"];

            errCode = GetTransactionTables(TZ_CI, posting, transType, vatPeriodID);

            if (errCode != TzCommandError.NO_ERROR)
                return errCode;

            // Rechnung: die Tabellen der Rechnungsmaske (Invoice, PayMethod, PayTerm, DefaultText)
            if (transType == TzTransactionType.Invoice)
            {
                errCode = OnInvoice.GetInvoiceTables(TZ_CI, transaction);
                if (errCode != TzCommandError.NO_ERROR)
                    return errCode;
            }

            // Zahlungsdaten (OnPayment.Get) kommen mit OnPayment in den Build; Belegverknüpfungen (TransactionLink)
            // liest die Maske aus der Tabelle TransactionLink
            if (transaction.Guid != Guid.Empty)
            {
                DataTable dt_TransactionLink = null;
                errCode = FindTransactionLinkTable(TZ_CI, transaction.Guid, ref dt_TransactionLink);
                if (errCode != TzCommandError.NO_ERROR)
                    return errCode;
                if (dt_TransactionLink.Rows.Count > 0)
                    TZ_CI.ds_out.Tables.Add(dt_TransactionLink);
            }

            return errCode;
        }

        #region FindTransactionLinkTable
        /// <summary>
        /// Verknüpfungen eines Belegs (als Ursprung oder als verknüpfter Beleg) im Mandanten; aus JalraRex/OnAT.SaveTransactions.cs
        /// verschoben, der Mandant des Ursprungs ist hier clientFID
        /// </summary>
        internal static TzCommandError FindTransactionLinkTable(INetClient TZ_CI, Guid transactionID, ref DataTable dt_TransactionLink)
        {
            TzCommandError tzError = TzCommandError.TZE_NO_ERROR;

            TzDBManager dbManager = new TzDBManager(TZ_CI) { Table = TzTable.TransactionLink };
            dbManager.SelFlt = dbManager.SelFlt.All;

            dbManager.Criteria.BeginGroup();
            dbManager.Criteria.Add(TzTransactionLinkFrnFilter.clientFID, TzSQLOperator.equal, TZ_CI.ClientID, true);
            dbManager.Criteria.GroupOperator(TzSQLGroupOperator.OR);
            dbManager.Criteria.Add(TzTransactionLinkFrnFilter.destinationClientFID, TzSQLOperator.equal, TZ_CI.ClientID, true);
            dbManager.Criteria.EndGroup();
            dbManager.Criteria.GroupOperator(TzSQLGroupOperator.AND);
            dbManager.Criteria.BeginGroup();
            dbManager.Criteria.Add(TzTransactionLinkFilter.originTransactionFID, TzSQLOperator.equal, transactionID, true);
            dbManager.Criteria.GroupOperator(TzSQLGroupOperator.OR);
            dbManager.Criteria.Add(TzTransactionLinkFilter.linkedTransactionFID, TzSQLOperator.equal, transactionID, true);
            dbManager.Criteria.EndGroup();

            dt_TransactionLink = null;
            tzError = dbManager.dbSelect(out dt_TransactionLink);

            return tzError;
        }
        #endregion
    }
}
