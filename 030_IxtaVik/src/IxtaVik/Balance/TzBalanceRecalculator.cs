/*
 * Recomputes a client's account balances per fiscal year from confirmed, non-deleted postings,
 * then either reports differences against the stored balance rows or writes the recomputed values
 * back. RecalculateClientBalance loads the client's fiscal years ordered by start date and the
 * client's accounts, builds one balance object per fiscal year in a shared table, and then feeds
 * each year's postings into its object. Compare and UpdateClientBalance both run that
 * recalculation first. They then read the stored balance rows for the same years and find the
 * matching object through the private indexer. All queries go through one shared database manager,
 * whose table, field filters and criteria are set again before every select or update.
 */
using System.Data;
using System.Collections;

namespace IxtaVik
{
    /// <summary>
    /// Обединява данните за Избройки и приходо-разходи
    /// </summary>
    public class TzBalanceRecalculator
    {
        /// <summary>
        /// Connection info passed in by the caller; used only to build the database manager.
        /// </summary>
        private IDBInfo m_dbInfo;
        /// <summary>
        /// One manager serves every query and update here, so each step must set its table and
        /// filters before calling it.
        /// </summary>
        private TzDBManager dbm;
        
        /// <summary>
        /// Maps a fiscal year ID to its balance object. It is replaced on each
        /// RecalculateClientBalance call and is null until the first call.
        /// </summary>
        private Hashtable m_fiscalYearBalances;

        public TzBalanceRecalculator(IDBInfo dbInfo)
        {
            m_dbInfo = dbInfo;
            dbm = new TzDBManager(m_dbInfo, false);
        }

        /// <summary>
        /// Looks up the balance object for a fiscal year. It returns null when the ID is not a key,
        /// because a missing Hashtable key yields null and the as cast passes it on.
        /// </summary>
        private TzFiscalYearBalance this[int fiscalYearID]
        {
            get { return m_fiscalYearBalances[fiscalYearID] as TzFiscalYearBalance; }
        }

        /// <summary>
        /// Rebuilds the per-year balance table for the client and returns the first non-OK error
        /// from any query. After such an error the table may be only partly filled.
        /// </summary>
        public TzCommandError RecalculateClientBalance(int clientID)
        {
            TzCommandError err = TzCommandError.OK;
            TzDataTable fiscalYearsTable = null;

            #region Select fiscal years
            dbm.Table = TzTable.FiscalYear;
            dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.fiscalYearID | TzFiscalYearFilter.resultAccountFID;
            dbm.Criteria.Add(TzFiscalYearFilter.clientFID, TzSQLOperator.EQUAL, clientID);
            // Ordering by start date means the years are filled from earliest to latest.
            dbm.Order.Add(TzFiscalYearFilter.dateFrom);

            if (TzCommandError.OK != (err = dbm.dbSelect(out fiscalYearsTable)))
                return err;

            // A client with no fiscal years gets an empty table, so the account query is skipped
            // and later loops over its keys do nothing.
            if(fiscalYearsTable.Rows.Count == 0)
            {
                m_fiscalYearBalances = new Hashtable();
                return TzCommandError.OK;
            }
            #endregion

            #region Select client accounts
            TzDataTable accountTable = null;
            dbm.Table = TzTable.Account;
            // Starting balances and account type are passed, together with the years, to
            // CreateBalances to build the per-year objects.
            dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.accountID | TzAccountFilter.startingBalance | TzAccountFilter.startingBalanceFC | TzAccountFilter.accTypeFID;
            dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.accAreaFID;
            dbm.Criteria.Add(TzAccountFrnFilter.clientFID, TzSQLOperator.EQUAL, clientID);

            if (TzCommandError.OK != (err = dbm.dbSelect(out accountTable)))
                return err;
            #endregion

            m_fiscalYearBalances = TzFiscalYearBalance.CreateBalances(fiscalYearsTable, accountTable);

            // Each year's postings are loaded in the order the years were selected, and the first
            // failure stops the loop.
            foreach (TzDataRow fiscalYear in fiscalYearsTable.Rows)
            {
                if (TzCommandError.OK != (err = this.RecalculateFiscalYearBalance(fiscalYear.PKey.IntValue)))
                    return err;
            }

            return TzCommandError.OK;
        }

