/*
 * Builds the financial statement report. CreateFilter adds the report's filter columns with their
 * defaults. GetFilter loads current and previous-year account balances, rolls them into a sorted
 * chart tree kept in dtCOATreeView, and picks default profit and reserve codes. GetDataMember
 * turns that tree and the side tables into report data, and it reads the dtCOATreeView, dtAccount
 * and dtPrevAccount fields set by GetFilter, so GetFilter must run first on the same instance. The
 * side tables travel inside the filter as one serialized DataSet in the "tables" column. Once a
 * saved, non-default filter has its Currency and COATreeView tables stored there, later runs reuse
 * that snapshot instead of recomputing balances.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
	internal class TzFinancialStatementReport : TzGLCOABaseReport
	{
		/// <summary>
		/// True when the stored tables DataSet lacks the Currency or COATreeView table; this forces
		/// a recompute and, for non-default filters, a save of the completed snapshot.
		/// </summary>
		private bool _addMemberTables;

		/// <summary>
		/// Chart tree nodes of the client's agendas, sorted, with balance, prevBalance and
		/// balanceOrNominal columns; set in GetFilter and read whenever a code balance is looked
		/// up.
		/// </summary>
		private DataTable dtCOATreeView;
		/// <summary>
		/// Current-year balance rows per account, filled by GetFilter; GetDataMember sums their
		/// balance and balanceFC per foreign currency.
		/// </summary>
		private DataTable dtAccount;
		/// <summary>
		/// Previous-year counterpart of dtAccount, or a copy of it when no distinct previous fiscal
		/// year exists.
		/// </summary>
		private DataTable dtPrevAccount;

		internal override TzReportType Type => TzReportType.FinancialStatementReport;

		/// <summary>
		/// Extends the base filter with this report's columns and starting values; the tables
		/// column gets no value here and is seeded later by GetFilter.
		/// </summary>
		internal override TzCommandError CreateFilter(TzNetClient TZ_CI)
		{
			TzCommandError tccRes = base.CreateFilter(TZ_CI);

			//Tables
			ReportFilter.Columns.Add("tables", typeof(string));
			ReportFilter.Columns.Add("fulltime", typeof(int));
			FilterRow["fullTime"] = 0;
			ReportFilter.Columns.Add("prevFullTime", typeof(int));
			FilterRow["prevFullTime"] = 0;
			// Dividend and declaration dates start at today, while the previous dividend date
			// starts at DateTime.MinValue, the same value GetDataMember writes when no previous
			// report is found.
			ReportFilter.Columns.Add("dividentDate", typeof(DateTime));
			ReportFilter.Columns.Add("dividentAmount", typeof(decimal));
			ReportFilter.Columns.Add("prevDividentDate", typeof(DateTime));
			ReportFilter.Columns.Add("prevDividentAmount", typeof(decimal));
			ReportFilter.Columns.Add("declarationDate", typeof(DateTime));
			FilterRow["dividentDate"] = DateTime.Today;
			FilterRow["dividentAmount"] = decimal.Zero;
			FilterRow["prevDividentDate"] = DateTime.MinValue;
			FilterRow["prevDividentAmount"] = decimal.Zero;
			FilterRow["declarationDate"] = DateTime.Today;

			//COA Codes
			ReportFilter.Columns.Add("profitCFCode", typeof(string));
			ReportFilter.Columns.Add("annualCode", typeof(string));
			ReportFilter.Columns.Add("profitCFBalance", typeof(Decimal));
			ReportFilter.Columns.Add("annualBalance", typeof(Decimal));
			ReportFilter.Columns.Add("profitCFPrevBalance", typeof(Decimal));
			ReportFilter.Columns.Add("annualPrevBalance", typeof(Decimal));
			ReportFilter.Columns.Add("legalReserveCode", typeof(string));
			ReportFilter.Columns.Add("freeReserveCode", typeof(string));
			ReportFilter.Columns.Add("freeReserveBalance", typeof(Decimal));
			ReportFilter.Columns.Add("legalReserveBalance", typeof(Decimal));
			ReportFilter.Columns.Add("freeReservePrevBalance", typeof(Decimal));
			ReportFilter.Columns.Add("legalReservePrevBalance", typeof(Decimal));
			// Codes start empty so GetFilter can tell they were never chosen and fill in a
			// default; the matching balances are computed from these codes in GetDataMember.
			FilterRow["profitCFCode"] = string.Empty;
			FilterRow["annualCode"] = string.Empty;
			FilterRow["profitCFBalance"] = decimal.Zero;
			FilterRow["annualBalance"] = decimal.Zero;
			FilterRow["profitCFPrevBalance"] = decimal.Zero;
			FilterRow["annualPrevBalance"] = decimal.Zero;
			FilterRow["legalReserveCode"] = string.Empty;
			FilterRow["freeReserveCode"] = string.Empty;
			FilterRow["freeReserveBalance"] = decimal.Zero;
			FilterRow["legalReserveBalance"] = decimal.Zero;
			FilterRow["freeReservePrevBalance"] = decimal.Zero;
			FilterRow["legalReservePrevBalance"] = decimal.Zero;

			//Checkboxes
			List<string> listColumns = new List<string>(new[] {
				"isWithPrevYear",
				"isWithPercentage",
				"isPrinciplesVisible",
				"isBreakDownVisible",
				"isInventoriesVisible",
				"isPropertyAndEquipmentVisible",
				"isAccrualsVisible",
				"isOperatingExpensesVisible",
				"isExplanationsVisible",
				"isShareRatingVisible",
				"isShareholdingsVisible",
				"isExRateVisible",
				"isLiabilitiesVisible",
				"isLoanVisible",
				"isReservesVisible",
				"isOtherVisible",
				"isFTEVisible",
				"isProfitSharingVisible",
				"isDeclarationVisible",
				"isInventoriesPageBreak",
				"isPropertyAndEquipmentPageBreak",
				"isAccrualsPageBreak",
				"isOperatingExpensesPageBreak",
				"isShareRatingPageBreak",
				"isShareholdingsPageBreak",
				"isExRatePageBreak",
				"isLiabilitiesPageBreak",
				"isLoanPageBreak"
			});
			// Each flag is added only when the base has not already defined it and starts as true,
			// so every section and page break is on for a new filter.
			foreach (string col in listColumns)
			{
				if (!ReportFilter.Columns.Contains(col))
				{
					ReportFilter.Columns.Add(col, typeof(bool));
					FilterRow[col] = true;
				}
			}

			List<string> listTextColumns = new List<string>(new[] {
				"client", "role1Text", "name1Text", "role2Text", "name2Text", "balanceTitleText", "incomeTitleText", "appendixText", "principlesText", "principlesComments", "breakdownText", "breakdownComments", "breakdownInventoriesText", "breakdownPropertiesAndEquipmentText", "breakdownAccrualsText", "breakdownOperatingExpensesText", "explanationsText", "explanationsComments", "shareRatingText", "shareholdingsText", "exRateText", "liabilitiesText", "loanText", "reservesText", "otherText", "otherComments", "workforceText", "fteText", "profitSharingText", "profitSharingComments", "profitSharingComments2", "declarationText", "declarationComments", "declarationPlace", "declarationNameOfSigner"
			});

			// Free-text fields follow the same add-if-missing rule and start as empty strings.
			foreach (string col in listTextColumns)
			{
				if (!ReportFilter.Columns.Contains(col))
				{
					ReportFilter.Columns.Add(col, typeof(string));
					FilterRow[col] = string.Empty;
				}
			}
			
			return tccRes;
		}

		/// <summary>
		/// Prepares everything GetDataMember needs: it seeds the side tables, loads account
		/// balances for both years and builds the chart tree with balances; a failing step returns
		/// its error at once and leaves later fields unset.
		/// </summary>
		internal override TzCommandError GetFilter(TzNetClient TZ_CI, DataTable dtFilter)
		{
			TzCommandError tccRes = base.GetFilter(TZ_CI, dtFilter);
			if (tccRes != TzCommandError.OK)
				return tccRes;
			
			// A blank tables column (Convert.ToString turns DBNull into an empty string) gets the
			// eight empty template tables; Currency and COATreeView are left out, so GetDataMember
			// later sees _addMemberTables as true.
			if (string.IsNullOrWhiteSpace(Convert.ToString(FilterRow["tables"])))
			{
				DataSet dsDefault = new DataSet();
				dsDefault.Tables.Add(CreateInsuranceLoans());
				dsDefault.Tables.Add(CreateThirdPartyLiabilities());
				dsDefault.Tables.Add(CreateShareRatings());
				dsDefault.Tables.Add(CreateShareholdings());
				dsDefault.Tables.Add(CreateBreakdownTable("Inventories"));
				dsDefault.Tables.Add(CreateBreakdownTable("PropertyAndEquipment"));
				dsDefault.Tables.Add(CreateBreakdownTable("Accruals"));
				dsDefault.Tables.Add(CreateBreakdownTable("OperatingExpenses"));

				FilterRow["tables"] = TzReportUtils.DSToString(dsDefault);
			}

			// The current client's agendas decide which chart tree nodes are loaded further down.
			TzDBManager Sel = new TzDBManager(TZ_CI, false) { Table = TzTable.COAAgendas };
			Sel.SelFlt = Sel.SelFlt.All;
			Sel.Criteria.Add(TzCOAFilter.COAFItem, TzSQLOperator.Equal, TZ_CI.ClientID);
			DataTable coaagendas = null;
			tccRes = Sel.dbSelect(out coaagendas);
			if (tccRes != TzCommandError.OK)
				return tccRes;

			DataTable dtAccountsTable = null;
			// The accountID column of this table drives both balance queries and the tree roll-up.
			tccRes = OnAT.GetAccountTable(TZ_CI, ref dtAccountsTable, TZ_CI.ClientID);
			if (tccRes != TzCommandError.OK)
				return tccRes;

			DateTime dtFromDate = DateTime.Now, dtToDate = DateTime.Now;
			tccRes = SQLTransaction.GetDates(TZ_CI, ref dtFromDate, ref dtToDate);
			if (tccRes != TzCommandError.OK)
				return tccRes;

			//Current Year 
			tccRes = TzReportCalculator.GetAccountsBalancesWithDataView(
					TZ_CI,
					true, //replaceDefaultChart
					SQLTransaction.TableColumnToArray(dtAccountsTable, "accountID"),
					dtFromDate, dtToDate,
					ref dtAccount);
			if (tccRes != TzCommandError.OK)
				return tccRes;

			//Previous Year
			if (TZ_CI.FiscalYearID != TZ_CI.PreviousFiscalYearID)
			{
				DateTime dtPrevFromDate = DateTime.Now, dtPrevToDate = DateTime.Now;
				tccRes = SQLTransaction.GetDates(TZ_CI, ref dtPrevFromDate, ref dtPrevToDate, TZ_CI.PreviousFiscalYearID);
				if (tccRes != TzCommandError.OK)
					return tccRes;

				tccRes = TzReportCalculator.GetAccountsBalancesWithDataView(
					TZ_CI,
					true, //replaceDefaultChart
					SQLTransaction.TableColumnToArray(dtAccountsTable, "accountID"),
					dtPrevFromDate, dtPrevToDate,
					ref dtPrevAccount);
				if (tccRes != TzCommandError.OK)
					return tccRes;
			}
			else
			{
				// The copy keeps the two tables independent of each other.
				dtPrevAccount = dtAccount.Copy();
			}

			//Calculate Balance Values
			int[] coaAgendaList = coaagendas.Rows.Cast<DataRow>().Select(r => (int) r["coaID"]).ToArray();
			// die Salden der Knoten bildet in diesem Schema der Kontenplan-Baum des Servers (TzNetClient.SortCOATree und
			// FillCOATreeBalances, statt OnAT.FillCOABalance mit dem COAItemManager eines anderen Schemas); Bilanz oder
			// Erfolgsrechnung je Knoten aus seinem Kontobereich
			Sel.Table = TzTable.COATreeView;
			Sel.SelFlt = Sel.SelFlt.All;
			// An empty agenda list is replaced by { -1 } so the IN criterion always receives at
			// least one value.
			Sel.Criteria.Add(TzCOATreeViewFilter.coaFID, TzSQLOperator.MultipleValuesIn, coaAgendaList.Length > 0 ? coaAgendaList : new[] { -1 });
			tccRes = Sel.dbSelect(out dtCOATreeView);
			if (tccRes != TzCommandError.OK)
				return tccRes;
			DataTable dtAccountArea = null;
			Sel.Table = TzTable.AccountArea;
			Sel.SelFlt = Sel.SelFlt.All;
			Sel.Criteria.Add(TzAccountAreaFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			tccRes = Sel.dbSelect(out dtAccountArea);
			if (tccRes != TzCommandError.OK)
				return tccRes;
			// The tree is sorted before the balance fill; FillCOATreeBalances gets per-account
			// balance dictionaries for both years, keyed by the balance and prevBalance column
			// names that GetBalanceGenereic reads later.
			dtCOATreeView = TzNetClient.SortCOATree(dtCOATreeView);
			TzNetClient.FillCOATreeBalances(dtCOATreeView, dtAccountsTable, new Dictionary<string, Dictionary<int, decimal>> {
				{ "balance", TzNetClient.AccountColumn(dtAccount, "balance") }, { "prevBalance", TzNetClient.AccountColumn(dtPrevAccount, "balance") } }, false);
			dtCOATreeView.Columns.Add("balanceOrNominal", typeof(bool));
			// A node counts as balanceOrNominal when its account area has that flag set; a missing
			// accAreaFID becomes -1 to keep the expression valid, e.g. accAreaFID 3 gives
			// "balanceOrNominal = 1 AND accAreaID = 3".
			foreach (DataRow row in dtCOATreeView.Rows)
				row["balanceOrNominal"] = dtAccountArea.Select("balanceOrNominal = 1 AND accAreaID = " + (row["accAreaFID"] == DBNull.Value ? -1 : row["accAreaFID"])).Length > 0;

			//Add outtables
			AddOutReportFilterTable(TZ_CI, dtCOATreeView);

			//Set default codes if empty
			//profitCFCode - Profit on CF (Gewinnvortrag)
			if ((string)FilterRow["profitCFCode"] == string.Empty)
				FilterRow["profitCFCode"] = GetDefaultCode(dtCOATreeView, "2970");

			//annualCode - Annual Profit (Jahresgewinn)
			if ((string)FilterRow["annualCode"] == string.Empty)
			{
				// The fixed code is only a fallback: the first node with balanceOrNominal false
				// and type 6 replaces it whenever one exists.
				FilterRow["annualCode"] = GetDefaultCode(dtCOATreeView, "2970");
				DataRow[] rows = dtCOATreeView.Select("balanceOrNominal = 0 AND type = 6");
				if (rows.Length > 0)
				{
					FilterRow["annualCode"] = rows[0]["code"];
				}
			}

			//legalReserveCode
			if ((string)FilterRow["legalReserveCode"] == string.Empty)
				FilterRow["legalReserveCode"] = GetDefaultCode(dtCOATreeView, "2900");

			//freeReserveCode
			if ((string)FilterRow["freeReserveCode"] == string.Empty)
				FilterRow["freeReserveCode"] = GetDefaultCode(dtCOATreeView, "2960");

			return TzCommandError.OK;
		}

		/// <summary>
		/// Builds the report tables. It either recomputes currencies, code balances and side tables
		/// from the fields set by GetFilter, or restores Currency and COATreeView from the stored
		/// snapshot, and then registers the output tables.
		/// </summary>
		internal override TzCommandError GetDataMember(TzNetClient TZ_CI)
		{
			TzCommandError tccRes = TzCommandError.OK;
			TzDBManager Sel = new TzDBManager(TZ_CI, false);

			DataTable dtCurrency = null;

			//Create default tables from xml or fill existing ones
			DataSet dsDefault = TzReportUtils.StringToDS((string)FilterRow["tables"]);
			// The snapshot counts as complete only when both Currency and COATreeView are present.
			_addMemberTables = !dsDefault.Tables.Contains("Currency") || !dsDefault.Tables.Contains("COATreeView");
			// Each side table is copied and topped up with any missing template columns, so older
			// stored tables still have every column used below.
			DataTable dtInsuranceLoans = CheckDataTable(dsDefault, "InsuranceLoans"),
				dtThirdPartyLiabilities = CheckDataTable(dsDefault, "ThirdPartyLiabilities"),
				dtShareRatings = CheckDataTable(dsDefault, "ShareRatings"),
				dtShareholdings = CheckDataTable(dsDefault, "Shareholdings"),
				dtInventories = CheckDataTable(dsDefault, "Inventories"),
				dtPropertyAndEquipment = CheckDataTable(dsDefault, "PropertyAndEquipment"),
				dtAccruals = CheckDataTable(dsDefault, "Accruals"),
				dtOperatingExpenses = CheckDataTable(dsDefault, "OperatingExpenses");

			// Default filters are always recomputed; saved filters are recomputed only until their
			// snapshot is complete.
			if (IsDefault || _addMemberTables)
			{
				//Set Filter Dates
				DateTime dtFromDate = DateTime.Now, dtToDate = DateTime.Now,
					dtPrevFromDate = DateTime.Now, dtPrevToDate = DateTime.Now;
				tccRes = SQLTransaction.GetDates(TZ_CI, ref dtFromDate, ref dtToDate);
				if (tccRes != TzCommandError.OK)
					return tccRes;

				tccRes = SQLTransaction.GetDates(TZ_CI, ref dtPrevFromDate, ref dtPrevToDate, TZ_CI.PreviousFiscalYearID);
				if (tccRes != TzCommandError.OK)
					return tccRes;

				// The current and previous fiscal year ranges are written before
				// base.GetDataMember runs.
				FilterRow["dateFrom"] = dtFromDate;
				FilterRow["dateUntil"] = dtToDate;
				FilterRow["prevDateFrom"] = dtPrevFromDate;
				FilterRow["prevDateUntil"] = dtPrevToDate;
				FilterRow["useForPreviousYear"] = true;
				
				//Create reporttable and other 
				tccRes = base.GetDataMember(TZ_CI);
				if (tccRes != TzCommandError.OK)
					return tccRes;


				//Get Currencies
				TzDataTable dtDefaultCurrency = null;
				Sel.Table = TzTable.Defaults;
				Sel.SelFlt = Sel.SelFlt.Empty | TzIsDefaultFilter.DefaultCurID;
				Sel.FrnFlt = Sel.FrnFlt.Empty;
				Sel.Criteria.Add(TzIsDefaultFilter.IsDefaultID, TzSQLOperator.Equal, TZ_CI.ClientID);
				tccRes = Sel.dbSelect(out dtDefaultCurrency);
				if (tccRes != TzCommandError.OK)
					return tccRes;

				// Expects a Defaults row for the client; accounts in this default currency are
				// skipped below.
				int defaultCurrencyID = dtDefaultCurrency.Rows[0][TzIsDefaultFilter.DefaultCurID].IntValue;
				// Holds per foreign currency: [0] current balance, [1] current balanceFC, [2]
				// previous balance, [3] previous balanceFC. For example, two current accounts in
				// currency 7 with balances 100 and 50 give [0] = 150.
				Dictionary<int, decimal[]> dicCurrencyBalances = new Dictionary<int, decimal[]>();
				foreach (DataRow dr in dtAccount.Rows)
				{
					int currencyID = (int)dr["currencyFID"];
					//Ignore Defaultcurrency
					if (currencyID == defaultCurrencyID)
						continue;

					decimal[] values;
					if (dicCurrencyBalances.ContainsKey(currencyID))
					{
						values = dicCurrencyBalances[currencyID];
					}
					else
					{
						values = new decimal[4];
						dicCurrencyBalances.Add(currencyID, values);
					}

					values[0] += (decimal)dr["balance"];
					values[1] += (decimal)dr["balanceFC"];
				}

				foreach (DataRow dr in dtPrevAccount.Rows)
				{
					int currencyID = (int)dr["currencyFID"];
					//Ignore Defaultcurrency
					if (currencyID == defaultCurrencyID)
						continue;

					// Adds to the entry created by the current-year loop for the same currency.
					decimal[] values = dicCurrencyBalances[currencyID];

					values[2] += (decimal)dr["balance"];
					values[3] += (decimal)dr["balanceFC"];
				}

				//Get Currencies (Dezimalstellen hat die Währung in diesem Schema nicht)
				Sel.Table = TzTable.Currencies;
				Sel.SelFlt = Sel.SelFlt.Empty |
							 TzCurrencyFilter.CurName |
							 TzCurrencyFilter.CurID |
							 TzCurrencyFilter.CurRate |
							 TzCurrencyFilter.CurUnit
						;
				
				// Only currencies that occur in the accounts are loaded.
				Sel.Criteria.Add(TzCurrencyFilter.CurID, TzSQLOperator.In, dicCurrencyBalances.Keys.ToArray());
				tccRes = Sel.dbSelect(out dtCurrency);
				if (tccRes != TzCommandError.OK)
					return tccRes;

				dtCurrency.Columns.Add("balance", typeof(decimal));
				dtCurrency.Columns.Add("balanceFC", typeof(decimal));
				dtCurrency.Columns.Add("prevBalance", typeof(decimal));
				dtCurrency.Columns.Add("prevBalanceFC", typeof(decimal));
				dtCurrency.Columns.Add("prevRate", typeof(decimal));

				foreach (DataRow dr in dtCurrency.Rows)
				{
					decimal[] values = dicCurrencyBalances[(int)dr["currencyID"]];

					// The rate is recomputed from the summed balances through TzFormat.CalcRate,
					// with the unit and stored rate as further inputs; the prevRate call below
					// already receives this updated rate.
					dr["rate"] = TzFormat.CalcRate((decimal)values[0], (decimal)values[1], (decimal)dr["unit"], (decimal)dr["rate"]);
					dr["balance"] = values[0];
					dr["balanceFC"] = values[1];
					
					dr["prevRate"] = TzFormat.CalcRate((decimal)values[2], (decimal)values[3], (decimal)dr["unit"], (decimal)dr["rate"]);
					dr["prevbalance"] = values[2];
					dr["prevBalanceFC"] = values[3];
				}

				DateTime prevDividentDate = DateTime.MinValue;
				decimal prevDividentAmount = default(decimal), prevFullTime = default(decimal);

				// Without a distinct previous fiscal year, the previous dividend date, amount and
				// full-time value keep MinValue and zero.
				if (TZ_CI.PreviousFiscalYearID != TZ_CI.FiscalYearID)
				{
					//Get Values from previous years report with same configuration
					Sel.Table = TzTable.CustomFilterStatements;
					Sel.SelFlt = Sel.SelFlt.Empty;
					Sel.FrnFlt = Sel.FrnFlt.Empty | TzReportFilterFrnFilter.FilterBody | TzReportFilterFrnFilter.FilterType;
					Sel.Criteria.Add(TzReportFilterFilter.reportFID, TzSQLOperator.Equal, ID);
					Sel.Criteria.Add(TzReportFilterFilter.CompanyID, TzSQLOperator.Equal, TZ_CI.ClientID);
					Sel.Criteria.Add(TzReportFilterFrnFilter.FiscalYearID, TzSQLOperator.Equal, TZ_CI.PreviousFiscalYearID);
					// The newest saved filter of this report for the client's previous fiscal year
					// comes first and is the only one used.
					Sel.Order.Add(TzReportFilterFrnFilter.ModDate, SortOrder.Descending);

					DataTable dtBodies;
					tccRes = Sel.dbSelect(out dtBodies);
					if (tccRes != TzCommandError.OK)
						return tccRes;

					if (dtBodies.Rows.Count > 0)
					{
						DataTable dtFilter = null;
						tccRes = SQLTransaction.GetTableFromBytes((byte[])dtBodies.Rows[0]["filterBody"], "ReportFilter", ref dtFilter);
						
						// The previous dividend and full-time values come from that year's filter
						// row.
						prevDividentAmount = (decimal)dtFilter.Rows[0]["dividentAmount"];
						prevDividentDate = (DateTime)dtFilter.Rows[0]["dividentDate"];
						prevFullTime = (int)dtFilter.Rows[0]["fullTime"];

						DataSet dsFilter = TzReportUtils.StringToDS((string)dtFilter.Rows[0]["tables"]);
						DataTable dtPrevInsuranceLoans = CheckDataTable(dsFilter, "InsuranceLoans");
						DataTable dtPrevThirdPartyLiabilities = CheckDataTable(dsFilter, "ThirdPartyLiabilities");
						DataTable dtPrevShareRatings = CheckDataTable(dsFilter, "ShareRatings");
						DataTable dtPrevShareholdings = CheckDataTable(dsFilter, "Shareholdings");

						// Rows are matched by name; a matched row copies amount, and difference or
						// participation, into its prev-prefixed columns.
						FillPrevAmount(dtInsuranceLoans, dtPrevInsuranceLoans, "companyName", "amount");
						FillPrevAmount(dtThirdPartyLiabilities, dtPrevThirdPartyLiabilities, "partyName", "amount");
						FillPrevAmount(dtShareRatings, dtPrevShareRatings, "companyName", "amount", "difference");
						FillPrevAmount(dtShareholdings, dtPrevShareholdings, "companyName", "amount", "participation");
					}
				}

				FilterRow["prevDividentDate"] = prevDividentDate;
				FilterRow["prevDividentAmount"] = prevDividentAmount;
				FilterRow["prevFullTime"] = prevFullTime;

				//Profit Code
				FilterRow["profitCFBalance"] = GetBalance(dtCOATreeView, (string)FilterRow["profitCFCode"]);
				FilterRow["annualBalance"] = GetBalance(dtCOATreeView, (string)FilterRow["annualCode"]);
				FilterRow["profitCFPrevBalance"] = GetPrevBalance(dtCOATreeView, (string)FilterRow["profitCFCode"]);
				FilterRow["annualPrevBalance"] = GetPrevBalance(dtCOATreeView, (string)FilterRow["annualCode"]);

				//Reserves
				FilterRow["freeReserveBalance"] = GetBalance(dtCOATreeView, (string)FilterRow["freeReserveCode"]);
				FilterRow["legalReserveBalance"] = GetBalance(dtCOATreeView, (string)FilterRow["legalReserveCode"]);
				FilterRow["freeReservePrevBalance"] = GetPrevBalance(dtCOATreeView, (string)FilterRow["freeReserveCode"]);
				FilterRow["legalReservePrevBalance"] = GetPrevBalance(dtCOATreeView, (string)FilterRow["legalReserveCode"]);

				// The difference is the current amount minus the purchase amount; it runs after
				// FillPrevAmount, so prevDifference holds the value saved in last year's filter.
				foreach (DataRow dr in dtShareRatings.Rows)
				{
					dr["difference"] = (decimal)dr["amount"] - (decimal)dr["purchaseAmount"];
				}

				//BreakDown Tables
				FillBreakDownTable(dtInventories, dtCOATreeView);
				FillBreakDownTable(dtPropertyAndEquipment, dtCOATreeView);
				FillBreakDownTable(dtAccruals, dtCOATreeView);
				FillBreakDownTable(dtOperatingExpenses, dtCOATreeView);

				//Create new concatenated table here
				DataSet dsResult = new DataSet();
				// Copies are added because a DataTable can belong to only one DataSet; including
				// Currency and the COATreeView data member completes the snapshot for the next
				// run.
				dsResult.Tables.Add(dtInsuranceLoans.Copy());
				dsResult.Tables.Add(dtThirdPartyLiabilities.Copy());
				dsResult.Tables.Add(dtShareRatings.Copy());
				dsResult.Tables.Add(dtShareholdings.Copy());
				dsResult.Tables.Add(dtInventories.Copy());
				dsResult.Tables.Add(dtPropertyAndEquipment.Copy());
				dsResult.Tables.Add(dtAccruals.Copy());
				dsResult.Tables.Add(dtOperatingExpenses.Copy());
				dsResult.Tables.Add(dtCurrency.Copy());
				dsResult.Tables.Add(m_dataMember.Copy());

				//and save it back in filter
				FilterRow["tables"] = TzReportUtils.DSToString(dsResult);

				// Only saved filters persist the completed snapshot; default filters are not saved
				// here and are recomputed every time.
				if (!IsDefault && _addMemberTables)
				{
					tccRes = SaveReportFilter(TZ_CI);
					if (tccRes != TzCommandError.OK)
						return tccRes;
				}
			}
			else
			{
				// Restoring replaces m_dataMember with the stored tree, so earlier saved balances
				// are shown without new queries.
				dtCurrency = dsDefault.Tables["Currency"].Copy();
				m_dataMember = dsDefault.Tables["COATreeView"].Copy();
			}

			
			//AddOutReportTables
			AddOutReportTable(TZ_CI, dtInsuranceLoans);
			AddOutReportTable(TZ_CI, dtThirdPartyLiabilities);
			AddOutReportTable(TZ_CI, dtShareRatings);
			AddOutReportTable(TZ_CI, dtShareholdings);
			AddOutReportTable(TZ_CI, dtInventories);
			AddOutReportTable(TZ_CI, dtPropertyAndEquipment);
			AddOutReportTable(TZ_CI, dtAccruals);
			AddOutReportTable(TZ_CI, dtOperatingExpenses);
			AddOutReportTable(TZ_CI, dtCurrency);

			return TzCommandError.OK;
		}

		/// <summary>
		/// Returns the code when the tree has a node with exactly that code, otherwise an empty
		/// string.
		/// </summary>
		public string GetDefaultCode(DataTable dt, string code)
		{
			return dt.Select($"code = '{code}'").Length > 0 ? code : string.Empty;
		}

		private decimal GetBalance(DataTable dt, string code)
		{
			return GetBalanceGenereic(dt, code, "balance");
		}

		private decimal GetPrevBalance(DataTable dt, string code)
		{
			return GetBalanceGenereic(dt, code, "prevBalance");
		}

		/// <summary>
		/// Returns zero when the tree is not set. Otherwise it returns the first node matching the
		/// code within the filter's coaFID chart, or zero when none matches; for example, code 1000
		/// in chart 4 builds "code = '1000' AND coaFID = 4".
		/// </summary>
		private decimal GetBalanceGenereic(DataTable dt, string code, string balanceColumnName)
		{
			if (dt == null)
				return decimal.Zero;
			DataRow[] rows = dt.Select($"code = '{code}' AND coaFID = {FilterRow["coaFID"]}");
			return rows.Length > 0 ? (decimal)rows[0][balanceColumnName] : decimal.Zero;
		}

		/// <summary>
		/// Make sure the following tables have all columns
		/// </summary>
		/// <param name="ds">The dataset to check</param>
		/// <param name="name">The table</param>
		/// <returns>A new table with default values for all missing columns</returns>
		private DataTable CheckDataTable(DataSet ds, string name)
		{
			DataTable dt = ds.Tables[name];
			DataTable dtCheck = null;
			if (name == "InsuranceLoans")
				dtCheck = CreateInsuranceLoans();
			else if (name == "ThirdPartyLiabilities")
				dtCheck = CreateThirdPartyLiabilities();
			else if (name == "ShareRatings")
				dtCheck = CreateShareRatings();
			else if (name == "Shareholdings")
				dtCheck = CreateShareholdings();
			else if (name == "Inventories" || 
			         name == "PropertyAndEquipment" || 
			         name == "Accruals" || 
			         name == "OperatingExpenses")
				dtCheck = CreateBreakdownTable(name);

			// The name must be one of the eight tables handled above, since the template is what
			// gets copied.
			dtCheck = dtCheck.Copy();

			//Table does not exist. Use default
			if (dt == null)
			{
				dt = dtCheck;
				return dt;
			}
			//Table exists. Add defaults
			dt = dt.Copy();
			foreach (DataColumn col in dtCheck.Columns)
			{
				if (!dt.Columns.Contains(col.ColumnName))
				{
					// A missing column gets the template's type and default value; existing
					// columns are kept as they are.
					DataColumn newCol = new DataColumn(col.ColumnName, col.DataType);
					//Set Default
					newCol.DefaultValue = col.DefaultValue;
					dt.Columns.Add(newCol);
				}
			}
			return dt;
		}

		public DataTable CreateInsuranceLoans()
		{
			DataTable dt = new DataTable("InsuranceLoans");
			dt.Columns.Add("companyName", typeof(string));
			dt.Columns.Add("amount", typeof(decimal));
			dt.Columns.Add("prevAmount", typeof(decimal));
			dt.Columns["companyName"].DefaultValue = string.Empty;
			dt.Columns["amount"].DefaultValue = 0;
			dt.Columns["prevAmount"].DefaultValue = 0;
			return dt;
		}

		public DataTable CreateThirdPartyLiabilities()
		{
			DataTable dt = new DataTable("ThirdPartyLiabilities");
			dt.Columns.Add("partyName", typeof(string));
			dt.Columns.Add("amount", typeof(decimal));
			dt.Columns.Add("prevAmount", typeof(decimal));
			dt.Columns["partyName"].DefaultValue = string.Empty;
			dt.Columns["amount"].DefaultValue = 0;
			dt.Columns["prevAmount"].DefaultValue = 0;
			return dt;
		}
		/// <summary>
		/// Difference and prevDifference are computed or carried over in GetDataMember.
		/// </summary>
		public DataTable CreateShareRatings()
		{
			DataTable dt = new DataTable("ShareRatings");
			dt.Columns.Add("companyName", typeof(string));
			dt.Columns.Add("amount", typeof(decimal));
			dt.Columns.Add("purchaseAmount", typeof(decimal));
			dt.Columns.Add("prevAmount", typeof(decimal));
			dt.Columns.Add("difference", typeof(decimal));
			dt.Columns.Add("prevDifference", typeof(decimal));
			dt.Columns["companyName"].DefaultValue = string.Empty;
			dt.Columns["amount"].DefaultValue = 0;
			dt.Columns["difference"].DefaultValue = 0;
			dt.Columns["prevAmount"].DefaultValue = 0;
			dt.Columns["prevDifference"].DefaultValue = 0;
			return dt;
		}

		public DataTable CreateShareholdings()
		{
			DataTable dt = new DataTable("Shareholdings");
			dt.Columns.Add("companyName", typeof(string));
			dt.Columns.Add("amount", typeof(decimal));
			dt.Columns.Add("prevAmount", typeof(decimal));
			dt.Columns.Add("participation", typeof(decimal));
			dt.Columns.Add("prevParticipation", typeof(decimal));
			dt.Columns["companyName"].DefaultValue = string.Empty;
			dt.Columns["amount"].DefaultValue = 0;
			dt.Columns["prevAmount"].DefaultValue = 0;
			dt.Columns["participation"].DefaultValue = 0;
			dt.Columns["prevParticipation"].DefaultValue = 0;
			return dt;
		}

		/// <summary>
		/// Breakdown rows hold a chart code and a comment; FillBreakDownTable overwrites both
		/// balance columns.
		/// </summary>
		public DataTable CreateBreakdownTable(string name)
		{
			DataTable dt = new DataTable(name);
			dt.Columns.Add("code", typeof(string));
			dt.Columns.Add("comment", typeof(string));
			dt.Columns.Add("balance", typeof(decimal));
			dt.Columns.Add("prevBalance", typeof(decimal));
			dt.Columns["code"].DefaultValue = string.Empty;
			dt.Columns["comment"].DefaultValue = string.Empty;
			dt.Columns["balance"].DefaultValue = decimal.Zero;
			dt.Columns["prevBalance"].DefaultValue = decimal.Zero;
			return dt;
		}

		public void FillBreakDownTable(DataTable dt, DataTable dtCOATreeView)
		{
			foreach (DataRow dr in dt.Rows)
			{
				string code = (string)dr["code"];
				dr["balance"] = GetBalance(dtCOATreeView, code);
				dr["prevBalance"] = GetPrevBalance(dtCOATreeView, code);
			}
		}

		/// <summary>
		/// For each row, this finds the previous-year row with the same compare value and copies
		/// each listed column into its "prev" + name column (amount into prevAmount); unmatched
		/// rows keep their values.
		/// </summary>
		public void FillPrevAmount(DataTable dt, DataTable prevDt, string comapreColumnName, params string[] columns)
		{
			foreach (DataRow dr in dt.Rows)
			{
				// Single quotes are doubled so names such as O'Neil keep the filter expression
				// valid.
				string compareValue = Convert.ToString(dr[comapreColumnName]).Replace("'", "''");
				DataRow[] rows = prevDt.Select($"{comapreColumnName} = '{compareValue}'");
				if (rows.Length > 0)
				{
					foreach (string col in columns)
					{
						dr["prev" + col] = rows[0][col];
					}
				}
			}
		}

		/// <summary>
		/// Read from the isDefault filter column.
		/// </summary>
		private bool IsDefault => (bool)FilterRow["isDefault"];

		protected override bool SingleSavedFilter => true;
	}
}
