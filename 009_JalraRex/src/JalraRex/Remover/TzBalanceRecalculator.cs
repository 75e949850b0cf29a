/*
 * Recalculates a client's account balances from the stored postings, then checks or rewrites the
 * stored balance rows against them. RecalculateClientBalance loads the client's fiscal years and
 * accounts, builds one TzFiscalYearBalance per year in m_fiscalYearBalances, and feeds each year
 * the postings selected for it. Compare and UpdateClientBalance both run that recalculation first,
 * then read the stored balance rows for the same years. Compare only shows the differences, while
 * UpdateClientBalance writes differing rows back and then aligns accounts' virtual start balances.
 * One TzDBManager serves every query, so each step sets the table, fields and criteria again
 * before it selects or updates.
 */
using System.Collections;
using System.Data;

namespace IxtaVik
{
	public class TzBalanceRecalculator
	{
		private IDBInfo m_dbInfo;
		private TzDBManager dbm;
		/// <summary>
		/// Maps fiscal year ID to its TzFiscalYearBalance. It is null until
		/// RecalculateClientBalance runs, and each run replaces it; a client with no fiscal years
		/// gets an empty table.
		/// </summary>
		private Hashtable m_fiscalYearBalances;

		public TzBalanceRecalculator(IDBInfo dbInfo)
		{
			m_dbInfo = dbInfo;
			dbm = new TzDBManager(m_dbInfo);
		}

		/// <summary>
		/// Yields null for an ID that is not among the loaded years, because a Hashtable returns
		/// null for a missing key.
		/// </summary>
		private TzFiscalYearBalance this[int fiscalYearID]
		{
			get
			{
				return (m_fiscalYearBalances[fiscalYearID] as TzFiscalYearBalance);
			}
		}

		/// <summary>
		/// Returns the first error met, leaving later years unprocessed.
		/// </summary>
		public TzCommandError RecalculateClientBalance(int clientID)
		{
			TzCommandError tyError = TzCommandError.NoError;
			TzDataTable dtFiscalYears = null, dtAccounts = null;

			dbm.Table = TzTable.tFiscalYears;
			dbm.SelFlt = dbm.SelFlt.Empty |
				TzFiscalYearFilter.fiscalYearID |
				TzFiscalYearFilter.isClosed;
			dbm.Criteria.Add(TzFiscalYearFilter.clientFID, TzSQLOperator.Is_Equal, clientID);
			// Ordering by start date makes the loop below recalculate the years from earliest to
			// latest.
			dbm.Order.Add(TzFiscalYearFilter.startDate);
			tyError = dbm.dbSelect(out dtFiscalYears);
			if (tyError != TzCommandError.NoError)
			{
				return (tyError);
			}

			// With no fiscal years, the accounts query and posting queries are skipped entirely.
			if (dtFiscalYears.Rows.Count == 0)
			{
				m_fiscalYearBalances = new Hashtable();
				return (TzCommandError.NoError);
			}

			dbm.Table = TzTable.tAccounts;
			dbm.SelFlt = dbm.SelFlt.Empty |
				TzAccountFilter.accountID |
				TzAccountFilter.startBalance |
				TzAccountFilter.virtualStartBalance |
				TzAccountFilter.balance;

			dbm.FrnFlt = dbm.FrnFlt.Empty |
				TzAccountFrnFilter.filter_fiscalYearFID;

			// Accounts are selected across all of the client's fiscal years, with each row
			// carrying its fiscal year key.
			dbm.Criteria.Add(TzAccountFrnFilter.filter_clientFID, TzSQLOperator.Is_Equal, clientID);
			tyError = dbm.dbSelect(out dtAccounts);
			if (tyError != TzCommandError.NoError)
			{
				return (tyError);
			}

			m_fiscalYearBalances = TzFiscalYearBalance.CreateBalances(dtFiscalYears, dtAccounts);
			foreach (TzDataRow fiscalYear in dtFiscalYears.Rows)
			{
				// Each ID here was among the rows given to CreateBalances, which the indexer
				// lookup in RecalculateFiscalYearBalance depends on.
				tyError = RecalculateFiscalYearBalance(fiscalYear.PKey.IntValue);
				if (tyError != TzCommandError.NoError)
				{
					return (tyError);
				}
			}
			return (TzCommandError.NoError);
		}