        /// <summary>
        /// Fills one year's balance object from its postings. It needs RecalculateClientBalance to
        /// have created that year's entry already, or the indexer returns null.
        /// </summary>
        private TzCommandError RecalculateFiscalYearBalance(int fiscalYearID)
        {
            TzCommandError err = TzCommandError.OK;
            DataTable postingTable = null;
            
            #region Select postings

            dbm.Table = TzTable.Posting;
            dbm.SelFlt = dbm.SelFlt.Empty | TzPostingFilter.accountFID | TzPostingFilter.vatAccountFID
                | TzPostingFilter.amount | TzPostingFilter.fcAmount | TzPostingFilter.vatAmount | TzPostingFilter.vatFcAmount
                | TzPostingFilter.isDebit;

            // Only confirmed, non-deleted postings of the year count, and postings whose type ID
            // is 8 are left out.
            dbm.Criteria.Add(TzPostingFrnFilter.fiscalYearFID, TzSQLOperator.EQUAL, fiscalYearID);
            dbm.Criteria.Add(TzPostingFrnFilter.isConfirmed, TzSQLOperator.EQUAL, true);
            dbm.Criteria.Add(TzPostingFrnFilter.isDeleted, TzSQLOperator.EQUAL, false);
            dbm.Criteria.Add(TzPostingFilter.postingTypeFID, TzSQLOperator.NOT_EQUAL, 8);

            if (TzCommandError.OK != (err = dbm.dbSelect(out postingTable)))
                return err;
            #endregion

            this[fiscalYearID].FillPostings(postingTable);

            return TzCommandError.OK;
        }

        
        /// <summary>
        /// Дебъгерска функция за сравнение на данни
        /// </summary>
        public TzCommandError Compare(int clientFID)
        {
            TzCommandError err = this.RecalculateClientBalance(clientFID);
            if (TzCommandError.OK != err)
                return err;

            // The IN criterion takes a list, so the hashtable keys are copied into one.
            IList fiscalYearIDs = new ArrayList();
            foreach (int fiscalYearID in this.m_fiscalYearBalances.Keys)
            {
                fiscalYearIDs.Add(fiscalYearID);
            }

            #region Select balance and compare
            TzDataTable balanceTable = null;
            dbm.Table = TzTable.Balance;
            dbm.SelFlt = dbm.SelFlt.Empty | TzBalanceFilter.accountFID | TzBalanceFilter.fiscalYearFID | TzBalanceFilter.amountCredit | TzBalanceFilter.amountCreditFC | TzBalanceFilter.amountDebit | TzBalanceFilter.amountDebitFC
                | TzBalanceFilter.numCredit | TzBalanceFilter.numDebit | TzBalanceFilter.resultCFCreditAmount | TzBalanceFilter.resultCFDebitAmount;

            dbm.FrnFlt = dbm.FrnFlt.Empty | TzBalanceFrnFilter.accCode;

            dbm.Criteria.Add(TzBalanceFilter.fiscalYearFID, TzSQLOperator.IN, fiscalYearIDs);

            if (TzCommandError.OK != (err = dbm.dbSelect(out balanceTable)))
                return err;

            string info = string.Empty;
            foreach (TzDataRow balanceRow in balanceTable)
            {
                info = info + this[balanceRow[TzBalanceFilter.fiscalYearFID].IntValue].GetCompareString(balanceRow );
            }

            if (info != string.Empty)
                System.Windows.Forms.MessageBox.Show (info);
            #endregion
            return TzCommandError.OK;
        }

