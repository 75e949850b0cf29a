/*
 * Builds an account statement. For each requested account it works out an opening balance, then
 * lists the postings in the date range with a running balance, and writes all rows into one result
 * table. GetStatement first reads the fiscal years, the accounts (dropping secret ones the caller
 * may not read), the default currency, the report settings and the postings. It then groups the
 * postings per account in memory and walks the accounts in code order. Opening balances come from
 * stored yearly sums, or from a by-date balance query when a cost center is filtered. Year-end
 * carry-forward rows from later fiscal years are merged between postings by date, and accounts
 * flagged to hide details get one summary row per month.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using IxtaVik;
using JalraRex.Utils;


namespace JalraRex
{
	/// <summary>
	/// Podaci za ON iz TZ.ldt (routine)
	/// </summary>
	partial class OnAT : SQLTransaction
	{
		/// <summary>
		/// Returns CMD_NOERROR after filling dtRetPostings, or the first error code met on the way.
		/// If dtRetPostings is null a new table is created from the posting schema; otherwise rows
		/// are appended to the given table. accIDlist must hold at least one ID, a costCenterFID of
		/// -1 means no cost-center filter, and only the first row of dtSettings is read.
		/// </summary>
		internal static TzCommandError GetStatement(TzNetClient TZ_CI, int topValue, IList accIDlist, int costCenterFID, DateTime dateFrom, DateTime dateUntil, DataTable dtSettings, bool useDVManager, bool includeCCPostings, bool onlyConfirmed, ref DataTable dtRetPostings)
		{
			TzCommandError err = TzCommandError.CMD_NOERROR;

			// An empty account list is rejected before any query runs.
			if (accIDlist.Count <= 0)
				return TzCommandError.CMD_INVALID_PARAMETERS;

			TzDataTable dtGetPostings = null;
			TzDBManager dbm = new TzDBManager(TZ_CI, false, null);

			// Filtering by a cost center forces type-8 postings into the selection; further down,
			// the balance update counts them only in this case.
			if (costCenterFID != -1) includeCCPostings = true;

			TzDataRow drFYstart = null;
			TzDataRow drFYselected = null;

			TzDataTable dtFY = null;
			dbm.Table = TzTable.FiscalYears;
			dbm.SelFlt = dbm.SelFlt.Empty | 
									 TzFiscalYearFilter.ID |
									 TzFiscalYearFilter.StartDate |
									 TzFiscalYearFilter.StopDate |
									 TzFiscalYearFilter.AccountFID;
			dbm.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
			dbm.Order.Add(TzFiscalYearFilter.StartDate);
			err = dbm.dbSelect(out dtFY);
			if (err != TzCommandError.CMD_NOERROR) return err;
			bool isFirstYear = false;
			// Years come ordered by start date. drFYstart ends as the last year lying wholly
			// before dateFrom, and drFYselected as the first year that does not, which is the year
			// the statement starts in. Example: years A, B, C with dateFrom inside B give
			// drFYstart = A and drFYselected = B. If every year ends before dateFrom the loop
			// never breaks, and both point to the last year.
			foreach (TzDataRow drFY in dtFY.Rows)
			{
				drFYselected = drFY;
				if (drFY[TzFiscalYearFilter.StartDate].DateValue < dateFrom.Date && drFY[TzFiscalYearFilter.StopDate].DateValue < dateFrom.Date)
					drFYstart = drFY;
				else
					break;
			}
			// isFirstYear holds when no earlier year exists or when both rows are the same year;
			// openings then use only the account's own starting balance, without stored yearly
			// sums.
			isFirstYear = (drFYstart == null || drFYselected.ID == drFYstart.ID);
			// Without an earlier year, the first year stands in as drFYstart so that the
			// starting-balance query below still has a year ID.
			if (drFYstart == null)
			{
				isFirstYear = true;
				drFYstart = dtFY.Rows[0];
			}

			// These are the years that start after dateFrom, no later than dateUntil, and have an
			// AccountFID; their balance rows become carry-forward entries placed between the
			// postings of the range.
			List<TzDataRow> fyList = dtFY.Rows.Where(dr => dr[TzFiscalYearFilter.StartDate].DateValue > dateFrom.Date && dr[TzFiscalYearFilter.StartDate].DateValue <= dateUntil.Date &&
																										 dr[TzFiscalYearFilter.AccountFID].IntValue != -1).ToList();


			// balanceCF labels the opening rows and postings labels the monthly summary rows.
			string balanceCF = TZ_CI.LocalizeString(balanceCFstringID);
			string postings = TZ_CI.LocalizeString(postingsStringID);

			TzDataTable dtGetAccounts = null;
			dbm.Table = TzTable.Accounts;
			dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.ID |
									 TzAccountFilter.AccountTypeID |
									 TzAccountFilter.SystemFlags |
									 TzAccountFilter.Code | 
									 TzAccountFilter.Name |
									 TzAccountFilter.CostBearer;
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.Code |
									 TzAccountFrnFilter.CurrencyCode |
									 TzAccountFrnFilter.CurrencyID |
									 TzAccountFrnFilter.Name2 |
									 TzAccountFrnFilter.StartingBalance |
									 TzAccountFrnFilter.NoAccDetails |
									 TzAccountFrnFilter.IsSecret;
			dbm.Criteria.Add(TzAccountFrnFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
			if (accIDlist.Count > 0)
				dbm.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.In, accIDlist, true);
			else
				dbm.Criteria.Add(TzAccountFilter.ID, TzSQLOperator.Equal, -1, true);

			dbm.SetParam(TzFieldParam.Value2, TZ_CI.FiscalYearID);

			dbm.Order.Add(TzAccountFrnFilter.Code);
			err = dbm.dbSelect(out dtGetAccounts);
			if (err != TzCommandError.CMD_NOERROR) return err;
			bool isListSecret = false;
			// Secret accounts are removed when the caller lacks read access to unsecret accounts.
			// i is stepped back after RemoveAt so that the row moved into the freed index is not
			// skipped.
			for (int i = 0; i < dtGetAccounts.Rows.Count; i++)
			{
				if (dtGetAccounts.Rows[i][TzAccountFrnFilter.IsSecret].BooleanValue && !TZ_CI.Access(TzAccessArea.AreaAccountsUnsecret, TzAccessMethod.READ))
				{
					isListSecret = true;
					dtGetAccounts.Rows.RemoveAt(i);
					i--;
				}
			}
			// The call fails with CMD_NOT_AUTH_MIS only when every selected account was secret; a
			// partly secret list goes on with the readable accounts.
			if (isListSecret && dtGetAccounts.Rows.Count == 0)
				return TzCommandError.CMD_NOT_AUTH_MIS;
			
			DataTable dtDefCurrency = null;
			dbm.Table = TzTable.DefaultInfo;
			dbm.SelFlt = dbm.SelFlt.Empty | TzIsDefaultFilter.DefCurrencyFID;
			dbm.Criteria.Add(TzIsDefaultFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
			err = dbm.dbSelect(out dtDefCurrency);
			if (err != TzCommandError.CMD_NOERROR) return err;
			// The default currency decides later whether an account's foreign-currency balance
			// simply mirrors its domestic balance.
			int defCurrFID = (int)dtDefCurrency.Rows[0]["defCurrencyFID"];

			// These are the bounds of the year the statement starts in; they decide whether a
			// balance for the part of the year before dateFrom must be added.
			DateTime firstDate = drFYselected[TzFiscalYearFilter.StartDate].DateValue;
			DateTime lastDate = drFYselected[TzFiscalYearFilter.StopDate].DateValue;

			
			bool newPagePerAccount = false;
			bool suppressDetail = false;
			bool suppressInvisible = false;
			bool includeEmpty = true;

			int coaID = -1;

			// Without dtSettings the defaults apply: every account is listed even with a zero
			// opening balance, details are shown, starting-balance postings are not filtered and
			// no chart-of-accounts view is used.
			if (dtSettings != null) {
				newPagePerAccount = (bool)dtSettings.Rows[0]["newPagePerAccount"];
				includeEmpty = (bool)dtSettings.Rows[0]["includeEmpty"];
				suppressDetail = (bool)dtSettings.Rows[0]["suppressDetail"];
				suppressInvisible = (bool)dtSettings.Rows[0]["suppressInvisible"];
				coaID = (int)dtSettings.Rows[0]["coaFID"];
			}
				
			// This is reached when none of the requested IDs matched an account of this client.
			int accNumber = dtGetAccounts.Rows.Count;
			if (accNumber == 0)
				return TzCommandError.CMD_INVALID_PARAMETERS;

			PrepareDBM(ref dbm, topValue);

			// totalFlt collects the fields selected for postings so that a newly created result
			// table gets matching columns.
			TzFilter totalFlt = TzFilter.EmptyFilter | dbm.SelFlt | dbm.FrnFlt;

			// A posting is selected when its AccountFID or its Value2 is one of the requested
			// accounts and its document date lies within dateFrom and dateUntil, both inclusive.
			dbm.Criteria.BeginGroup();
			if (accIDlist.Count > 0)
				dbm.Criteria.Add(TzPostingFilter.AccountFID, TzSQLOperator.In, accIDlist, true);
			else
				dbm.Criteria.Add(TzPostingFilter.AccountFID, TzSQLOperator.Equal, -1, true);
			dbm.Criteria.GroupOperator(TzSQLGroupOperator.Or);
			if (accIDlist.Count > 0)
				dbm.Criteria.Add(TzPostingFilter.Value2, TzSQLOperator.In, accIDlist, true);
			else
				dbm.Criteria.Add(TzPostingFilter.Value2, TzSQLOperator.Equal, -1, true);
			dbm.Criteria.EndGroup();
			dbm.Criteria.GroupOperator(TzSQLGroupOperator.And);
			dbm.Criteria.Add(TzPostingFrnFilter.DocDate, TzSQLOperator.GreaterThanOrEqual, dateFrom, true);
			dbm.Criteria.Add(TzPostingFrnFilter.DocDate, TzSQLOperator.LessThanOrEqual, dateUntil, true);
			
			// With suppressInvisible, postings that set a starting balance are kept only in two
			// cases. The first is a posting that is not year-closing and falls exactly on dateFrom
			// or dateUntil. The second is a year-closing posting whose closing date lies outside
			// the range. All other postings pass unchanged.
			if (suppressInvisible)
			{
				dbm.Criteria.BeginGroup();
				dbm.Criteria.Add(TzPostingFilter.SetStartingBalance, TzSQLOperator.Equal, false, true);
				dbm.Criteria.GroupOperator(TzSQLGroupOperator.Or);
				dbm.Criteria.BeginGroup();
				dbm.Criteria.Add(TzPostingFilter.SetStartingBalance, TzSQLOperator.Equal, true, true);
				dbm.Criteria.GroupOperator(TzSQLGroupOperator.And);
				dbm.Criteria.Add(TzPostingFrnFilter.isCloseFYPosting, TzSQLOperator.Equal, false, true);
				dbm.Criteria.GroupOperator(TzSQLGroupOperator.And);
				dbm.Criteria.BeginGroup();
				dbm.Criteria.Add(TzPostingFrnFilter.DocDate, TzSQLOperator.Equal, dateUntil, true);
				dbm.Criteria.GroupOperator(TzSQLGroupOperator.Or);
				dbm.Criteria.Add(TzPostingFrnFilter.DocDate, TzSQLOperator.Equal, dateFrom, true);
				dbm.Criteria.EndGroup();
				dbm.Criteria.EndGroup();
				dbm.Criteria.GroupOperator(TzSQLGroupOperator.Or);
				dbm.Criteria.BeginGroup();
				dbm.Criteria.Add(TzPostingFilter.SetStartingBalance, TzSQLOperator.Equal, true, true);
				dbm.Criteria.GroupOperator(TzSQLGroupOperator.And);
				dbm.Criteria.Add(TzPostingFrnFilter.isCloseFYPosting, TzSQLOperator.Equal, true, true);
				dbm.Criteria.BeginGroup();
				dbm.Criteria.Add(TzPostingFrnFilter.ClosingFYDate, TzSQLOperator.GreaterThan, dateUntil, true);
				dbm.Criteria.GroupOperator(TzSQLGroupOperator.Or);
				dbm.Criteria.Add(TzPostingFrnFilter.ClosingFYDate, TzSQLOperator.LessThan, dateFrom, true);
				dbm.Criteria.EndGroup();
				dbm.Criteria.EndGroup();
				dbm.Criteria.EndGroup();
			}

			dbm.Criteria.GroupOperator(TzSQLGroupOperator.And);
			// Type-8 postings are left out unless cost-center postings are wanted.
			if (!includeCCPostings)
				dbm.Criteria.Add(TzPostingFilter.PostingTypeFID, TzSQLOperator.NotEqual, 8, true);
			if (costCenterFID != -1)
				dbm.Criteria.Add(TzPostingFilter.CostCenterFID, TzSQLOperator.Equal, costCenterFID, true);
			// Date, then account code, then posting ID gives each account's list a stable date
			// order; the running balance, the period resets and the monthly summaries all rely on
			// it.
			dbm.Order.Add(TzPostingFrnFilter.DocDate);
			dbm.Order.Add(TzPostingFrnFilter.AccountCode);
			dbm.Order.Add(TzPostingFilter.PostingFID);

			TzDBDataViewManager dvMan = null;

			// A data-view manager supplies its own criteria. Without one, drafts are excluded and,
			// if asked, only confirmed postings are kept.
			if (useDVManager)
			{
				err = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.ReportStatementOnDV, ref dvMan);
				if (err != TzCommandError.CMD_NOERROR) return err;
				dvMan.FillDBManagerCriteria(dbm);
			}
			else
			{
				if (onlyConfirmed)
					dbm.Criteria.Add(TzPostingFrnFilter.isConfirmed, TzSQLOperator.Equal, true, true);
				dbm.Criteria.Add(TzPostingFrnFilter.isDraft, TzSQLOperator.Equal, false, true);
			}

			err = dbm.dbSelect(out dtGetPostings);
			if (err != TzCommandError.CMD_NOERROR) return err;

			totalFlt |= TzFilter.EmptyFilter | TzPostingFrnFilter.UserText |
									TzPostingFrnFilter.Balance |
									TzPostingFrnFilter.AccountName |
									TzPostingFrnFilter.CurrencyCode |
									TzPostingFrnFilter.DebitAmount |
									TzPostingFrnFilter.CreditAmount |
									TzPostingFrnFilter.DebitFCAmount |
									TzPostingFrnFilter.CreditFCAmount |
									TzPostingFrnFilter.AccountPC2 |
									TzPostingFrnFilter.AccountPC1 |
									TzPostingFrnFilter.AccountPC1FID |
									TzPostingFrnFilter.AccountPC2FID |
									TzPostingFrnFilter.IsKCAccount |
									TzPostingFrnFilter.isCFPosting;

			// A caller-supplied table is used as it is, so it must already hold these columns. A
			// new table also gets the IsInvisible column written by monthly summary rows.
			if (dtRetPostings == null)
			{
				TzDataRow drd = null;
				totalFlt |= TzFilter.EmptyFilter | TzPostingFrnFilter.IsInvisible;
				drd = new TzDataRow(TzTable.Postings);
				dtRetPostings = drd.CreateTableSchema(totalFlt);
			}

			DataTable dtCOA = null;
			// When a chart-of-accounts view is set, its entries replace account codes and names in
			// the output.
			if (coaID != -1)
			{
				dbm.Table = TzTable.COATreeViewDef;
				dbm.SelFlt = dbm.SelFlt.Empty | TzCOATreeViewFilter.ID | TzCOATreeViewFilter.AccountID | TzCOATreeViewFilter.Code | TzCOATreeViewFilter.Name;
				dbm.Criteria.Add(TzCOATreeViewFilter.COAFID, TzSQLOperator.Equal, coaID, true);
				err = dbm.dbSelect(out dtCOA);
				if (err != TzCommandError.CMD_NOERROR) return err;
			}

			// Every account that remains after the secret filter gets a list, even one without
			// postings, so the lookup by account ID further down always finds a key.
			Dictionary<int, List<TzDataRow>> dictPostingsList = new Dictionary<int, List<TzDataRow>>(accNumber);

			//init dict
			for (int i = 0; i < accNumber; i++)
			{
				int accID = dtGetAccounts.Rows[i]["accountID"].IntValue;
				dictPostingsList.Add(accID, new List<TzDataRow>());
			}
			for (int i = 0; i < dtGetPostings.Rows.Count; i++)
			{
				TzDataRow postingDR = dtGetPostings.Rows[i];
				int acc1 = postingDR[TzPostingFilter.AccountFID].IntValue;
				int acc2 = postingDR[TzPostingFilter.Value2].IntValue;
				if (dictPostingsList.ContainsKey(acc1))
					dictPostingsList[acc1].Add(postingDR);
				// A posting whose Value2 names a second requested account is listed under both
				// accounts, but only once when both IDs are equal. IDs outside the list are
				// ignored.
				if (acc2 != -1 && acc2 != acc1 && dictPostingsList.ContainsKey(acc2))
					dictPostingsList[acc2].Add(postingDR);
			}

			DataTable dtStartingBalance = null;
			Dictionary<int, DataRow> dictStartingBalance = new Dictionary<int, DataRow>();
			DataTable dtResultCFBalance = null;
			Dictionary<int, DataRow> dictResultCFBalance = new Dictionary<int, DataRow>();
			
			TzDataTable dtYearlyBalances = null;
			Dictionary<int, List<TzDataRow>> dictPreviousBalances = new Dictionary<int, List<TzDataRow>>();

			//pod pretpostavkom da se konta FID iz ATa odnosi na trenutni FY
			if (costCenterFID == -1)
			{
				// Stored balance sums are read only without a cost-center filter. With a filter,
				// openings come from a by-date query per account and no carry-forward rows are
				// produced. This first query reads each account's debit and credit sums for
				// drFYstart.
				dbm.Table = TzTable.BalanceFrn;
				dbm.SelFlt = dbm.SelFlt.Empty | TzBalanceFilter.AmountDebit |
																TzBalanceFilter.AmountCredit |
																TzBalanceFilter.AmountDebitFC |
																TzBalanceFilter.AmountCreditFC |
																TzBalanceFilter.AccountFID;
				if (accIDlist.Count > 0)
					dbm.Criteria.Add(TzBalanceFilter.AccountFID, TzSQLOperator.In, accIDlist, true);
				else
					dbm.Criteria.Add(TzBalanceFilter.AccountFID, TzSQLOperator.Equal, -1, true);
				dbm.Criteria.Add(TzBalanceFilter.YearID, TzSQLOperator.Equal, drFYstart.ID, true);
				err = dbm.dbSelect(out dtStartingBalance);
				if (err != TzCommandError.CMD_NOERROR) return err;
				foreach (DataRow drBal in dtStartingBalance.Rows)
				{
					dictStartingBalance.Add((int)drBal["accountFID"], drBal);
				}

				// Balance types 1 and 2 of the current fiscal year hold the result carry-forward
				// that liability openings take in.
				dbm.Table = TzTable.BalanceFrn;
				dbm.SelFlt = dbm.SelFlt.Empty | TzBalanceFilter.Amount |
																TzBalanceFilter.AmountFC |
																TzBalanceFilter.AccountFID;
				if (accIDlist.Count > 0)
					dbm.Criteria.Add(TzBalanceFilter.AccountFID, TzSQLOperator.In, accIDlist, true);
				else
					dbm.Criteria.Add(TzBalanceFilter.AccountFID, TzSQLOperator.Equal, -1, true);
				dbm.Criteria.Add(TzBalanceFrnFilter.TypeFID, TzSQLOperator.In, new int[] { 1, 2 }, true);
				dbm.Criteria.Add(TzBalanceFilter.YearID, TzSQLOperator.Equal, TZ_CI.FiscalYearID, true);
				err = dbm.dbSelect(out dtResultCFBalance);
				if (err != TzCommandError.CMD_NOERROR) return err;

				foreach (DataRow drBal in dtResultCFBalance.Rows)
				{
					dictResultCFBalance.Add((int)drBal["accountFID"], drBal);
				}

				if (fyList.Count > 0)
				{
					dbm.Table = TzTable.BalanceFrn;
					dbm.SelFlt = dbm.SelFlt.Empty | TzBalanceFilter.Amount |
																	TzBalanceFilter.AmountFC | 
																	TzBalanceFilter.AccountFID |
																	TzBalanceFilter.YearID;
					dbm.FrnFlt = dbm.FrnFlt | TzBalanceFrnFilter.SmallDate;
					dbm.Criteria.Add(TzBalanceFilter.AccountFID, TzSQLOperator.In, fyList.Select(dr => dr[TzFiscalYearFilter.AccountFID].IntValue).ToArray(), true);
					dbm.Criteria.Add(TzBalanceFrnFilter.TypeFID, TzSQLOperator.In, new int[] { 1, 2 }, true);
					dbm.Criteria.Add(TzBalanceFilter.YearID, TzSQLOperator.In, fyList.Select(dr => dr[TzFiscalYearFilter.ID].IntValue).ToArray(), true);
					dbm.Order.Add(TzBalanceFrnFilter.SmallDate);
					err = dbm.dbSelect(out dtYearlyBalances);
					if (err != TzCommandError.CMD_NOERROR) return err;

					foreach (TzDataRow drBalance in dtYearlyBalances.Rows)
					{
						List<TzDataRow> drPreviousBalance;
						if (!dictPreviousBalances.TryGetValue(drBalance[TzBalanceFilter.AccountFID].IntValue, out drPreviousBalance))
						{
							drPreviousBalance = new List<TzDataRow>();
							dictPreviousBalances.Add(drBalance["accountFID"].IntValue, drPreviousBalance);
						}
						// Each earlier row already holds a per-year amount once processed.
						// Subtracting all of them turns cumulative stored amounts into per-year
						// amounts: stored 100, 150, 180 become 100, 50, 30.
						foreach (TzDataRow dr in drPreviousBalance)
						{
							drBalance[TzBalanceFilter.Amount].Value = drBalance[TzBalanceFilter.Amount].DecimalValue - dr[TzBalanceFilter.Amount].DecimalValue;
							drBalance[TzBalanceFilter.AmountFC].Value = drBalance[TzBalanceFilter.AmountFC].DecimalValue - dr[TzBalanceFilter.AmountFC].DecimalValue;
						}
						drPreviousBalance.Add(drBalance);
					}
				}
			}

			for (int accIndex = 0; accIndex < accNumber; accIndex++)
			{
				//dohvat konta iz rezultata sql statementa
				TzDataRow accDR = dtGetAccounts.Rows[accIndex];
				int accID = accDR["accountID"].IntValue;
				TzAccountTypeEnum accType = (TzAccountTypeEnum)accDR["accTypeFID"].IntValue;
				string accCode = accDR["code"].StringValue;
				string accName = accDR["name"].StringValue;
				string accName2 = accDR["name2"].StringValue;
				string accCurrCode = accDR["currencyCode"].StringValue;
				int pAccID = accDR["accountID"].IntValue;
				int accCurrencyFID = accDR["currencyFID"].IntValue;

				// The first matching chart-of-accounts entry overrides the account's code and
				// name; name2 is taken only if the view returned such a column.
				if (dtCOA != null)
				{
					DataRow[] drCOA = dtCOA.Select("accountFID = " + pAccID);
					if (drCOA.Length > 0)
					{
						accCode = (string)drCOA[0]["code"];
						accName = (string)drCOA[0]["name"];
						if (dtCOA.Columns.Contains("name2"))
							accName2 = (string)drCOA[0]["name2"];
					}
				}

				// Expense and revenue accounts start from zero; only asset and liability accounts
				// carry an opening balance from earlier years.
				decimal balance = 0;
				decimal balanceFC = 0;

				DataTable dtAccBalance = null;
				TzDataRow drA = null;
				//ako počinje u tekućoj godini za spec. konta
				if (accType == TzAccountTypeEnum.AssetAccount ||
					  accType == TzAccountTypeEnum.LiabilityAccount)
				{
					if (costCenterFID == -1)
					{
						// Asset accounts grow with debits and liabilities with credits, so the
						// stored sums enter with opposite signs. Example: starting balance 1000
						// with debit 300 and credit 100 gives 1200 for an asset and 800 for a
						// liability, before the liability adds its carry-forward.
						if (!isFirstYear)
						{
							drA = new TzDataRow(dictStartingBalance[pAccID]);
							if (accType == TzAccountTypeEnum.AssetAccount)
							{
								balance = accDR["startingBalance"].DecimalValue + drA["amountDebit"].DecimalValue - drA["amountCredit"].DecimalValue;
								balanceFC = accDR["startingBalanceFC"].DecimalValue + drA["amountDebitFC"].DecimalValue - drA["amountCreditFC"].DecimalValue;
							}
							else
							{
								balance = accDR["startingBalance"].DecimalValue + drA["amountCredit"].DecimalValue - drA["amountDebit"].DecimalValue;
								balanceFC = accDR["startingBalanceFC"].DecimalValue + drA["amountCreditFC"].DecimalValue - drA["amountDebitFC"].DecimalValue;
								drA = new TzDataRow(dictResultCFBalance[pAccID]);
								balance = balance + drA["resultCFCreditAmount"].DecimalValue - drA["resultCFDebitAmount"].DecimalValue;
								balanceFC = balanceFC + drA["resultCFCreditAmount"].DecimalValue - drA["resultCFDebitAmount"].DecimalValue;
							}
						}
						else
						{
							balance = accDR["startingBalance"].DecimalValue;
							balanceFC = accDR["startingBalanceFC"].DecimalValue;
						}
					}
					else //kad je CC filtriran 
					{
						//dohvat stanja ovisno o CC filteru
						err = SqlQueries.Account.SelectAccountsBalanceByDate(TZ_CI, ref dtAccBalance, SqlDateTime.MinValue.Value, firstDate, true, true, pAccID.ToString(), costCenterFID);
						if (err != TzCommandError.CMD_NOERROR) return err;

						drA = new TzDataRow(dtAccBalance.Rows[0]);
						balance = balance + drA["balance"].DecimalValue;
						if (defCurrFID == accCurrencyFID)
							balanceFC = balance;
						else
							balanceFC = balanceFC + drA["balanceFC"].DecimalValue;
					}
				}
				//selektiran potencijalno različit period od puke godine
				if (dateFrom.Date != firstDate.Date ||
					  dateUntil.Date != lastDate.Date)
				{
					//selektiranje stanja u razdoblju
					err = SqlQueries.Account.SelectAccountsBalanceByDate(TZ_CI, ref dtAccBalance, firstDate, dateFrom, true, true, pAccID.ToString(), costCenterFID);
					// When the range is not exactly the start year, the movement from firstDate to
					// dateFrom is added for every account type, so the opening balance stands at
					// dateFrom.
					if (err != TzCommandError.CMD_NOERROR) return err;

					drA = new TzDataRow(dtAccBalance.Rows[0]);
					balance = balance + drA["balance"].DecimalValue;
					if (defCurrFID == accCurrencyFID)
						balanceFC = balance;
					else
						balanceFC = balanceFC + drA["balanceFC"].DecimalValue;
				}

				//stavci 
				List<TzDataRow> actPostings = dictPostingsList[pAccID];

				// dr is the account's opening row. It is added at once when empty accounts are
				// wanted or its balance is non-zero. Otherwise it is held back until the first
				// non-zero posting or carry-forward row, so an account with none of these leaves
				// no rows. preventDelay records that dr has been added.
				DataRow dr = dtRetPostings.NewRow();

				FillBalanceCFRow(dateFrom, balanceCF, defCurrFID, accDR, accCode, accName, accName2, accCurrCode, pAccID, accCurrencyFID, balance, balanceFC, dr);
				bool preventDelay = false;
				if (includeEmpty || balance != decimal.Zero || balanceFC != decimal.Zero)
				{
					dtRetPostings.Rows.Add(dr);
					preventDelay = true;
				}
				// Accounts flagged noAccDetails get monthly summary rows instead of posting rows
				// when suppressDetail is set.
				bool mustNotExport = suppressDetail && accDR["noAccDetails"].BooleanValue;
				// drLastPosting is the monthly summary being built. It starts detached, so the
				// first summarised posting opens a new row.
				DataRow drLastPosting = dtRetPostings.NewRow();
				int posFromLast = 0;
				// lastDateTime is the next date at which an expense or revenue balance restarts.
				DateTime lastDateTime = DateTime.MinValue;
				for (int j = 0; j < actPostings.Count; j++)
				{
					TzDataRow drPosting = new TzDataRow(actPostings[j], false);
					List<TzDataRow> dcrPrevBal;
					// Carry-forward rows dated on or before this posting are written before it
					// through AddResultBalanceCF, which also moves balance and balanceFC. They are
					// then taken out of the account's list so they are not written again.
					if (dictPreviousBalances.TryGetValue(pAccID, out dcrPrevBal))
					{
						List<TzDataRow> cuttDownPreviousYears =
							dcrPrevBal.Where(drBal => drBal[TzBalanceFrnFilter.SmallDate].DateValue <= drPosting[TzPostingFrnFilter.DocDate].DateValue).ToList();
						if (!preventDelay)
							dtRetPostings.Rows.Add(dr);
						preventDelay = true;
						AddResultBalanceCF(dtRetPostings, balanceCF, defCurrFID, accDR, accType, accCode, accName, accName2, accCurrCode, pAccID, accCurrencyFID, ref balance, ref balanceFC, cuttDownPreviousYears);
						foreach (TzDataRow drtmpfy in cuttDownPreviousYears)
							dcrPrevBal.Remove(drtmpfy);
					}
					//ako je promet vezan uz PDV, provesti ga za odabrani konto i rekalkulirati stanje za isti
					int vatAccFID = drPosting["vatAccountFID"].IntValue;
					// By default the net amount is shown and booked, and the gross amount adds
					// VAT.
					decimal amount = drPosting["amount"].DecimalValue;
					decimal amountFC = drPosting["fcAmount"].DecimalValue;
					decimal grossAmount = drPosting["amount"].DecimalValue + drPosting["vatAmount"].DecimalValue;
					decimal grossAmountFC = drPosting["fcAmount"].DecimalValue + drPosting["vatFcAmount"].DecimalValue;
					// Expense and revenue balances restart at zero once a posting passes the date
					// returned by GetNextResetDate, so they run per period. The first posting only
					// sets the first reset date and keeps the opening balance.
					if (accType == TzAccountTypeEnum.ExpenseAccount ||
						accType == TzAccountTypeEnum.RevenueAccount)
					{
						if (j == 0 || lastDateTime < drPosting[TzPostingFrnFilter.DocDate].DateValue)
						{
							if (j > 0)
							{
								balance = 0;
								balanceFC = 0;
							}
							lastDateTime = GetNextResetDate(drPosting[TzPostingFrnFilter.DocDate].DateValue, dtFY);
						}
					}
					// When this account is the posting's VAT account, only the VAT part is shown
					// and booked, net and gross alike.
					if (vatAccFID == pAccID)
					{
						amount = drPosting["vatAmount"].DecimalValue;
						amountFC = drPosting["vatFcAmount"].DecimalValue;
						grossAmount = drPosting["vatAmount"].DecimalValue;
						grossAmountFC = drPosting["vatFcAmount"].DecimalValue;
					}
					
					//ako je ne prazno
					if (amount != decimal.Zero || amountFC != decimal.Zero)
					{
						if (!preventDelay)
						{
							dtRetPostings.Rows.Add(dr);
							preventDelay = true;
						}
						// isDebit puts the amount on one side and zeroes the other, so the row
						// carries a single side.
						if (drPosting["isDebit"].BooleanValue)
						{
							drPosting["creditAmount"].Value = 0;
							drPosting["creditFcAmount"].Value = 0;
							drPosting["debitAmount"].Value = amount;
							drPosting["debitFcAmount"].Value = amountFC;
						}
						else
						{
							drPosting["creditAmount"].Value = amount;
							drPosting["creditFcAmount"].Value = amountFC;
							drPosting["debitAmount"].Value = 0;
							drPosting["debitFcAmount"].Value = 0;
						}
						//if statement to ensure that postings with value type 8 doesn't affect main balance, only cc balance
						if (costCenterFID != -1 || drPosting["postingTypeFID"].IntValue != 8)
						{
							// Liability and revenue balances rise with credits, the rest with
							// debits. Example: a credit of 50 takes a liability from 200 to 250
							// and an asset from 200 to 150.
							if (accType == TzAccountTypeEnum.LiabilityAccount ||
								accType == TzAccountTypeEnum.RevenueAccount)
							{
								balance = balance + drPosting["creditAmount"].DecimalValue - drPosting["debitAmount"].DecimalValue;
								balanceFC = balanceFC + drPosting["creditFcAmount"].DecimalValue - drPosting["debitFcAmount"].DecimalValue;
							}
							else
							{
								balance = balance + drPosting["debitAmount"].DecimalValue - drPosting["creditAmount"].DecimalValue;
								balanceFC = balanceFC + drPosting["debitFcAmount"].DecimalValue - drPosting["creditFcAmount"].DecimalValue;
							}
						}
						// The row shows the account's display code and name, which may come from
						// the chart-of-accounts view; isKCAccount marks accounts kept in the
						// default currency.
						drPosting["isKCAccount"].Value = (defCurrFID == accCurrencyFID);
						drPosting["isCFPosting"].Value = false;
						drPosting["accountCode"].Value = accCode;
						drPosting["accountName"].Value = accName;
						drPosting["currencyCode"].Value = accCurrCode;
						drPosting["currencyFID"].Value = accCurrencyFID;
						drPosting["balance"].Value = balance;
						drPosting["balanceFC"].Value = balanceFC;
						drPosting["grossAmount"].Value = grossAmount;
						drPosting["grossFcAmount"].Value = grossAmountFC;

						if (mustNotExport)
						{
							// Type-8 postings of such accounts produce neither a detail row nor a
							// summary contribution.
							if (drPosting["postingTypeFID"].IntValue != 8)
							{
								// A new summary row starts whenever the table's last row is not
								// the current summary, as after the opening or a carry-forward
								// row. Its date is the month's last day: first of month, plus one
								// month, minus one day, so a posting on day 14 of a 30-day month
								// gives day 30.
								if (!dtRetPostings.Rows[dtRetPostings.Rows.Count - 1].Equals(drLastPosting))
								{
									posFromLast = 1;
									drLastPosting["isInvisible"] = false;
									drLastPosting["accountCode"] = accCode;
									drLastPosting["accountName"] = accName;
									drLastPosting["currencyCode"] = accCurrCode;
									drLastPosting["currencyFID"] = accCurrencyFID;
									drLastPosting["balance"] = balance;
									drLastPosting["balanceFC"] = balanceFC;
									drLastPosting["isKCAccount"] = drPosting["isKCAccount"].Value;
									drLastPosting["debitAmount"] = drPosting["debitAmount"].Value;
									drLastPosting["creditAmount"] = drPosting["creditAmount"].Value;
									drLastPosting["debitFcAmount"] = drPosting["debitFcAmount"].Value;
									drLastPosting["creditFcAmount"] = drPosting["creditFcAmount"].Value;
									drLastPosting["grossAmount"] = drPosting["grossAmount"].Value;
									drLastPosting["grossFcAmount"] = drPosting["grossFcAmount"].Value;
									drLastPosting["docDate"] = new System.DateTime(drPosting["docDate"].DateTimeValue.Year, drPosting["docDate"].DateTimeValue.Month, 1).AddMonths(1).AddDays(-1);
									drLastPosting["text"] = DateHelper1.LocalizeMonth((System.DateTime)drLastPosting["docDate"], TZ_CI) + " " + posFromLast + " " + postings;
									dtRetPostings.Rows.Add(drLastPosting);
								}
								else
								{
									// Another posting in the same month is added into the open
									// summary, which takes the latest balance and a raised count
									// in its text.
									if (((System.DateTime)drLastPosting["docDate"]).Year == drPosting["docDate"].DateTimeValue.Year 
										&& ((System.DateTime)drLastPosting["docDate"]).Month == drPosting["docDate"].DateTimeValue.Month)
									{
										drLastPosting["balance"] = balance;
										drLastPosting["balanceFC"] = balanceFC;
										drLastPosting["debitAmount"] = (decimal)drLastPosting["debitAmount"] + drPosting["debitAmount"].DecimalValue;
										drLastPosting["creditAmount"] = (decimal)drLastPosting["creditAmount"] + drPosting["creditAmount"].DecimalValue;
										drLastPosting["debitFcAmount"] = (decimal)drLastPosting["debitFcAmount"] + drPosting["debitFcAmount"].DecimalValue;
										drLastPosting["creditFcAmount"] = (decimal)drLastPosting["creditFcAmount"] + drPosting["creditFcAmount"].DecimalValue;
										drLastPosting["grossAmount"] = (decimal)drLastPosting["grossAmount"] + drPosting["grossAmount"].DecimalValue;
										drLastPosting["grossFcAmount"] = (decimal)drLastPosting["grossFcAmount"] + drPosting["grossFcAmount"].DecimalValue;
										posFromLast++;
										drLastPosting["text"] = DateHelper1.LocalizeMonth((System.DateTime)drLastPosting["docDate"], TZ_CI) + " " + posFromLast + " " + postings;
									}
									else
									{
										// A posting in a new month closes the current summary and
										// opens a fresh row for that month with a count of 1.
										posFromLast = 1;
										drLastPosting["isInvisible"] = false;
										//lastposting
										drLastPosting = dtRetPostings.NewRow();

										drLastPosting["accountCode"] = accCode;
										drLastPosting["accountName"] = accName;
										drLastPosting["currencyCode"] = accCurrCode;
										drLastPosting["currencyFID"] = accCurrencyFID;
										drLastPosting["balance"] = balance;
										drLastPosting["balanceFC"] = balanceFC;
										drLastPosting["isKCAccount"] = drPosting["isKCAccount"].Value;
										drLastPosting["debitAmount"] = drPosting["debitAmount"].Value;
										drLastPosting["creditAmount"] = drPosting["creditAmount"].Value;
										drLastPosting["debitFcAmount"] = drPosting["debitFcAmount"].Value;
										drLastPosting["creditFcAmount"] = drPosting["creditFcAmount"].Value;
										drLastPosting["grossAmount"] = drPosting["grossAmount"].Value;
										drLastPosting["grossFcAmount"] = drPosting["grossFcAmount"].Value;
										drLastPosting["docDate"] = new System.DateTime(drPosting["docDate"].DateTimeValue.Year, drPosting["docDate"].DateTimeValue.Month, 1).AddMonths(1).AddDays(-1);
										drLastPosting["text"] = DateHelper1.LocalizeMonth((System.DateTime)drLastPosting["docDate"], TZ_CI) + " " + posFromLast + " " + postings;
										dtRetPostings.Rows.Add(drLastPosting);
									}
								}
							}
						}
						else
						{
							//export row
							drPosting.ExportToDataRow(dtRetPostings);
						}
					}
				}

				// Carry-forward rows dated after the last posting are written at the end of the
				// account, still after its opening row.
				List<TzDataRow> nextPreviousYears;
				if (dictPreviousBalances.TryGetValue(pAccID, out nextPreviousYears))
				{
					if (!preventDelay)
						dtRetPostings.Rows.Add(dr);
					preventDelay = true;
					AddResultBalanceCF(dtRetPostings, balanceCF, defCurrFID, accDR, accType, accCode, accName, accName2, accCurrCode, pAccID, accCurrencyFID, ref balance, ref balanceFC, nextPreviousYears);
				}
				// The account's list is dropped once written. The loop reads accounts from
				// dtGetAccounts and not from the dictionary, so removing the entry does not
				// disturb it.
				actPostings.Clear();
				actPostings = null;
				dictPostingsList.Remove(pAccID);
			}
			dictPostingsList.Clear();
			dictPostingsList = null;
			return TzCommandError.CMD_NOERROR;
		}
	}
}