		private TzCommandError RecalculateFiscalYearBalance(int fiscalYearID)
		{
			TzCommandError tyError = TzCommandError.NoError;
			DataTable posting = null;

			dbm.Table = TzTable.tPostings;

			dbm.SelFlt = dbm.SelFlt.Empty |
				TzPostingFilter.accountFID |
				TzPostingFilter.debitAmount |
				TzPostingFilter.creditAmount |
				TzPostingFilter.amountInDefaultCurrency |
				TzPostingFilter.taxAmount |
				TzPostingFilter.taxAmountInDefaultCurrency |
				TzPostingFilter.isClosing;
			// Postings are matched to the year through the year-end fiscal year key and limited to
			// valid, non-virtual entries.
			dbm.Criteria.Add(TzPostingFrnFilter.fiscalYearFID_YearEnd, TzSQLOperator.Is_Equal, fiscalYearID);
			dbm.Criteria.Add(TzPostingFrnFilter.isValid, TzSQLOperator.Is_Equal, true);
			dbm.Criteria.Add(TzPostingFrnFilter.isVirtual, TzSQLOperator.Is_Equal, false);
			dbm.Criteria.Add(TzPostingFilter.type, TzSQLOperator.Compare, 8);

			tyError = dbm.dbSelect(out posting);
			if (tyError != TzCommandError.NoError)
			{
				return (tyError);
			}

			this[fiscalYearID].FillPostings(posting);

			return (TzCommandError.NoError);
		}

		/// <summary>
		/// Reports differences in a message box without writing anything to the database.
		/// </summary>
		public TzCommandError Compare(int clientFID)
		{
			TzCommandError tyError = RecalculateClientBalance(clientFID);

			if (tyError != TzCommandError.NoError)
			{
				return (tyError);
			}

			// The keys are copied into a list so they can serve as the value set of the In
			// criterion.
			IList fiscalYearFIDs = new ArrayList();

			foreach (int fyFID in m_fiscalYearBalances.Keys)
			{
				fiscalYearFIDs.Add(fyFID);
			}

			TzDataTable dt = null;
			dbm.Table = TzTable.tBalances;

			dbm.SelFlt = dbm.SelFlt.Empty |
				TzBalanceFilter.filter_fiscalYearFID |
				TzBalanceFilter.filter_accountFID |
				TzBalanceFilter.filter_inputOrderNos |
				TzBalanceFilter.filter_optionNos |
				TzBalanceFilter.openingBalance |
				TzBalanceFilter.eB_DebitOrderNos |
				TzBalanceFilter.eB_CreditOrderNos |
				TzBalanceFilter.balance |
				TzBalanceFilter.debitPostings |
				TzBalanceFilter.creditPostings;

			dbm.FrnFlt = dbm.FrnFlt.Empty |
				TzBalanceFrnFilter.filter_priorBalanceFID;

			//fYear iscontians in data keys 
			dbm.Criteria.Add(TzBalanceFilter.filter_fiscalYearFID, TzSQLOperator.In, fiscalYearFIDs);
			tyError = dbm.dbSelect(out dt);
			if (tyError != TzCommandError.NoError)
			{
				return tyError;
			}

			string checkDifferences = string.Empty;

			foreach (TzDataRow row in dt)
			{
				// Each stored balance row is checked against the recalculated data of its own
				// year, and the results are concatenated.
				checkDifferences += this[row[TzBalanceFilter.filter_fiscalYearFID].IntValue]
					.GetCompareString(row);
			}

			// The message box appears only when at least one row produced a non-empty compare
			// string.
			if (checkDifferences != string.Empty)
				System.Windows.Forms.MessageBox.Show(checkDifferences);

			return (TzCommandError.NoError);
		}

