using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
    /// <summary>
    /// Import der Buchungen (Belege und ihre Buchungszeilen) in das Schema der Installation: Transaction, Posting,
    /// Balance. Geschrieben aus den Aufrufern (TzDataManager.ImportCore ruft Import(), OnAT.bllSaveTransaction liest
    /// lastTransactionID/isLastInsert/lastCurrencyRate, ImportTransaction ruft ImportPostings); die Felder stehen im
    /// Hauptteil (TzTransactionManager.Core.cs), die Saldenführung in BalanceManager.
    /// </summary>
    internal partial class TzTransactionManager : TzBaseManager
    {
        #region import

        /// <summary>
        /// Importiert alle Belege aus DS_IN: zuerst werden alle Belege geprüft (Geschäftsjahr, Anzahl der Buchungen,
        /// Beträge, Soll gleich Haben, Konten des Mandanten), erst dann geschrieben; danach werden die Salden
        /// (Balance) der betroffenen Konten in den Geschäftsjahren nachgeführt.
        /// </summary>
        internal override TzCommandError Import()
        {
            TzCommandError err = TzCommandError.OK;

            if (null == dt_Transactions || dt_Transactions.Rows.Count == 0)
                return err;

            fiscalYearIDs.Clear();
            accountIDs.Clear();
            allFiscalYears = new List<FY>();
            foreach (DataRow fyRow in dt_FiscalYears.Rows)
                allFiscalYears.Add(new FY(new TzDataRow(TzTable.FiscalYear, fyRow), DateTime.MinValue));

            List<TzDataRow> transactions = new List<TzDataRow>();
            Dictionary<TzDataRow, List<TzDataRow>> postingsOf = new Dictionary<TzDataRow, List<TzDataRow>>();
            Dictionary<TzDataRow, FY> fyOf = new Dictionary<TzDataRow, FY>();

            // Prüfung aller Belege, bevor etwas geschrieben wird
            foreach (DataRow dr in dt_Transactions.Rows)
            {
                if (dr.RowState == DataRowState.Deleted)
                    continue;

                TzDataRow row_Transaction = new TzDataRow(TzTable.Transaction, dr);
                transactionErrors.counter++;

                DateTime docDate = row_Transaction[TzTransactionFilter.docDate].DateValue;
                FY fy = allFiscalYears.Find(f => docDate >= f.dateBegin && docDate < f.dateEnd);
                TzCommandError rowError = TzCommandError.OK;
                if (fy == null)
                    rowError = TzCommandError.AT_CANT_SAVE_OUT_OF_PERIOD;
                else if (fy.row[TzFiscalYearFilter.closedFlag].BooleanValue && !allowBookClosedFY)
                    rowError = TzCommandError.FISCAL_YEAR_CLOSED;
                if (rowError != TzCommandError.OK)
                {
                    // ins Protokoll; der Beleg wird nicht geschrieben (bricht der Import ab, ist der Fehler die Antwort)
                    err = AddError(transactionErrors, new TzErrorItem(rowError, row_Transaction));
                    if (err != TzCommandError.OK)
                        return err;
                    continue;
                }

                DataRow[] drPostings = GetPostings(row_Transaction.Guid);
                if (!parent.IsLocal)
                {
                    err = MapPostingLinks(drPostings);
                    if (err != TzCommandError.OK)
                        return err;
                }

                List<TzDataRow> postings = new List<TzDataRow>();
                foreach (DataRow drPosting in drPostings)
                    postings.Add(new TzDataRow(TzTable.Posting, drPosting));

                bool valid;
                err = CheckPostings(row_Transaction, postings, out valid);
                if (err != TzCommandError.OK)
                    return err;
                if (!valid)
                    continue;

                transactions.Add(row_Transaction);
                postingsOf[row_Transaction] = postings;
                fyOf[row_Transaction] = fy;
            }

            // Schreiben: ein bestehender Beleg (gleiche ID) wird mit seinen Buchungen ersetzt
            foreach (TzDataRow row_Transaction in transactions)
            {
                Guid oldID = row_Transaction.Guid;
                FY fy = fyOf[row_Transaction];

                TzDataTable dt_Old = null;
                bool exists = false;
                if (oldID != Guid.Empty)
                {
                    dbm.Table = TzTable.Transaction;
                    dbm.SelFlt = dbm.SelFlt.All;
                    dbm.Criteria.Add(TzTransactionFilter.transactionID, TzSQLOperator.Equal, oldID);
                    err = dbm.dbSelect(out dt_Old);
                    if (err != TzCommandError.OK)
                        return err;
                    exists = dt_Old.Rows.Count > 0;
                }

                // Recht auf Belege (Bereich der Buchungen) beim Erfassen am Client: Einfügen bzw. Ändern
                if (parent.IsLocal && !TZ_CI.Access(TzAccessArea.Voucher, exists ? TzAccessMethod.UPDATE : TzAccessMethod.INSERT))
                    return TzCommandError.SECURITY_OPERATION_NOT_ALLOWED;

                Guid newID = exists ? oldID : (oldID != Guid.Empty ? oldID : Guid.NewGuid());
                DateTime now = DateTime.Now;

                if (exists)
                {
                    err = RemoveOldPostings(oldID, dt_Old.Rows[0][TzTransactionFilter.docDate].DateValue, IsPosted(dt_Old.Rows[0]));
                    if (err != TzCommandError.OK)
                        return err;
                }

                if (row_Transaction[TzTransactionFilter.docNum].IntValue <= 0)
                {
                    int docNum;
                    err = NextDocNum(fy, out docNum);
                    if (err != TzCommandError.OK)
                        return err;
                    row_Transaction[TzTransactionFilter.docNum].Value = docNum;
                }

                row_Transaction[TzTransactionFilter.fiscalYearFID].Value = fy.ID;
                row_Transaction[TzTransactionFilter.modifyDate].Value = now;
                row_Transaction[TzTransactionFilter.userFID].Value = TZ_CI.UserID;
                if (!exists)
                {
                    row_Transaction[TzTransactionFilter.creationDate].Value = now;
                    row_Transaction[TzTransactionFilter.creatorFID].Value = TZ_CI.UserID;
                }
                if (row_Transaction[TzTransactionFilter.transactionTypeFID].IntValue <= 0)
                    row_Transaction[TzTransactionFilter.transactionTypeFID].Value = (int)(postingsOf[row_Transaction].Count > 2 ? TzTransactionType.Compound : TzTransactionType.Simple);

                dbm.Table = TzTable.Transaction;
                dbm.DataRow = new TzDataRow(TzTable.Transaction);
                foreach (Enum column in new Enum[] { TzTransactionFilter.fiscalYearFID, TzTransactionFilter.transactionTypeFID,
                    TzTransactionFilter.userFID, TzTransactionFilter.creatorFID, TzTransactionFilter.docNum, TzTransactionFilter.docType,
                    TzTransactionFilter.docDate, TzTransactionFilter.modifyDate, TzTransactionFilter.creationDate,
                    TzTransactionFilter.isConfirmed, TzTransactionFilter.isDeleted, TzTransactionFilter.barCode,
                    TzTransactionFilter.hasDocument, TzTransactionFilter.rawId })
                {
                    dbm.DataRow[column].Value = row_Transaction[column].Value;
                }
                if (exists)
                {
                    dbm.DataRow[TzTransactionFilter.creationDate].Value = dt_Old.Rows[0][TzTransactionFilter.creationDate].Value;
                    dbm.DataRow[TzTransactionFilter.creatorFID].Value = dt_Old.Rows[0][TzTransactionFilter.creatorFID].Value;
                    dbm.UpdFlt = dbm.UpdFlt.All ^ TzTransactionFilter.transactionID;
                    dbm.Criteria.Add(TzTransactionFilter.transactionID, TzSQLOperator.Equal, newID);
                    err = dbm.dbUpdate();
                }
                else
                {
                    dbm.DataRow.Guid = newID;
                    err = dbm.dbInsertWithID();
                }
                if (err != TzCommandError.OK)
                    return err;

                TzDataTable tbl_post = new TzDataTable(TzTable.Posting);
                err = ImportPostings(row_Transaction, newID, tbl_post);
                if (err != TzCommandError.OK)
                    return err;

                err = AddElement(transactionErrors, hashTransactions, oldID == Guid.Empty ? newID : oldID, newID);
                if (err != TzCommandError.OK)
                    return err;

                lastTransactionID = newID;
                isLastInsert = !exists;
            }

            return UpdateBalances();
        }

        /// <summary>
        /// Beim Import zeigen Konto, Gegenkonto, MWST-Konto und Kostenstelle einer Buchung auf Zeilen der Importdaten
        /// (die IDs des Parsers): sie werden auf die IDs gesetzt, die TzAccountManager und TzCostCenterManager im
        /// Mandanten vergeben haben. Nennt eine Buchung ihr Konto nur mit der Nummer (accountCode, wie der Abacus-Parser),
        /// bekommt sie das Konto des Mandanten mit dieser Nummer. Was sich nicht zuordnen lässt, bleibt stehen: die
        /// Prüfung der Buchungen meldet ein Konto, das nicht zum Mandanten gehört.
        /// </summary>
        private TzCommandError MapPostingLinks(DataRow[] drPostings)
        {
            if (drPostings.Length == 0)
                return TzCommandError.OK;
            DataColumnCollection columns = drPostings[0].Table.Columns;
            string codeColumn = TzAttributProvider.GetShortName(TzPostingFrnFilter.accountCode);
            foreach (DataRow drPosting in drPostings)
            {
                foreach (Enum link in new Enum[] { TzPostingFilter.accountFID, TzPostingFilter.contraAccountFID, TzPostingFilter.vatAccountFID, TzPostingFilter.costCenterFID })
                {
                    string column = TzAttributProvider.GetShortName(link);
                    if (!columns.Contains(column) || drPosting.IsNull(column))
                        continue;
                    int sourceID = Convert.ToInt32(drPosting[column]);
                    int destID = -1;
                    TzTable table = link.Equals(TzPostingFilter.costCenterFID) ? TzTable.CostCenter : TzTable.Account;
                    if (sourceID > 0 && parent.FindID(table, sourceID, ref destID))
                        drPosting[column] = destID;
                }

                string accountColumn = TzAttributProvider.GetShortName(TzPostingFilter.accountFID);
                if (!columns.Contains(codeColumn) || !columns.Contains(accountColumn) || drPosting.IsNull(codeColumn))
                    continue;
                if (!drPosting.IsNull(accountColumn) && Convert.ToInt32(drPosting[accountColumn]) > 0)
                    continue;
                string code = drPosting[codeColumn].ToString().Trim();
                if (code.Length == 0)
                    continue;
                dbm.Table = TzTable.Account;
                dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.accountID;
                dbm.Criteria.Add(TzAccountFrnFilter.code, TzSQLOperator.Equal, code);
                dbm.Criteria.Add(TzAccountFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
                DataTable dt_Account = null;
                TzCommandError err = dbm.dbSelect(out dt_Account);
                if (err != TzCommandError.OK)
                    return err;
                if (dt_Account.Rows.Count > 0)
                    drPosting[accountColumn] = dt_Account.Rows[0][0];
            }
            return TzCommandError.OK;
        }

        /// <summary>
        /// Prüft die Buchungen eines Belegs: mindestens zwei, kein Betrag null, Konten des Mandanten,
        /// Summe Soll gleich Summe Haben (Betrag und MWST-Betrag, die MWST geht auf das MWST-Konto).
        /// </summary>
        private TzCommandError CheckPostings(TzDataRow row_Transaction, List<TzDataRow> postings, out bool valid)
        {
            valid = false;
            if (postings.Count == 0)
                return AddError(transactionErrors, new TzErrorItem(TzCommandError.AT_TRANSACTION_HAVE_NO_POSTINGS, row_Transaction));
            if (postings.Count < 2)
                return AddError(transactionErrors, new TzErrorItem(TzCommandError.AT_INVALID_POSTING_COUNT, row_Transaction));

            decimal debit = 0m;
            decimal credit = 0m;
            ArrayList accountIDs = new ArrayList();
            foreach (TzDataRow posting in postings)
            {
                postingErrors.counter++;
                if (posting[TzPostingFilter.postingTypeFID].IntValue == (int)TzPostingType.SubPosting)
                    continue;
                decimal amount = posting[TzPostingFilter.amount].DecimalValue + posting[TzPostingFilter.vatAmount].DecimalValue;
                if (amount == 0m)
                    return AddError(postingErrors, new TzErrorItem(TzCommandError.AT_POSTING_INVALID_AMOUNT, posting));

                if (posting[TzPostingFilter.isDebit].BooleanValue)
                    debit += amount;
                else
                    credit += amount;

                foreach (Enum accountColumn in new Enum[] { TzPostingFilter.accountFID, TzPostingFilter.vatAccountFID })
                {
                    int accountID = posting[accountColumn].IntValue;
                    if (accountID > 0 && !accountIDs.Contains(accountID))
                        accountIDs.Add(accountID);
                }
            }

            if (debit != credit)
                return AddError(transactionErrors, new TzErrorItem(TzCommandError.AT_INVALID_TRANSACTION_DIFFERENCE, row_Transaction));

            // alle Konten müssen zum Mandanten gehören
            dbm.Table = TzTable.Account;
            dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.accountID;
            dbm.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.IN, accountIDs);
            dbm.Criteria.Add(TzAccountFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
            DataTable dt_Accounts = null;
            TzCommandError err = dbm.dbSelect(out dt_Accounts);
            if (err != TzCommandError.OK)
                return err;
            if (dt_Accounts.Rows.Count != accountIDs.Count)
            {
                foreach (TzDataRow posting in postings)
                {
                    if (dt_Accounts.Select("accountID = " + posting[TzPostingFilter.accountFID].IntValue).Length == 0)
                        return AddError(postingErrors, new TzErrorItem(TzCommandError.AT_POSTING_LINK_ACCOUNT, posting));
                }
                return AddError(transactionErrors, new TzErrorItem(TzCommandError.AT_POSTING_LINK_VAT_ACCOUNT, row_Transaction));
            }
            valid = true;
            return TzCommandError.OK;
        }

        /// <summary>
        /// Schreibt die Buchungen eines Belegs unter der neuen Beleg-ID und merkt bei einem bestätigten Beleg ihre Beträge
        /// für die Salden vor (Konto mit Betrag, MWST-Konto mit MWST-Betrag, auf derselben Seite).
        /// </summary>
        private TzCommandError ImportPostings(TzDataRow row_Transaction, Guid newTransactionGuid, TzDataTable tbl_post)
        {
            TzCommandError err = TzCommandError.OK;
            bool posted = IsPosted(row_Transaction);
            DateTime docDate = row_Transaction[TzTransactionFilter.docDate].DateValue;
            ArrayList fiscalYears = new ArrayList();
            CreateFiscalYearList(fiscalYears, docDate);

            int index = 0;
            foreach (DataRow drPosting in GetPostings(row_Transaction.Guid))
            {
                TzDataRow posting = new TzDataRow(TzTable.Posting, drPosting);
                index++;

                dbm.Table = TzTable.Posting;
                dbm.DataRow = new TzDataRow(posting, false);
                dbm.DataRow.Guid = Guid.NewGuid();
                dbm.DataRow[TzPostingFilter.transactionFID].Value = newTransactionGuid;
                if (posting[TzPostingFilter.postingIndex].IntValue <= 0)
                    dbm.DataRow[TzPostingFilter.postingIndex].Value = index;
                if (posting[TzPostingFilter.fcAmount].IsDefValue)
                    dbm.DataRow[TzPostingFilter.fcAmount].Value = posting[TzPostingFilter.amount].DecimalValue;
                if (posting[TzPostingFilter.exchangeRate].DecimalValue == 0m)
                    dbm.DataRow[TzPostingFilter.exchangeRate].Value = 1m;
                err = dbm.dbInsertWithID();
                if (err != TzCommandError.OK)
                    return err;
                tbl_post.Rows.Add(new TzDataRow(dbm.DataRow, false));

                if (!posted || posting[TzPostingFilter.postingTypeFID].IntValue == (int)TzPostingType.SubPosting)
                    continue;
                bool isDebit = posting[TzPostingFilter.isDebit].BooleanValue;
                AddBalanceRecord(fiscalYears, posting[TzPostingFilter.accountFID].IntValue,
                    posting[TzPostingFilter.amount].DecimalValue, dbm.DataRow[TzPostingFilter.fcAmount].DecimalValue, isDebit, true);

                int vatAccountID = posting[TzPostingFilter.vatAccountFID].IntValue;
                decimal vatAmount = posting[TzPostingFilter.vatAmount].DecimalValue;
                if (vatAccountID > 0 && vatAmount != 0m)
                    AddBalanceRecord(fiscalYears, vatAccountID, vatAmount, posting[TzPostingFilter.vatFcAmount].DecimalValue, isDebit, true);
            }
            return err;
        }

        /// <summary>
        /// Entfernt die Buchungen eines bestehenden Belegs, bevor er neu geschrieben wird, und nimmt ihre Beträge
        /// aus den Salden zurück.
        /// </summary>
        private TzCommandError RemoveOldPostings(Guid transactionID, DateTime oldDocDate, bool wasPosted)
        {
            dbm.Table = TzTable.Posting;
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.Equal, transactionID);
            TzDataTable dt_OldPostings = null;
            TzCommandError err = dbm.dbSelect(out dt_OldPostings);
            if (err != TzCommandError.OK)
                return err;

            ArrayList fiscalYears = new ArrayList();
            CreateFiscalYearList(fiscalYears, oldDocDate);
            foreach (TzDataRow posting in dt_OldPostings.Rows)
            {
                if (!wasPosted || posting[TzPostingFilter.postingTypeFID].IntValue == (int)TzPostingType.SubPosting)
                    continue;
                bool isDebit = posting[TzPostingFilter.isDebit].BooleanValue;
                AddBalanceRecord(fiscalYears, posting[TzPostingFilter.accountFID].IntValue,
                    posting[TzPostingFilter.amount].DecimalValue, posting[TzPostingFilter.fcAmount].DecimalValue, isDebit, false);
                int vatAccountID = posting[TzPostingFilter.vatAccountFID].IntValue;
                decimal vatAmount = posting[TzPostingFilter.vatAmount].DecimalValue;
                if (vatAccountID > 0 && vatAmount != 0m)
                    AddBalanceRecord(fiscalYears, vatAccountID, vatAmount, posting[TzPostingFilter.vatFcAmount].DecimalValue, isDebit, false);
            }

            dbm.Table = TzTable.Posting;
            dbm.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.Equal, transactionID);
            return dbm.dbDelete();
        }

        /// <summary>
        /// Nächste Belegnummer aus dem Vorgabe-Nummernkreis des Geschäftsjahres (defDocumentNumberFID); ohne
        /// Nummernkreis die höchste Belegnummer des Geschäftsjahres plus eins.
        /// </summary>
        private TzCommandError NextDocNum(FY fy, out int docNum)
        {
            docNum = 0;
            TzCommandError err;
            int numRangeID = fy.row[TzFiscalYearFilter.defDocumentNumberFID].IntValue;
            if (numRangeID > 0)
            {
                dbm.Table = TzTable.NumRange;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.Criteria.Add(TzNumRangeFilter.numRangeID, TzSQLOperator.Equal, numRangeID);
                TzDataTable dt_NumRange = null;
                err = dbm.dbSelect(out dt_NumRange);
                if (err != TzCommandError.OK)
                    return err;
                if (dt_NumRange.Rows.Count == 1)
                {
                    TzDataRow numRange = dt_NumRange.Rows[0];
                    docNum = Math.Max(numRange[TzNumRangeFilter.currNum].IntValue, numRange[TzNumRangeFilter.startNum].IntValue - 1) + 1;

                    dbm.Table = TzTable.NumRange;
                    dbm.DataRow = new TzDataRow(TzTable.NumRange);
                    dbm.DataRow[TzNumRangeFilter.currNum].Value = docNum;
                    dbm.UpdFlt = dbm.UpdFlt.Empty | TzNumRangeFilter.currNum;
                    dbm.Criteria.Add(TzNumRangeFilter.numRangeID, TzSQLOperator.Equal, numRangeID);
                    return dbm.dbUpdate();
                }
            }

            dbm.Table = TzTable.Transaction;
            dbm.SelFlt = dbm.SelFlt.Empty | TzTransactionFilter.docNum;
            dbm.Criteria.Add(TzTransactionFilter.fiscalYearFID, TzSQLOperator.Equal, fy.ID);
            DataTable dt_Nums = null;
            err = dbm.dbSelect(out dt_Nums);
            if (err != TzCommandError.OK)
                return err;
            foreach (DataRow r in dt_Nums.Rows)
            {
                if (r[0] != DBNull.Value && (int)r[0] > docNum)
                    docNum = (int)r[0];
            }
            docNum++;
            return TzCommandError.OK;
        }

        /// <summary>
        /// In die Salden gehen nur bestätigte, nicht gelöschte Belege (wie TzBalanceRecalculator sie nachrechnet);
        /// Teilbuchungen (SubPosting) zählen dort nicht
        /// </summary>
        private static bool IsPosted(TzDataRow transaction)
        {
            return transaction[TzTransactionFilter.isConfirmed].BooleanValue && !transaction[TzTransactionFilter.isDeleted].BooleanValue;
        }

        // Geschäftsjahre und Konten, deren Saldozeilen der Import nachführt
        private ArrayList fiscalYearIDs = new ArrayList();
        private ArrayList accountIDs = new ArrayList();

        /// <summary>
        /// Merkt einen Betrag für die Salden vor (BalanceManager) und die betroffenen Saldozeilen.
        /// </summary>
        private void AddBalanceRecord(ArrayList fiscalYears, int accountFID, decimal decAmount, decimal decAmountFC, bool DebitOrCredit, bool IncOrDec)
        {
            foreach (int fyID in fiscalYears)
            {
                if (!fiscalYearIDs.Contains(fyID))
                    fiscalYearIDs.Add(fyID);
            }
            if (!accountIDs.Contains(accountFID))
                accountIDs.Add(accountFID);
            balanceManager.AddRecord(fiscalYears, accountFID, decAmount, decAmountFC, DebitOrCredit, IncOrDec);
        }

        /// <summary>
        /// Führt die vorgemerkten Beträge in die Salden (Balance) der Geschäftsjahre nach; fehlende Saldozeilen
        /// eines Kontos in einem Geschäftsjahr werden mit null angelegt.
        /// </summary>
        private TzCommandError UpdateBalances()
        {
            TzCommandError err = TzCommandError.OK;
            if (accountIDs.Count == 0 || fiscalYearIDs.Count == 0)
                return err;

            TzDataTable dt_Balance = null;
            for (int pass = 0; pass < 2; pass++)
            {
                dbm.Table = TzTable.Balance;
                dbm.SelFlt = dbm.SelFlt.All;
                dbm.FrnFlt = dbm.FrnFlt.Empty | TzBalanceFrnFilter.accCode | TzBalanceFrnFilter.accName | TzBalanceFrnFilter.fyDateFrom | TzBalanceFrnFilter.accTypeFID;
                dbm.Criteria.Add(TzBalanceFilter.fiscalYearFID, TzSQLOperator.IN, fiscalYearIDs);
                dbm.Criteria.Add(TzBalanceFilter.accountFID, TzSQLOperator.IN, accountIDs);
                err = dbm.dbSelect(out dt_Balance);
                if (err != TzCommandError.OK)
                    return err;
                if (pass == 1 || dt_Balance.Rows.Count == fiscalYearIDs.Count * accountIDs.Count)
                    break;

                foreach (int fyID in fiscalYearIDs)
                {
                    foreach (int accountID in accountIDs)
                    {
                        if (dt_Balance.Export().Select("fiscalYearFID = " + fyID + " AND accountFID = " + accountID).Length > 0)
                            continue;
                        dbm.Table = TzTable.Balance;
                        dbm.DataRow = new TzDataRow(TzTable.Balance);
                        dbm.DataRow[TzBalanceFilter.fiscalYearFID].Value = fyID;
                        dbm.DataRow[TzBalanceFilter.accountFID].Value = accountID;
                        foreach (Enum column in new Enum[] { TzBalanceFilter.amountDebit, TzBalanceFilter.amountCredit,
                            TzBalanceFilter.resultCFDebitAmount, TzBalanceFilter.resultCFCreditAmount,
                            TzBalanceFilter.amountDebitFC, TzBalanceFilter.amountCreditFC })
                        {
                            dbm.DataRow[column].Value = 0m;
                        }
                        dbm.DataRow[TzBalanceFilter.numDebit].Value = 0;
                        dbm.DataRow[TzBalanceFilter.numCredit].Value = 0;
                        err = dbm.dbInsert();
                        if (err != TzCommandError.OK)
                            return err;
                    }
                }
            }

            err = balanceManager.AddData(dt_Balance);
            if (err != TzCommandError.OK)
                return err;
            balanceManager.Commit();
            return balanceManager.UpdateBalance(dbm);
        }

        #endregion import

        #region export

        /// <summary>
        /// Export der Belege und Buchungen des Mandanten (Datensicherung des Mandanten), geordnet nach Belegdatum und
        /// Belegnummer; im Jahresauszug nur die des gewählten Geschäftsjahres. Der vollständige Export eines anderen
        /// Schemas (Rechnungen, Zahlungen, Verknüpfungen) steht in src/TzTransactionManager.cs.
        /// </summary>
        internal override TzCommandError Export()
        {
            TzCommandError err = TzCommandError.OK;
            if (parent.clientID == -1 || !parent.TableFilter.Contains(TzTable.Transaction))
                return err;

            TzCriteria criteria = new TzCriteria();
            if (parent.ExportKind == TzExportKind.FiscalYearSummary)
                criteria.Add(TzTransactionFilter.fiscalYearFID, TzSQLOperator.Equal, parent.fiscalYearID);
            TzOrder order = new TzOrder();
            order.Add(TzTransactionFilter.docDate);
            order.Add(TzTransactionFilter.docNum);
            DataTable dt = null;
            err = parent.FindData(ref dt, TzTable.Transaction, TzTransactionFrnFilter.clientFID, criteria, order);
            if (err != TzCommandError.OK)
                return err;
            DS_OUT.Tables.Add(AnonymizeData(dt));

            criteria = new TzCriteria();
            if (parent.ExportKind == TzExportKind.FiscalYearSummary)
                criteria.Add(TzPostingFrnFilter.fiscalYearFID, TzSQLOperator.Equal, parent.fiscalYearID);
            dt = null;
            err = parent.FindData(ref dt, TzTable.Posting, TzPostingFrnFilter.clientFID, criteria, null);
            if (err != TzCommandError.OK)
                return err;
            DS_OUT.Tables.Add(AnonymizeData(dt));
            return err;
        }

        #endregion export
    }
}
