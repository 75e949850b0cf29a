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
			// Code und Jahr hat das Geschäftsjahr in diesem Schema nicht
			dbm.SelFlt = dbm.SelFlt.Empty | TzFiscalYearFilter.Name | TzFiscalYearFilter.Status;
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
}