        /// <summary>
        /// Recalculate the balance of a client
        /// </summary>
        public TzCommandError UpdateClientBalance(int clientFID, out bool changed)
        {
            changed = false;
            
            TzCommandError err = this.RecalculateClientBalance(clientFID);

            if (TzCommandError.OK != err)
                return err;

            IList fiscalYearIDs = new ArrayList();
            foreach (int fiscalYearID in this.m_fiscalYearBalances.Keys)
            {
                fiscalYearIDs.Add(fiscalYearID);
            }

            #region Select balance and update if any
            TzDataTable balanceTable = null;
            dbm.Table = TzTable.Balance;
            dbm.SelFlt = dbm.SelFlt.Empty | TzBalanceFilter.balanceID | TzBalanceFilter.accountFID | TzBalanceFilter.fiscalYearFID | TzBalanceFilter.amountCredit | TzBalanceFilter.amountCreditFC | TzBalanceFilter.amountDebit | TzBalanceFilter.amountDebitFC
                | TzBalanceFilter.numCredit | TzBalanceFilter.numDebit | TzBalanceFilter.resultCFCreditAmount | TzBalanceFilter.resultCFDebitAmount;

            dbm.FrnFlt = dbm.FrnFlt.Empty | TzBalanceFrnFilter.accCode;

            dbm.Criteria.Add(TzBalanceFilter.fiscalYearFID, TzSQLOperator.IN, fiscalYearIDs);

            if (TzCommandError.OK != (err = dbm.dbSelect(out balanceTable)))
                return err;

            foreach (TzDataRow balanceRow in balanceTable)
            {
                // Balance rows whose joined account code is blank or whitespace are skipped and
                // never compared or updated.
                if (string.IsNullOrWhiteSpace(balanceRow[TzBalanceFrnFilter.accCode].StringTrimValue))
                    continue;

                if (!this[balanceRow[TzBalanceFilter.fiscalYearFID].IntValue].Compare(balanceRow))
                {
                    changed = true;
                    
                    // The fetched row becomes the manager's data row, so FillBalanceRow writes the
                    // new amounts into the row that dbUpdate sends.
                    dbm.DataRow = balanceRow;

                    this[balanceRow[TzBalanceFilter.fiscalYearFID].IntValue].FillBalanceRow(dbm.DataRow);

                    // Only the amount and count columns are written; the balance ID, account and
                    // year stay as they were read.
                    dbm.UpdFlt = dbm.UpdFlt.Empty | TzBalanceFilter.amountCredit | TzBalanceFilter.amountCreditFC | TzBalanceFilter.amountDebit | TzBalanceFilter.amountDebitFC
                        | TzBalanceFilter.numCredit | TzBalanceFilter.numDebit | TzBalanceFilter.resultCFCreditAmount | TzBalanceFilter.resultCFDebitAmount;

                    dbm.Criteria.Add(TzBalanceFilter.balanceID, TzSQLOperator.EQUAL, balanceRow.PKey.Value);

                    if (TzCommandError.OK != (err = dbm.dbUpdate()))
                        return err;
                }
            }
            #endregion

            #region Select account with Starting balances and update if any

            TzDataTable account_table = null;
            dbm.Table = TzTable.Account;
            dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.accountID | TzAccountFilter.startingBalance | TzAccountFilter.startingBalanceFC;
            dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.code | TzAccountFrnFilter.currencyCode;
            dbm.Criteria.Add(TzAccountFrnFilter.clientFID, TzSQLOperator.EQUAL, clientFID);
            // Only accounts with the isKCAccount flag set are checked here.
            dbm.Criteria.Add(TzAccountFrnFilter.isKCAccount, TzSQLOperator.EQUAL, true);
            if (TzCommandError.OK != (err = dbm.dbSelect(out account_table)))
                return err;

            foreach (TzDataRow account_row in account_table.Rows)
            {
                // For example, startingBalance 100 and startingBalanceFC 80 leads to an update
                // that sets startingBalanceFC to 100. Equal values are left alone.
                if (account_row[TzAccountFilter.startingBalanceFC].DecimalValue != account_row[TzAccountFilter.startingBalance].DecimalValue)
                {
                    changed = true;

                    dbm.Table = TzTable.Account;
                    dbm.UpdFlt = dbm.UpdFlt.Empty | TzAccountFilter.startingBalanceFC;
                    dbm.DataRow[TzAccountFilter.startingBalanceFC].Value = account_row[TzAccountFilter.startingBalance].Value;

                    dbm.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.EQUAL, account_row.PKey.IntValue);

                    if (TzCommandError.OK != (err = dbm.dbUpdate()))
                        return err;
                }

            }

            #endregion

            // Reaching this line means every update succeeded; changed tells the caller whether
            // anything was written.
            return TzCommandError.OK;
        }
    }
}
