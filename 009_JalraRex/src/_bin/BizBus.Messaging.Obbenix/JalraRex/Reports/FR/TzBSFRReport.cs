using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	internal abstract class TzFRBaseReport : TzOtherBaseReport
	{	
		protected abstract TzFRTreeType FRTreeType { get; }
		
		internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
		{
			TzCommandError err = base.CreateFilter(TZ_CI);
			if (err != TzCommandError.None) return err;

			m_reportFilter.Columns.Add("dateFrom", typeof(System.DateTime));
			m_reportFilter.Columns.Add("dateUntil", typeof(System.DateTime));
			m_reportFilter.Columns.Add("prevDateFrom", typeof(System.DateTime));
			m_reportFilter.Columns.Add("prevDateUntil", typeof(System.DateTime));
			m_reportFilter.Columns.Add("frTreeFID", typeof(int));
			m_reportFilter.Columns.Add("fiscalYearName", typeof(string));
			m_reportFilter.Columns.Add("prevFiscalYearName", typeof(string));

			System.DateTime fromDate = System.DateTime.Now;
			System.DateTime untilDate = System.DateTime.Now;
			System.DateTime prevFromDate = System.DateTime.Now;
			System.DateTime prevUntilDate = System.DateTime.Now;

			err = SQLTransaction.GetDates(TZ_CI, ref fromDate, ref untilDate, TZ_CI.FiscalYearID);
			if (err != TzCommandError.None) return err;

			err = SQLTransaction.GetDates(TZ_CI, ref prevFromDate, ref prevUntilDate, TZ_CI.PreviousFiscalYearID);
			if (err != TzCommandError.None) return err;

			FilterRow["dateFrom"] = fromDate;
			FilterRow["dateUntil"] = untilDate;
			FilterRow["prevDateFrom"] = prevFromDate;
			FilterRow["prevDateUntil"] = prevUntilDate;
			FilterRow["frTreeFID"] = -1;

			return TzCommandError.None;
		}

		internal override TzCommandError GetFilter(TzNetClient TZ_CI, System.Data.DataTable dtFilter)
		{
			TzCommandError err = base.GetFilter(TZ_CI, dtFilter);

			TzDBManager dbm = new TzDBManager(TZ_CI, false, null);
			DataTable dtPrevFiscalYear = null;
			dbm.Table = TzTable.FiscalYears;
			dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.Code | TzFiscalYearFilter.Year | TzFiscalYearFilter.Name | TzFiscalYearFilter.Status;
			dbm.Criteria.Add(TzFiscalYearFilter.ID, TzSQLOperator.Equal, TZ_CI.PreviousFiscalYearID);
			err = dbm.dbSelect(out dtPrevFiscalYear);
			if (err != TzCommandError.None) return err;

			dtPrevFiscalYear.TableName = "PreviousFY";

			DataTable dtFRTree = null;
			dbm.Table = TzTable.FRTree;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.Criteria.Add(TzFRTreeFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
			dbm.Criteria.Add(TzFRTreeFilter.FRTreeType, TzSQLOperator.Equal, (int)FRTreeType);
			dbm.Order.Add(TzFRTreeFilter.SortNumber);
			err = dbm.dbSelect(out dtFRTree);
			if (err != TzCommandError.None) return err;

			if (((int)FilterRow["frTreeFID"] == -1) && dtFRTree.Rows.Count > 0)
				FilterRow["frTreeFID"] = dtFRTree.Rows[0]["frTreeID"];

			dbm.Reset();
			dbm.Table = TzTable.FiscalYears;
			dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.Name | TzFiscalYearFilter.Status;
			dbm.Criteria.Add(TzFiscalYearFilter.ID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
			DataTable dtFiscalYear = null;
			err = dbm.dbSelect(out dtFiscalYear);
			if (err != TzCommandError.None) return err;
			if (dtFiscalYear.Rows.Count > 0)
				FilterRow["fiscalYearName"] = dtFiscalYear.Rows[0]["name"];
			if ((dtPrevFiscalYear.Rows.Count > 0) && (TZ_CI.IsPrevFYExists))
				FilterRow["prevFiscalYearName"] = dtPrevFiscalYear.Rows[0]["name"];

			TzReportBase.AddOutReportFilterTable(TZ_CI, dtPrevFiscalYear);
			TzReportBase.AddOutReportFilterTable(TZ_CI, dtFRTree);

			return err;
		}

		internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
		{
			TzCommandError err = base.GetDataMember(TZ_CI);
			if (err != TzCommandError.None) return err;

			TzDBManager dbm = new TzDBManager(TZ_CI, false, null);
            TzDataTable dtFRTree = null;
			dbm.Table = TzTable.FRTreeView;
            OnDBManagerSelectFilter(dbm);
			dbm.Criteria.Add(TzFRTreeViewFilter.FRTreeFID, TzSQLOperator.Equal, (int)FilterRow["frTreeFID"]);
			err = dbm.dbSelect(out dtFRTree);
			if (err != TzCommandError.None) return err;

            dtFRTree = new TzDBTree(new TzFRTreeViewDataRow()).BuildFixed(dtFRTree);
			System.Data.DataTable dt = dtFRTree.Export();
			dt.Columns.Add("prevResult", typeof(decimal));
			dt.Columns.Add("errorString", typeof(string));
			dt.Columns.Add("withError", typeof(bool));
			dt.Columns.Add("prevErrorString", typeof(string));
			dt.Columns.Add("prevWithError", typeof(bool));
			dt.Columns.Add("groupIdentity", typeof(int));

			System.DateTime dateFrom = (System.DateTime)FilterRow["dateFrom"];
			System.DateTime dateUntil = (System.DateTime)FilterRow["dateUntil"];
			System.DateTime prevDateFrom = (System.DateTime)FilterRow["prevDateFrom"];
			System.DateTime prevDateUntil = (System.DateTime)FilterRow["prevDateUntil"];

			DataTable dtBalance = null;
			err = TZ_CI.GetMonthlyAccountBalances(TZ_CI.ClientID, dateFrom, dateUntil, true, out dtBalance);
			if (err != TzCommandError.None) return err;

            TzScriptManagerPolish scriptManager = new TzScriptManagerPolish();
			scriptManager.MethodsProvider = new MethodsProvider_FCR(dtBalance);

			DataTable dtPrevBalance = null;
			if (TZ_CI.FiscalYearID != TZ_CI.PreviousFiscalYearID)
			{
				err = TZ_CI.GetMonthlyAccountBalances(TZ_CI.ClientID, prevDateFrom, prevDateUntil, true, out dtPrevBalance);
				if (err != TzCommandError.None) return err;
			}

            TzScriptManagerPolish prevScriptManager = new TzScriptManagerPolish();
			if (TZ_CI.FiscalYearID != TZ_CI.PreviousFiscalYearID)
				prevScriptManager.MethodsProvider = new MethodsProvider_FCR(dtPrevBalance);
			else
                prevScriptManager.MethodsProvider = new IxtaVik.MethodsProvider_FCR(dtBalance);

			DataRow groupDR = null;
			foreach (System.Data.DataRow dr in dt.Rows)
			{
				dr["errorString"] = string.Empty;
				dr["withError"] = false;
				dr["prevErrorString"] = string.Empty;
				dr["prevWithError"] = false;
				dr["result"] = 0;
				dr["prevResult"] = 0;

				object retVal = null;
				object prevRetVal = null;
				
				TzDataRow DR = new TzDataRow(dr);
				if (DR[TzFRTreeViewFilter.RowType].IntValue == 1)
				{
					string error = string.Empty;

					retVal = scriptManager.Convert(DR[TzFRTreeViewFrnFilter.Expression].StringTrimValue, out error);
					if (error != string.Empty)
					{
						dr["errorString"] = error;
						dr["withError"] = true;
					}
					else
					{
                        retVal = scriptManager.Execute(DR[TzFRTreeViewFrnFilter.Expression].StringTrimValue, out error);
						if (error != string.Empty)
						{
							dr["errorString"] = error;
							dr["withError"] = true;
						}
						dr["result"] = retVal == null ? 0 : System.Convert.ToDecimal(retVal);
					}
					
					error = string.Empty;
					retVal = prevScriptManager.Convert(DR[TzFRTreeViewFrnFilter.Expression].StringTrimValue, out error);
					if (error != string.Empty)
					{
						dr["prevErrorString"] = error;
						dr["prevWithError"] = true;
					}
					else
					{
                        prevRetVal = prevScriptManager.Execute(DR[TzFRTreeViewFrnFilter.Expression].StringTrimValue, out error);
						if (error != string.Empty)
						{
							dr["prevErrorString"] = error;
							dr["prevWithError"] = true;
						}
						dr["prevResult"] = prevRetVal == null ? 0 : System.Convert.ToDecimal(prevRetVal);
					}

					if (groupDR != null)
					{
						dr["groupIdentity"] = groupDR["frTreeviewID"];
						groupDR["result"] = (decimal)groupDR["result"] + (decimal)dr["result"];
						groupDR["prevResult"] = (decimal)groupDR["prevResult"] + (decimal)dr["prevResult"];
					}
				}
				else
				{
					groupDR = dr;
					groupDR["groupIdentity"] = groupDR["frTreeviewID"];
					groupDR["prevResult"] = 0;
					groupDR["result"] = 0;
				}
			}

			m_dataMember = dt;

            return TzCommandError.None;
		}

        internal virtual void OnDBManagerSelectFilter(TzDBManager dbm)
        {
            dbm.SelFlt = dbm.SelFlt.All;
            dbm.FrnFlt = dbm.FrnFlt.All;
        }
	}

	internal class TzInterestComputationReport : TzGLReport
	{
		internal override TzReportType Type { get { return TzReportType.InterestComputationFR; } }

        internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
        {
            TzCommandError err = base.CreateFilter(TZ_CI);
            if (err != TzCommandError.None) return err;

            System.DateTime dateFrom = System.DateTime.Now;
            System.DateTime dateUntil = System.DateTime.Now;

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

			err = OnAT.GetAccountTable(TZ_CI, ref dtAccounts, -1);
            if (err != TzCommandError.None) return err;
            
			TzReportBase.AddOutReportFilterTable(TZ_CI, dtAccounts);

            return err;
        }

		internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
        {
			TzCommandError err = TzCommandError.None;

            TzDBManager dbm = new TzDBManager(TZ_CI, false, null);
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
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.CurrencyCode;

			dbm.Criteria.Add(TzAccountFrnFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
			err = dbm.dbSelect(out dtAccounts); if (err != TzCommandError.None) return err;

			foreach (System.Data.DataRow dr in dtInterestsRates.Rows)
				dr["fromDate"] = ((System.DateTime)dr["fromDate"]).Date.AddDays(-1);

			DataTable dtCOATreeView = null;
			dbm.Table = TzTable.COATreeView;
			dbm.SelFlt = dbm.SelFlt.Empty | TzCOATreeViewFilter.ObbenixAccount;
			dbm.FrnFlt = dbm.FrnFlt.Empty;
			
			dbm.Criteria.Add(TzCOATreeViewFrnFilter.COATreeFID, TzSQLOperator.NotEqual, -1);
			dbm.Criteria.Add(TzCOATreeViewFrnFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
			err = dbm.dbSelect(out dtCOATreeView); if (err != TzCommandError.None) return err;
			List<TzNetClient.COAAssignmentGroup> assignmentGroupList = new List<TzNetClient.COAAssignmentGroup>();
			foreach(System.Data.DataRow dr in dtInterests.Rows)
				assignmentGroupList.Add(new TzNetClient.InterestCOAGroup((int)dr["interestID"]));

			System.Collections.ArrayList accountList = new System.Collections.ArrayList();

			TzNetClient.COAItemManager coaItemManager = new TzNetClient.COAItemManager(TZ_CI);
			err = coaItemManager.GetAssignmentItems(SQLTransaction.TableColumnToArray(dtCOATreeView, TzCOATreeViewFilter.ObbenixAccount), assignmentGroupList, out accountList);
			if (err != TzCommandError.None) return err;

			DataTable dtStatement = null;
			err = OnAT.GetStatement(TZ_CI, 0, accountList, -1, dateFrom, dateUntil, null, true, false, true, ref dtStatement);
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

			foreach (TzNetClient.InterestCOAGroup group in assignmentGroupList)
			{
				DataRow interestDR = dtInterests.Select("interestID = " + group.GroupType)[0];
				System.Collections.ArrayList accList = group.GetAssignmentItems();
				accList.Sort();
				DataRow[] interestRates = dtInterestsRates.Select("interestFID = " + group.GroupType, "fromDate ASC");
				List<DataRow> interestRatesList = new List<DataRow>(interestRates);

				foreach (TzNetClient.COAItem coaitem in accList)
				{
					if ((accountFID != -1) && (coaitem.AccountID != accountFID))
						continue;

					DataRow[] statements = dtStatement.Select("accountFID = " + coaitem.AccountID, "docDate, docNum");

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
						if (showFCAmount && !(bool)statementDR["isKCAccount"])
						{
							statementDR["balance"] = statementDR["balanceFC"];
							statementDR["amount"] = statementDR["fcAmount"];
							statementDR["debitAmount"] = statementDR["debitFCAmount"];
							statementDR["creditAmount"] = statementDR["creditFCAmount"];
						}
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
						int index = lastInterestUsed == null ? 0 : interestRatesList.IndexOf(lastInterestUsed);
						for (; index < interestRatesList.Count; index++)
						{
							DataRow statusDate = interestRatesList[index];
							System.DateTime fromDate = (System.DateTime)statusDate["fromDate"];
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
					for (int i = 0; i < postInterestList.Count; i++)
					{
						DataRow statementDR = postInterestList[i];
						DataRow postInterestDR = dtInterestPosting.NewRow();
						if (i == 0)
						{
							balance = (decimal)statementDR["balance"];
							if (coaitem.DBAccountType == TzAccountTypeEnum.Liabilities || coaitem.DBAccountType == TzAccountTypeEnum.Costs)
								balance = -balance;
						}
						else
						{
							postInterestDR["amount"] = (decimal)statementDR["debitAmount"] - (decimal)statementDR["creditAmount"];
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
						int days = GetDays(currentDate.Date, nextDate.Date);
						postInterestDR["days"] = days;
						foreach (DataRow status in interestRates)
						{
							if (((System.DateTime)status["fromDate"]).Date > ((System.DateTime)postInterestDR["docDate"]).Date)
								break;

							postInterestDR["debitInterest"] = status["debitInterest"];
							postInterestDR["creditInterest"] = status["creditInterest"];
						}
						if (balance > 0)
							postInterestDR["numbers"] = balance * (int)postInterestDR["days"] * (decimal)postInterestDR["debitInterest"] / 100;
						else
							postInterestDR["numbers"] = balance * (int)postInterestDR["days"] * (decimal)postInterestDR["creditInterest"] / 100;
						postInterestDR["numbers"] = Decimal.Round((decimal)postInterestDR["numbers"], 0, System.MidpointRounding.AwayFromZero);
					}
				}
			}

			AddRelation(m_dataMember.Columns["accountRel"], dtInterestPosting.Columns["accountRel"]);

			TzReportBase.AddOutReportTable(TZ_CI, dtInterestPosting);

            return TzCommandError.None;
        }

		private int GetDays(System.DateTime dateFrom, System.DateTime dateUntil)
        {
            if (dateFrom.Day > 30)
                dateFrom = dateFrom.AddDays(-1);

            if (dateUntil.Day > 30)
                dateUntil = dateUntil.AddDays(-1);

            int days = (dateUntil.Year - dateFrom.Year) * 360 + (dateUntil.Month - dateFrom.Month) * 30 + (dateUntil.Day - dateFrom.Day);
            return days;
        }
	}
}