		/// <summary>
		/// changed becomes true as soon as any balance row or account is written, even if a later
		/// step fails.
		/// </summary>
		public TzCommandError UpdateClientBalance(int clientFID, out bool changed)
		{
			changed = false;
			TzCommandError tyError = RecalculateClientBalance(clientFID);

			if (tyError != TzCommandError.NoError)
			{
				return (tyError);
			}

			IList fiscalYearFIDs = new ArrayList();
			foreach (int fyFID in m_fiscalYearBalances.Keys)
			{
				fiscalYearFIDs.Add(fyFID);
			}

			TzDataTable dt = null;

			dbm.Table = TzTable.tBalances;
			// Unlike Compare, this select includes balanceID, because row.PKey keys each update
			// below.
			dbm.SelFlt = dbm.SelFlt.Empty |
				TzBalanceFilter.balanceID |
				TzBalanceFilter.filter_fiscalYearFID |
				TzBalanceFilter.filter_accountFID |
				TzBalanceFilter.filter_inputOrderNos |
				TzBalanceFilter.filter_optionNos |
				TzBalanceFilter.openingBalance |
				TzBalanceFilter.eB_DebitOrderNos |
				TzBalanceFilter.eB_CreditOrderNos |
				TzBalanceFilter.balance |
				TzBalanceFilter.debitPostings |
				TzBalanceFilter.creditPostings;

			dbm.FrnFlt = dbm.FrnFlt.Empty |
				TzBalanceFrnFilter.filter_priorBalanceFID;
			dbm.Criteria.Add(TzBalanceFilter.filter_fiscalYearFID, TzSQLOperator.In, fiscalYearFIDs);
			tyError = dbm.dbSelect(out dt);
			if (tyError != TzCommandError.NoError)
			{
				return (tyError);
			}

			foreach (TzDataRow row in dt)
			{
				// Rows whose prior balance key is blank are never rewritten. The rest are
				// rewritten only when the recalculated year disagrees with the stored values.
				if (!string.IsNullOrWhiteSpace(row[TzBalanceFrnFilter.filter_priorBalanceFID].StringTrimValue) &&
					!this[row[TzBalanceFilter.filter_fiscalYearFID].IntValue].Compare(row))
				{
					changed = true;
					// FillBalanceRow writes the recalculated values into the manager's row, and
					// UpdFlt restricts the update to those columns.
					dbm.DataRow = row;
					this[row[TzBalanceFilter.filter_fiscalYearFID].IntValue].FillBalanceRow(dbm.DataRow);
					dbm.UpdFlt = dbm.UpdFlt.Empty |
						TzBalanceFilter.filter_inputOrderNos |
						TzBalanceFilter.filter_optionNos |
						TzBalanceFilter.openingBalance |
						TzBalanceFilter.eB_DebitOrderNos |
						TzBalanceFilter.eB_CreditOrderNos |
						TzBalanceFilter.balance |
						TzBalanceFilter.debitPostings |
						TzBalanceFilter.creditPostings;
					dbm.Criteria.Add(TzBalanceFilter.balanceID, TzSQLOperator.Is_Equal,
						row.PKey.Value);
					tyError = dbm.dbUpdate();
					if (tyError != TzCommandError.NoError)
					{
						return (tyError);
					}
				}
			}

			TzDataTable dtAccounts = null;

			dbm.Table = TzTable.tAccounts;
			dbm.SelFlt = dbm.SelFlt.Empty |
				TzAccountFilter.accountID |
				TzAccountFilter.startBalance |
				TzAccountFilter.virtualStartBalance;
			dbm.FrnFlt = dbm.FrnFlt.Empty |
				TzAccountFrnFilter.filter_priorAccountFID |
				TzAccountFrnFilter.filter_priorBalance;
			dbm.Criteria.Add(TzAccountFrnFilter.filter_clientFID, TzSQLOperator.Is_Equal, clientFID);
			// Only accounts flagged as having a prior balance are checked for start balance drift.
			dbm.Criteria.Add(TzAccountFrnFilter.filter_hasPriorBalance, TzSQLOperator.Is_Equal, true);
			tyError = dbm.dbSelect(out dtAccounts);
			if (tyError != TzCommandError.NoError)
			{
				return (tyError);
			}

			foreach (TzDataRow r in dtAccounts.Rows)
			{
				// For example, a startBalance of 100 and a virtualStartBalance of 90 differ, so
				// 100 is written into virtualStartBalance.
				if (r[TzAccountFilter.virtualStartBalance].DecimalValue != r[TzAccountFilter.startBalance].DecimalValue)
				{
					changed = true;
					dbm.Table = TzTable.tAccounts;
					// Table is set again because the balance updates above left the manager on
					// tBalances.
					dbm.UpdFlt = dbm.UpdFlt.Empty | TzAccountFilter.virtualStartBalance;
					dbm.DataRow[TzAccountFilter.virtualStartBalance].Value = r[TzAccountFilter.startBalance].Value;
					dbm.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.Is_Equal, r.PKey.IntValue);
					tyError = dbm.dbUpdate();
					if (tyError != TzCommandError.NoError)
					{
						return (tyError);
					}
				}
			}

			return (TzCommandError.NoError);
		}
	}
}
