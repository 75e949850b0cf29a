/*
 * Builds the cost center statement report: a filter row with the period, a cost center code range
 * and display flags, a cost center list for the filter, and for the data a cost center table
 * related to a table of posting lines with running balances. GetDataMember reads the filter row
 * that CreateFilter fills. It loads the cost centers, the method distribution rows, aggregated
 * postings before the period for opening balances, and the postings within the period. Each cost
 * center then collects its own postings plus its percentage share of postings on methods that
 * distribute to it. Method cost centers, and on request empty ones, are dropped from the result,
 * and the two virtual flags switch the selection towards projects.
 */
using System;
using System.Linq;
using System.Data;
using IxtaVik;

namespace JalraRex
{
 	/// <summary>
	/// This class has to be implemented to add new reports.
	/// <remarks>
	/// CreateFilter():		creates the report filter with all mandatory filter column names
	/// GetFilter():		calls the base class method and selects all combobox values as filter.
	/// GetDataMember():	creates the main report table and fills the filter columns depending of the report.
	/// </remarks>
	/// </summary>
	internal class TzCostCenterStatementReport : TzGLReport 
	{
		internal override TzReportType Type { get { return TzReportType.rptCostCenterStatement; } }

		/// <summary>
		/// Adds this report's columns to the first filter row that base.CreateFilter creates, so
		/// the base call must succeed first; the date defaults come from SQLTransaction.GetDates,
		/// and an empty code range means no bound.
		/// </summary>
		internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
		{
			TzCommandError err = base.CreateFilter(TZ_CI);
			if (err != TzCommandError.NoError) return err;

			DateTime dtFrom = DateTime.Now;
			DateTime dtTo	= DateTime.Now;
			if((err = SQLTransaction.GetDates(TZ_CI, ref dtFrom, ref dtTo)) != TzCommandError.NoError)
				return err;

            m_reportFilter.Columns.Add("dateFrom",      typeof(DateTime));
            m_reportFilter.Columns.Add("dateUntil",     typeof(DateTime));
			m_reportFilter.Columns.Add("newPagePerCostCenter",	typeof(bool));
			m_reportFilter.Columns.Add("includeEmpty",	typeof(bool));
			m_reportFilter.Columns.Add("withDetail",	typeof(bool));
			m_reportFilter.Columns.Add("suppressInvisible",	typeof(bool));
            m_reportFilter.Columns.Add("costCenterCodeFrom", typeof(string));
            m_reportFilter.Columns.Add("costCenterCodeTo", typeof(string));
			
			DataRow dr = m_reportFilter.Rows[0];
			dr["dateFrom"]	= dtFrom;
			dr["dateUntil"]	= dtTo;
			dr["newPagePerCostCenter"]	= true;
			dr["includeEmpty"]	= false;
			dr["withDetail"]	= true;
			dr["suppressInvisible"]	= true;
			dr["costCenterCodeFrom"] = string.Empty;
			dr["costCenterCodeTo"]	= string.Empty;

			return TzCommandError.NoError;
		}
		
		/// <summary>
		/// After the base filter succeeds, adds the client's cost center table, chosen with
		/// IsProject, to the report's output filter tables.
		/// </summary>
		internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
		{
			TzCommandError err = base.GetFilter(TZ_CI, dtFilter);
			if (err != TzCommandError.NoError) return err;

			TzDBManager manager = new TzDBManager(TZ_CI);
			DataTable dt_key = null;
			
			err = TZ_CI.GetCostCenterTable(true, IsProject, true, true, ref dt_key);
			if (err != TzCommandError.NoError) return err;

			TzReportBase.AddOutReportFilterTable(TZ_CI, dt_key);

			return TzCommandError.NoError;
		}

		/// <summary>
		/// When true, GetDataMember selects project cost centers instead of ordinary ones, and the
		/// opening balance has no lower bound from the start date returned by GetDates.
		/// </summary>
		protected virtual bool IsProject { get { return false; } }
		/// <summary>
		/// When true, the period dates are left out of the detail query and the opening balance
		/// query gets an empty cost center list.
		/// </summary>
		protected virtual bool IsProjectWhole { get { return false; } }

		internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
		{
			TzCommandError err = TzCommandError.NoError;
			
			// The filter values are read by column name and cast, so CreateFilter must have run
			// and none of these values may be DBNull.
			DateTime dtFrom = (DateTime)m_reportFilter.Rows[0]["dateFrom"];
			DateTime dtTo = (DateTime)m_reportFilter.Rows[0]["dateUntil"];
			bool bIncludeEmpty	  = (bool)m_reportFilter.Rows[0]["includeEmpty"];
			bool bSupressInvisible= (bool)m_reportFilter.Rows[0]["suppressInvisible"];
			bool bWithDetail	  = (bool)m_reportFilter.Rows[0]["withDetail"];
            
			DateTime dtStart	= DateTime.Now;
			DateTime dtEnd		= DateTime.Now;
			// dtStart becomes the lower bound of the opening balance query when IsProject is
			// false.
			if((err = SQLTransaction.GetDates(TZ_CI, ref dtStart, ref dtEnd)) != TzCommandError.NoError) return err;

            TZ_CI.LocalizeString(35068, null);
			TzDBManager manager = new TzDBManager(TZ_CI);

            string strFromCC = m_reportFilter.Rows[0]["costCenterCodeFrom"].ToString();
            string strToCC = m_reportFilter.Rows[0]["costCenterCodeTo"].ToString();

            manager.Table = TzTable.CostCenter;
			manager.SelFlt = manager.SelFlt.All;
			// ohne eigenen Auszug bleibt hier eine Methode (sie verteilt ihre Buchungen auf die Kostenstellen ihrer Methode,
			// deren Auszüge sie anteilig zeigen)
			manager.FrnFlt = manager.FrnFlt.Empty | TzCostCenterFrnFilter.isMethod;
            manager.Criteria.Add(TzCostCenterFilter.UsedProject, TzSQLOperator.Equal, IsProject, true);
            manager.Criteria.Add(TzCostCenterFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
            // An empty code leaves that side of the range open. Both bounds are inclusive string
            // comparisons, so "100" to "199" keeps the codes "100" through "199".
            if (strFromCC != string.Empty)
            {
                manager.Criteria.Add(TzCostCenterFilter.Code, TzSQLOperator.GreaterEqual, strFromCC, true);
            }

            if (strToCC != string.Empty)
            {
                manager.Criteria.Add(TzCostCenterFilter.Code, TzSQLOperator.LessEqual, strToCC, true);
            }

            // m_dataMember still holds the method cost centers at this point. They are removed
            // only in the loop below, after their IDs have gone into the posting queries, so
            // postings booked on a method are loaded and can be shared out.
            if ((err = manager.dbSelect(out m_dataMember)) != TzCommandError.NoError)
				return err;

			manager.Table = TzTable.CostCenterMethod;
            DataTable dt_ccMethods = null;
			manager.SelFlt = manager.SelFlt.All;
			manager.Criteria.Add(TzCostCenterMethodFrnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
			// Each method row links a costCenterMasterFID, whose postings are shared, to a
			// costCenterChildFID that receives a percentage of them.
			if ((err = manager.dbSelect(out dt_ccMethods)) != TzCommandError.NoError)
				return err;

			manager.Table = TzTable.Posting;
            
            DataTable dtPostings1 = null;
            // Opening balance query: amount and fcAmount are summed per account, cost center and
            // debit side, over postings dated before dateFrom.
            manager.SumFlt = manager.SumFlt.Empty | TzPostingFilter.Amount | TzPostingFilter.FcAmount;
            manager.GrpFlt = manager.GrpFlt.Empty | TzPostingFilter.AccountFID | TzPostingFilter.CostCenterFID | TzPostingFilter.IsDebit;
            manager.SelFlt = manager.SelFlt.Empty | TzPostingFilter.AccountFID | TzPostingFilter.CostCenterFID | TzPostingFilter.IsDebit;

			if (!IsProjectWhole)
			{
				manager.Criteria.Add(TzPostingFilter.CostCenterFID, TzSQLOperator.In, SQLTransaction.TableColumnToArray(m_dataMember, TzCostCenterFilter.ID), true);
			}
			else
			{
				manager.Criteria.Add(TzPostingFilter.CostCenterFID, TzSQLOperator.In, new object[] { }, true);
			}
			manager.Criteria.Add(TzPostingFrnFilter.DocumentDate, TzSQLOperator.Less, dtFrom, true);
			if (!IsProject)
			{
				manager.Criteria.Add(TzPostingFrnFilter.DocumentDate, TzSQLOperator.GreaterEqual, dtStart, true);
			}
			manager.Criteria.Add(TzPostingFrnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
			// gebucht ist in diesem Schema ein bestätigter, nicht gelöschter Beleg (eine Spalte CurrentPosting hat die Buchung nicht)
			manager.Criteria.Add(TzPostingFrnFilter.StatusIsPosted, TzSQLOperator.Equal, true, true);
			manager.Criteria.Add(TzPostingFrnFilter.isDeleted, TzSQLOperator.Equal, false, true);
            
			if((err = manager.dbSelect(out dtPostings1)) != TzCommandError.NoError)
				return err;
            
            // Detail query: every posting in the period, with the document date, document number
            // and account code joined in for sorting and display.
            DataTable dtPostings = null;
			manager.Table = TzTable.Posting;
            
			manager.SelFlt = manager.SelFlt.All;
			// vom Beleg Datum und Nummer, vom Konto der Code (nach ihm ordnet der Auszug); Perioden, Verweise der Kostenstellen-
			// Buchungen und Erfassungsdaten eines anderen Schemas hat die Buchung hier nicht
			manager.FrnFlt = manager.FrnFlt.Empty | TzPostingFrnFilter.DocumentDate | TzPostingFrnFilter.docNum | TzPostingFrnFilter.accountCode;

			manager.Criteria.Add(TzPostingFilter.CostCenterFID, TzSQLOperator.In, SQLTransaction.TableColumnToArray(m_dataMember, TzCostCenterFilter.ID), true);
			if (!IsProjectWhole)
			{
				manager.Criteria.Add(TzPostingFrnFilter.DocumentDate, TzSQLOperator.GreaterEqual, dtFrom, true);
				manager.Criteria.Add(TzPostingFrnFilter.DocumentDate, TzSQLOperator.LessEqual, dtTo, true);
			}
			manager.Criteria.Add(TzPostingFrnFilter.StatusIsPosted, TzSQLOperator.Equal, true, true);
			manager.Criteria.Add(TzPostingFrnFilter.isDeleted, TzSQLOperator.Equal, false, true);
			// unsichtbar ist die Buchung hier mit isInvisible: gezeigt werden die sichtbaren, die unsichtbaren nur am ersten
			// und letzten Tag
			if (bSupressInvisible)
			{
				manager.Criteria.BeginGroup();
				{
					manager.Criteria.Add(TzPostingFilter.isInvisible, TzSQLOperator.Equal, false, true);
					manager.Criteria.GroupOperator(TzSQLGroupOperator.OR);
					manager.Criteria.BeginGroup();
					{
						manager.Criteria.Add(TzPostingFilter.isInvisible, TzSQLOperator.Equal, true, true);
						manager.Criteria.GroupOperator(TzSQLGroupOperator.AND);
						// Under IsProjectWhole this date group is left out, so the date
						// restriction on invisible postings no longer applies.
						if (!IsProjectWhole)
						{
							manager.Criteria.BeginGroup();
							{
								manager.Criteria.Add(TzPostingFrnFilter.DocumentDate, TzSQLOperator.Equal, dtTo, true);
								manager.Criteria.GroupOperator(TzSQLGroupOperator.OR);
								manager.Criteria.Add(TzPostingFrnFilter.DocumentDate, TzSQLOperator.Equal, dtFrom, true);
							}
							manager.Criteria.EndGroup();
						}
					}
					manager.Criteria.EndGroup();
				}
				manager.Criteria.EndGroup();
			}
            TzDBDataViewManager tmpView = null;
            err = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.dvPOSTING, ref tmpView);
            if (err != TzCommandError.NoError) return err;
            // The posting data view adds its own criteria to the query before the select.
            tmpView.FillDBManagerCriteria(manager);
			if((err = manager.dbSelect(out dtPostings)) != TzCommandError.NoError)
				return err;

			dtPostings.Columns.Add("currencyFID", typeof(int));
			dtPostings.Columns.Add("costCenterCode", typeof(string));
			dtPostings.Columns.Add("costCenterName", typeof(string));
            dtPostings.Columns.Add("balance", typeof(decimal));
            dtPostings.Columns.Add("debitAmount", typeof(decimal));
            dtPostings.Columns.Add("debitFcAmount", typeof(decimal));
            dtPostings.Columns.Add("creditAmount", typeof(decimal));
            dtPostings.Columns.Add("creditFcAmount", typeof(decimal));
            dtPostings.Columns.Add("isCFPosting", typeof(bool));
            dtPostings.Columns.Add("isKCAccount", typeof(bool));

			// dtReport gets the same columns but no rows; rows are copied in for each cost center
			// with ImportRow.
			DataTable dtReport = dtPostings.Clone();

			for (int i=0; i<m_dataMember.Rows.Count; i++)
			{
                TzDataRow drCostCenter = new TzDataRow(m_dataMember.Rows[i]);

                // The index steps back after RemoveAt, so the row that moved into position i is
                // not skipped.
                if (drCostCenter[TzCostCenterFrnFilter.isMethod].BooleanValue)
                {
                    m_dataMember.Rows.RemoveAt(i);
                    --i;
                    continue;
                }

                DataRow[] drsPosting = null;
				decimal dBalance = 0;
				// Debit sums add and credit sums subtract this cost center's share. For example, a
				// debit of 500 on the cost center itself plus a credit of 200 on a method giving
				// it 50 percent yields 500 - 100 = 400.
				foreach (DataRow drPrior in dtPostings1.Select(GetSelectPostingString(drCostCenter, dt_ccMethods)))
					dBalance += (bool)drPrior["isDebit"] ? GetCostCenterAmount(drCostCenter, dt_ccMethods, drPrior) : -GetCostCenterAmount(drCostCenter, dt_ccMethods, drPrior);

				// Sorting by accountCode puts the postings of one account next to each other,
				// which the summary merge below relies on.
				if (bWithDetail)
					drsPosting = dtPostings.Select(GetSelectPostingString(drCostCenter, dt_ccMethods), "accountCode, docDate, postingIndex");
				else
					drsPosting = dtPostings.Select(GetSelectPostingString(drCostCenter, dt_ccMethods), "accountCode");

                // Without includeEmpty, a cost center with no postings in the period and a zero
                // opening balance is removed. A nonzero opening balance keeps it even when it has
                // no postings.
                if (!bIncludeEmpty && drsPosting.Length == 0 && dBalance == 0)
                {
                    m_dataMember.Rows.RemoveAt(i);
                    --i;
                    continue;
                }

                // A method posting shows up for each cost center it distributes to, and its shared
                // row is overwritten each time. ImportRow copies the values current at that
                // moment, so each imported copy keeps its own share.
                foreach (DataRow drPosting in drsPosting)
				{
					drPosting["isCFPosting"]	= false;

					
					if ((bool)drPosting["isDebit"])
					{
						drPosting["debitAmount"]		= GetCostCenterAmount(drCostCenter, dt_ccMethods, drPosting);
						drPosting["creditAmount"]		= 0;
						dBalance += (decimal)drPosting["debitAmount"];
					}
					else
					{
						drPosting["creditAmount"]		= GetCostCenterAmount(drCostCenter, dt_ccMethods, drPosting);
						drPosting["debitAmount"]		= 0;
						dBalance -= (decimal)drPosting["creditAmount"];
					}

					drPosting["balance"]			= dBalance;

                    // In detail mode every posting gets its own row. In summary mode a posting is
                    // added onto the last report row when that row has the same cost center and
                    // account: a debit of 100 and a credit of 40 on one account give one row with
                    // debit 100, credit 40 and the balance after both.
                    if (bWithDetail || dtReport.Rows.Count == 0 || (int)dtReport.Rows[dtReport.Rows.Count - 1]["costCenterFID"] != drCostCenter.PKey.IntValue || 
                        (int)dtReport.Rows[dtReport.Rows.Count - 1]["accountFID"] != (int)drPosting["accountFID"])
                    {
                        dtReport.ImportRow(drPosting);
                    }
                    else
                    {
                        dtReport.Rows[dtReport.Rows.Count - 1]["debitAmount"] = (decimal)dtReport.Rows[dtReport.Rows.Count - 1]["debitAmount"] + (decimal)drPosting["debitAmount"];
                        dtReport.Rows[dtReport.Rows.Count - 1]["creditAmount"] = (decimal)dtReport.Rows[dtReport.Rows.Count - 1]["creditAmount"] + (decimal)drPosting["creditAmount"];
                        dtReport.Rows[dtReport.Rows.Count - 1]["balance"] = dBalance;
                    }

					// The imported row may carry the method's costCenterFID. Setting it to the
					// statement's cost center links the row to the right parent and lets the merge
					// test above compare correctly.
					dtReport.Rows[dtReport.Rows.Count - 1]["costCenterFID"] = drCostCenter.PKey.IntValue;
				}
			}
			
			// Both key columns get the same name before AddRelation links each cost center row to
			// its posting rows.
			m_dataMember.Columns["costCenterID"].ColumnName = "costCenterRel";
			dtReport.Columns["costCenterFID"].ColumnName = "costCenterRel";
			AddRelation(m_dataMember.Columns["costCenterRel"], dtReport.Columns["costCenterRel"]);

			TzReportBase.AddOutReportTable(TZ_CI, dtReport);
			return TzCommandError.NoError;
		}

		/// <summary>
		/// Builds a DataTable.Select filter that matches postings on the cost center itself or on
		/// any master that distributes to it. For cost center 5 with masters 9 and 12, the result
		/// is " costCenterFID = 5 OR  costCenterFID = 9 OR  costCenterFID = 12".
		/// </summary>
		private string GetSelectPostingString(TzDataRow drCostCenter, DataTable dtCostCenterMethods)
		{
			DataTable dtSel = dtCostCenterMethods;
			DataRow[] drsResult = dtSel.Select("costCenterChildFID = " + drCostCenter.PKey.IntValue.ToString());
			string strSelect = "";

			strSelect = strSelect + " costCenterFID = " + drCostCenter.PKey.IntValue.ToString();

			foreach (DataRow dr in drsResult)
			{
				// A method row whose master is the cost center itself is skipped, so its own ID is
				// not listed twice.
				if ((int)dr["costCenterMasterFID"] != drCostCenter.PKey.IntValue)
					strSelect += " OR  costCenterFID = " + ((int)dr["costCenterMasterFID"]).ToString();
			}

			return strSelect;
		}

		/// <summary>
		/// Always reads the amount column, through the overload with isKC set to true.
		/// </summary>
		private decimal GetCostCenterAmount(TzDataRow drCostCenter, DataTable dtCostCenterMethods, DataRow drPosting)
		{
			return GetCostCenterAmount(drCostCenter, true, dtCostCenterMethods, drPosting);
		}

		/// <summary>
		/// A posting on the cost center itself counts in full; otherwise the method row for this
		/// master and child gives the share. Postings chosen through GetSelectPostingString always
		/// have such a row, because their masters come from matching method rows.
		/// </summary>
		private decimal GetCostCenterAmount(TzDataRow drCostCenter, bool isKC, DataTable dtCostCenterMethods, DataRow drPosting)
		{
			if ((int)drPosting["costCenterFID"] == drCostCenter.PKey.IntValue)
			{
				return (decimal)drPosting[(isKC) ? "amount" : "fcAmount"];
			}
			DataRow[] drsResult = dtCostCenterMethods.Select("costCenterMasterFID = " + ((int)drPosting["costCenterFID"]).ToString() + " AND costCenterChildFID = " + ((int)drCostCenter.PKey.IntValue).ToString());
			// For example, an amount of 1000 with a percentage of 30 yields 1000 / 100 * 30 = 300.
			return (decimal)drPosting[(isKC) ? "amount" : "fcAmount"] / 100 * (decimal)drsResult[0]["percentage"];
		}
	}
}
