/*
 * Builds an interest computation report: for each account assigned to an interest definition in
 * the master chart of accounts, it lists the account's statement rows and computes day counts, the
 * applicable debit or credit rate and the rounded interest numbers per segment. CreateFilter seeds
 * the filter row with defaults, GetFilter supplies the account list for picking one account, and
 * GetDataMember reads that filter row to build the report tables. GetDataMember loads interests,
 * rates, accounts and COA assignments, calls GetStatement for balances and postings, splits each
 * account's timeline at rate changes, and uses GetDays for 30/360 day counts. The result is an
 * Account table related to an InterestPosting table through accountRel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	internal class TzInterestComputationReport : TzGLReport
	{
		internal override TzReportType Type { get { return TzReportType.InterestComputationFR; } }

        /// <summary>
        /// Adds the date range, account and foreign-currency switch to the single filter row
        /// created by the base class. An accountFID of -1 makes GetDataMember include every
        /// assigned account.
        /// </summary>
        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            TzCommandError err = base.CreateFilter(TZ_CI);
            if (err != TzCommandError.None) return err;

            System.DateTime dateFrom = System.DateTime.Now;
            System.DateTime dateUntil = System.DateTime.Now;

            // dateFrom and dateUntil are initialised to now and then overwritten by reference with
            // the default reporting period.
            err = SQLTransaction.GetDates(TZ_CI, ref dateFrom, ref dateUntil);
            if (err != TzCommandError.None) return err;

            m_reportFilter.Columns.Add("dateFrom", typeof(System.DateTime));
            m_reportFilter.Columns.Add("dateUntil", typeof(System.DateTime));
            m_reportFilter.Columns.Add("accountFID", typeof(int));
            m_reportFilter.Columns.Add("showFCAmount", typeof(bool));
            System.Data.DataRow DR = m_reportFilter.Rows[0];
            DR["showFCAmount"] = false;
            DR["dateFrom"] = dateFrom;
            DR["dateUntil"] = dateUntil;
            DR["accountFID"] = -1;

            return TzCommandError.None;
        }

		internal override TzCommandError GetFilter(TzNetClient TZ_CI, System.Data.DataTable dtFilter)
        {
            TzCommandError err = base.GetFilter(TZ_CI, dtFilter);

            TzDBManager dbm = new TzDBManager(TZ_CI, false, null);
            System.Data.DataTable dtAccounts = null;

			// Supplies the account list as an extra output table so a single accountFID can be
			// chosen for the filter.
			err = OnAT.GetAccountTable(TZ_CI, ref dtAccounts, -1);
            if (err != TzCommandError.None) return err;
            
			TzReportBase.AddOutReportFilterTable(TZ_CI, dtAccounts);

            return err;
        }

		/// <summary>
		/// Builds m_dataMember (one row per account) and the InterestPosting table (one row per
		/// statement or rate-change segment). The two tables are linked on accountRel.
		/// </summary>
		internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
			TzCommandError err = TzCommandError.None;

            TzDBManager dbm = new TzDBManager(TZ_CI, false, null);
			// These casts assume CreateFilter has added and filled all four filter columns.
			int accountFID = (int)FilterRow["accountFID"];
			System.DateTime dateFrom = (System.DateTime)FilterRow["dateFrom"];
			System.DateTime dateUntil = (System.DateTime)FilterRow["dateUntil"];
			bool showFCAmount = (bool)FilterRow["showFCAmount"];

			DataTable dtInterests = null;
			dbm.Table = TzTable.Interest;
			dbm.SelFlt = dbm.SelFlt.All;

			dbm.Criteria.Add(TzInterestFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
			err = dbm.dbSelect(out dtInterests); if (err != TzCommandError.None) return err;

			DataTable dtInterestsRates = null;
			dbm.Table = TzTable.InterestRate;
			dbm.SelFlt = dbm.SelFlt.All;
			
			dbm.Criteria.Add(TzInterestRateFrnFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
			err = dbm.dbSelect(out dtInterestsRates); if (err != TzCommandError.None) return err;

			DataTable dtAccounts = null;
			dbm.Table = TzTable.Account;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.CurrencyCode | TzAccountFrnFilter.isKCAccount;

			dbm.Criteria.Add(TzAccountFrnFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
			err = dbm.dbSelect(out dtAccounts); if (err != TzCommandError.None) return err;

			// Every rate's start date moves one day earlier, matching the shift of each account's
			// first statement row further down. Rate-change placeholders and the rate lookup both
			// compare against these shifted dates.
			foreach (System.Data.DataRow dr in dtInterestsRates.Rows)
				dr["fromDate"] = ((System.DateTime)dr["fromDate"]).Date.AddDays(-1);

			// die Zuordnungen des Hauptkontenplans
			DataTable dtCOATreeView = null;
			dbm.Table = TzTable.COA;
			dbm.SelFlt = dbm.SelFlt.Empty | TzCOAFilter.coaID;
			dbm.FrnFlt = dbm.FrnFlt.Empty;
			
			dbm.Criteria.Add(TzCOAFilter.isMaster, TzSQLOperator.Equal, true);
			dbm.Criteria.Add(TzCOAFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			err = dbm.dbSelect(out dtCOATreeView); if (err != TzCommandError.None) return err;
			// Each interest definition becomes one assignment group keyed by interestID.
			// GetAssignmentItems fills the groups with their assigned accounts and returns the
			// combined account list used for the statement query.
			List<TzNetClient.COAAssignmentGroup> assignmentGroupList = new List<TzNetClient.COAAssignmentGroup>();
			foreach(System.Data.DataRow dr in dtInterests.Rows)
				assignmentGroupList.Add(new TzNetClient.InterestCOAGroup((int)dr["interestID"]));

			System.Collections.ArrayList accountList = new System.Collections.ArrayList();

			TzNetClient.COAItemManager coaItemManager = new TzNetClient.COAItemManager(TZ_CI);
			err = coaItemManager.GetAssignmentItems(SQLTransaction.TableColumnToArray(dtCOATreeView, TzCOAFilter.coaID), assignmentGroupList, out accountList);
			if (err != TzCommandError.None) return err;

			DataTable dtStatement = null;
			// Produces a carried-forward row plus dated postings for every account in accountList.
			// The rows carry amounts and running balances in both local and foreign currency.
			err = GetStatement(TZ_CI, accountList, dtAccounts, dateFrom, dateUntil, out dtStatement);
			if (err != TzCommandError.None) return err;

			m_dataMember = new DataTable("Account");
			m_dataMember.Columns.Add("accountRel", typeof(int));
			m_dataMember.Columns.Add("code", typeof(string));
			m_dataMember.Columns.Add("name", typeof(string));
			m_dataMember.Columns.Add("interestName", typeof(string));
			m_dataMember.Columns.Add("currencyCode", typeof(string));

			DataTable dtInterestPosting = new DataTable("InterestPosting");
			dtInterestPosting.Columns.Add("accountRel", typeof(int));
			dtInterestPosting.Columns.Add("docDate", typeof(System.DateTime));
			dtInterestPosting.Columns.Add("docNum", typeof(int));
			dtInterestPosting.Columns.Add("text", typeof(string));
			dtInterestPosting.Columns.Add("amount", typeof(decimal));
			dtInterestPosting.Columns.Add("balance", typeof(decimal));
			dtInterestPosting.Columns.Add("days", typeof(int));
			dtInterestPosting.Columns.Add("numbers", typeof(decimal));
			dtInterestPosting.Columns.Add("debitInterest", typeof(decimal));
			dtInterestPosting.Columns.Add("creditInterest", typeof(decimal));

			// Only the first row of each Select is used, so every interestID and every assigned
			// account must exist in dtInterests and dtAccounts.
			foreach (TzNetClient.InterestCOAGroup group in assignmentGroupList)
			{
				DataRow interestDR = dtInterests.Select("interestID = " + group.GroupType)[0];
				System.Collections.ArrayList accList = group.GetAssignmentItems();
				accList.Sort();
				// The rates are sorted ascending by fromDate. Both the placeholder scan and the
				// rate lookup rely on this order.
				DataRow[] interestRates = dtInterestsRates.Select("interestFID = " + group.GroupType, "fromDate ASC");
				List<DataRow> interestRatesList = new List<DataRow>(interestRates);

				foreach (TzNetClient.COAItem coaitem in accList)
				{
					// When a specific account is set in the filter, every other account is
					// skipped.
					if ((accountFID != -1) && (coaitem.AccountID != accountFID))
						continue;

					DataRow[] statements = dtStatement.Select("accountFID = " + coaitem.AccountID, "docDate, docNum");

					// The account row is added even if it has no statement rows. In that case it
					// simply gets no InterestPosting rows.
					DataRow dr = m_dataMember.NewRow();
					m_dataMember.Rows.Add(dr);
					DataRow drAccount = dtAccounts.Select("accountID = " + coaitem.AccountID)[0];
					dr["accountRel"] = coaitem.AccountID;
					dr["code"] = coaitem.Code;
					dr["name"] = coaitem.Name;
					dr["interestName"] = interestDR["name"];
					dr["currencyCode"] = drAccount["currencyCode"];

					decimal balance = 0;

					List<DataRow> postInterestList = new List<DataRow>();
					DataRow lastInterestUsed = null;
					for (int i = 0; i < statements.Length; i++)
					{
						DataRow statementDR = statements[i];
						// For foreign-currency accounts the foreign values overwrite the local
						// ones in place, so the later calculation needs only one set of columns.
						if (showFCAmount && !(bool)statementDR["isKCAccount"])
						{
							statementDR["balance"] = statementDR["balanceFC"];
							statementDR["amount"] = statementDR["fcAmount"];
							statementDR["debitAmount"] = statementDR["debitFCAmount"];
							statementDR["creditAmount"] = statementDR["creditFCAmount"];
						}
						// The carried-forward row moves one day back so its first day is counted.
						// From Dec 31 (treated as Dec 30) to Jan 10, GetDays gives 10; from Jan 1
						// it would give 9.
						if(i == 0)
							statementDR["docDate"] = ((System.DateTime)statementDR["docDate"]).AddDays(-1);
						System.DateTime statementDate = (System.DateTime)statementDR["docDate"];
						System.DateTime nextInterestUntilDate = (System.DateTime)statementDR["docDate"];
						postInterestList.Add(statementDR);
						if((i + 1) < statements.Length)
						{
							nextInterestUntilDate = (System.DateTime)statements[i+1]["docDate"];
						}
						else
						{
							nextInterestUntilDate = dateUntil;
						}
						// The scan restarts at the last rate that produced a placeholder rather
						// than at zero, so earlier rates are not checked again.
						int index = lastInterestUsed == null ? 0 : interestRatesList.IndexOf(lastInterestUsed);
						for (; index < interestRatesList.Count; index++)
						{
							DataRow statusDate = interestRatesList[index];
							System.DateTime fromDate = (System.DateTime)statusDate["fromDate"];
							// A rate change strictly inside the gap up to the next statement (or
							// dateUntil) inserts a zero-amount row at the change date. This splits
							// the period so each part uses its own rate. A change falling exactly
							// on a posting date adds no row, because the posting row picks up that
							// rate itself.
							if (fromDate > statementDate && fromDate < nextInterestUntilDate)
							{
								DataRow todayStatement = statementDR.Table.NewRow();
								todayStatement["amount"] = 0;
								todayStatement["creditAmount"] = 0;
								todayStatement["debitAmount"] = 0;
								todayStatement["docDate"] = fromDate;
								postInterestList.Add(todayStatement);
								lastInterestUsed = interestRatesList[index];
							}
						}
					}
					// Walks the merged rows in order and carries a running balance. Each row
					// covers the days until the next row's date, or until dateUntil for the last
					// row.
					for (int i = 0; i < postInterestList.Count; i++)
					{
						DataRow statementDR = postInterestList[i];
						DataRow postInterestDR = dtInterestPosting.NewRow();
						if (i == 0)
						{
							// The opening balance comes from the first row. It is negated for
							// Liabilities and Costs accounts so that a credit balance on them
							// counts as positive.
							balance = (decimal)statementDR["balance"];
							if (coaitem.AccountType == TzAccountTypeEnum.Liabilities || coaitem.AccountType == TzAccountTypeEnum.Costs)
								balance = -balance;
						}
						else
						{
							// Debit minus credit is added to the balance, or subtracted for
							// Liabilities and Costs. Placeholder rows have zero amounts and leave
							// the balance unchanged.
							postInterestDR["amount"] = (decimal)statementDR["debitAmount"] - (decimal)statementDR["creditAmount"];
							if (coaitem.AccountType == TzAccountTypeEnum.Liabilities || coaitem.AccountType == TzAccountTypeEnum.Costs)
								balance -= (decimal)postInterestDR["amount"];
							else
								balance += (decimal)postInterestDR["amount"];
						}
						postInterestDR["docDate"] = statementDR["docDate"];
						dtInterestPosting.Rows.Add(postInterestDR);
						postInterestDR["accountRel"] = coaitem.AccountID;
						postInterestDR["docNum"] = statementDR["docNum"];
						postInterestDR["text"] = statementDR["text"];
						postInterestDR["debitInterest"] = 0;
						postInterestDR["creditInterest"] = 0;
						postInterestDR["balance"] = balance;
						System.DateTime currentDate = (System.DateTime)postInterestDR["docDate"];
						System.DateTime nextDate = currentDate;
						if((i + 1) < postInterestList.Count)
						{
							nextDate = (System.DateTime)postInterestList[i+1]["docDate"];
						}
						else
						{
							nextDate = dateUntil;
						}
						// The day count runs in 30/360 convention from this row's date to the next
						// row's date.
						int days = GetDays(currentDate.Date, nextDate.Date);
						postInterestDR["days"] = days;
						// The last rate whose shifted start date is on or before the row date
						// wins. If none qualifies, both rates stay 0.
						foreach (DataRow status in interestRates)
						{
							if (((System.DateTime)status["fromDate"]).Date > ((System.DateTime)postInterestDR["docDate"]).Date)
								break;

							postInterestDR["debitInterest"] = status["debitInterest"];
							postInterestDR["creditInterest"] = status["creditInterest"];
						}
						// A positive balance uses the debit rate; zero or negative uses the credit
						// rate. Example: balance 1000, 30 days, rate 5 gives 1000*30*5/100 = 1500.
						if (balance > 0)
							postInterestDR["numbers"] = balance * (int)postInterestDR["days"] * (decimal)postInterestDR["debitInterest"] / 100;
						else
							postInterestDR["numbers"] = balance * (int)postInterestDR["days"] * (decimal)postInterestDR["creditInterest"] / 100;
						// Numbers are rounded to whole units with midpoints away from zero. For
						// example, -35.07 becomes -35 and 12.5 becomes 13.
						postInterestDR["numbers"] = Decimal.Round((decimal)postInterestDR["numbers"], 0, System.MidpointRounding.AwayFromZero);
					}
				}
			}

			// Registers the accountRel relation between the Account and InterestPosting tables;
			// InterestPosting is then added as an extra output table.
			AddRelation(m_dataMember.Columns["accountRel"], dtInterestPosting.Columns["accountRel"]);

			TzReportBase.AddOutReportTable(TZ_CI, dtInterestPosting);

            return TzCommandError.None;
        }

		/// <summary>
		/// Die Auszüge der Konten (an Stelle von OnAT.GetStatement, Server/Statement/OnAT.cs, nicht im Build): je Konto eine Zeile
		/// Saldovortrag am Beginn des Zeitraums (TzReportCalculator), dann seine gebuchten Belege im Zeitraum nach Belegdatum und
		/// Belegnummer mit laufendem Saldo (Soll erhöht, Haben vermindert), in Landes- und in Fremdwährung.
		/// </summary>
		private static TzCommandError GetStatement(TzNetClient TZ_CI, IList accountList, DataTable dtAccounts, System.DateTime dateFrom, System.DateTime dateUntil, out DataTable dtStatement)
		{
			dtStatement = new DataTable("Statement");
			dtStatement.Columns.Add("accountFID", typeof(int));
			dtStatement.Columns.Add("docDate", typeof(System.DateTime));
			dtStatement.Columns.Add("docNum", typeof(int));
			dtStatement.Columns.Add("text", typeof(string));
			dtStatement.Columns.Add("isKCAccount", typeof(bool));
			// Column order matters: the positional Rows.Add calls below fill accountFID, docDate,
			// docNum, text, isKCAccount, then these eight decimals in this order.
			foreach (string column in new[] { "amount", "debitAmount", "creditAmount", "balance", "fcAmount", "debitFCAmount", "creditFCAmount", "balanceFC" })
				dtStatement.Columns.Add(column, typeof(decimal));

			DataTable dtBalance = null;
			// dtBalance supplies balanceCF and balanceCFFC per account. Only accounts with a row
			// in dtBalance get any statement rows.
			TzCommandError err = TzReportCalculator.GetAccountsBalanceWithDataView(TZ_CI, accountList, dateFrom, dateUntil, true, false, ref dtBalance);
			if (err != TzCommandError.None) return err;

			TzDBManager dbm = new TzDBManager(TZ_CI);
			DataTable dtPosting = null;
			dbm.Table = TzTable.Posting;
			dbm.SelFlt = dbm.SelFlt.Empty | TzPostingFilter.accountFID | TzPostingFilter.amount | TzPostingFilter.fcAmount | TzPostingFilter.isDebit | TzPostingFilter.text;
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzPostingFrnFilter.docNum | TzPostingFrnFilter.docDate;
			// Only confirmed, non-deleted postings of the listed accounts with a document date in
			// the inclusive range [dateFrom, dateUntil] are loaded.
			dbm.Criteria.Add(TzPostingFilter.accountFID, TzSQLOperator.MultipleValuesIn, accountList);
			dbm.Criteria.Add(TzPostingFrnFilter.isDeleted, TzSQLOperator.Equal, false);
			dbm.Criteria.Add(TzPostingFrnFilter.isConfirmed, TzSQLOperator.Equal, true);
			dbm.Criteria.Add(TzPostingFrnFilter.docDate, TzSQLOperator.GreaterEqual, dateFrom.Date);
			dbm.Criteria.Add(TzPostingFrnFilter.docDate, TzSQLOperator.LessEqual, dateUntil.Date);
			err = dbm.dbSelect(out dtPosting);
			if (err != TzCommandError.None) return err;

			string balanceCFText = TZ_CI.LocalizeString(SQLTransaction.balanceCFstringID, "Balance carried forward");
			foreach (DataRow drBalance in dtBalance.Rows)
			{
				int accountID = (int)drBalance["accountID"];
				object isKC = dtAccounts.Select("accountID = " + accountID)[0]["isKCAccount"];
				// A missing isKCAccount value counts as a local-currency account, so its foreign
				// amounts are never swapped in.
				bool isKCAccount = isKC == DBNull.Value || (bool)isKC;
				decimal balance = (decimal)drBalance["balanceCF"];
				decimal balanceFC = (decimal)drBalance["balanceCFFC"];
				// The carried-forward row has zero movement and no document number, and is dated
				// at the start of the period. Its balances are the starting point for the running
				// totals.
				dtStatement.Rows.Add(accountID, dateFrom.Date, DBNull.Value, balanceCFText, isKCAccount, 0m, 0m, 0m, balance, 0m, 0m, 0m, balanceFC);
				foreach (DataRow drPosting in dtPosting.Select("accountFID = " + accountID, "docDate, docNum"))
				{
					bool isDebit = (bool)drPosting["isDebit"];
					decimal amount = (decimal)drPosting["amount"];
					// Without a foreign amount, the local amount is used, so balanceFC then moves
					// in step with balance.
					decimal fcAmount = drPosting["fcAmount"] == DBNull.Value ? amount : (decimal)drPosting["fcAmount"];
					balance += isDebit ? amount : -amount;
					balanceFC += isDebit ? fcAmount : -fcAmount;
					dtStatement.Rows.Add(accountID, drPosting["docDate"], drPosting["docNum"], drPosting["text"], isKCAccount,
						isDebit ? amount : -amount, isDebit ? amount : 0m, isDebit ? 0m : amount, balance,
						isDebit ? fcAmount : -fcAmount, isDebit ? fcAmount : 0m, isDebit ? 0m : fcAmount, balanceFC);
				}
			}
			return TzCommandError.None;
		}

		/// <summary>
		/// Counts days in 30/360 convention: day 31 becomes 30, each month counts 30 days and each
		/// year 360. From Jan 31 to Mar 1 this gives 0*360 + 2*30 + (1-30) = 31. The result is
		/// negative if dateUntil is before dateFrom.
		/// </summary>
		private int GetDays(System.DateTime dateFrom, System.DateTime dateUntil)
        {
            // Only day 31 is reduced; the end of February is left as it is.
            if (dateFrom.Day > 30)
                dateFrom = dateFrom.AddDays(-1);

            if (dateUntil.Day > 30)
                dateUntil = dateUntil.AddDays(-1);

            int days = (dateUntil.Year - dateFrom.Year) * 360 + (dateUntil.Month - dateFrom.Month) * 30 + (dateUntil.Day - dateFrom.Day);
            return days;
        }
	}
}
