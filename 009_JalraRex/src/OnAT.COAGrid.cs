using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Seite "Bilanz" des Hauptbuchs (015 TzBalanceSheet): der Kontenplan-Baum eines Kontenbereichs mit den Betragsspalten
	/// des Mandanten (CMD_GET_COA_GRID = COA_GL_BALANCE_SHEET_SELECT) und die Standardspalten
	/// (CMD_CREATE_DEFAULT_COA_GRID_COLUMN = COA_GL_BALANCE_SHEET_RESET_COLUMN). GetCOAGrid aus src/OnAT.COABalance.cs,
	/// CreateDefaultCOAGridColumn, FillCOAColumnDateByJoker und die Spalten-Befehle (speichern, Reihenfolge, löschen, lesen:
	/// AddCOAGridColumn, UpdateCOAGridColumnsOrder, DeleteCOAGridColumn, GetCOAGridColumn; Spalten aus einem Bericht:
	/// CopyCOAGridColumnFromReport) aus ZenveRaESNE/OnAT.cs, an dieses Schema angepasst: die Knoten
	/// wie CMD_COA_TREEVIEWS_GET (SortCOATree; der Client hängt sie an parentID, hier die Gruppe groupID), die Salden aus
	/// TzReportCalculator.GetAccountsBalanceWithDataView, Gruppen als Summe ihrer Knoten (dort COAItemManager.BuildCOA, nicht im
	/// Build). Budget-, Kostenstellen- und Formelspalten mit Formel (dort BudgetPeriod und TzScriptManagerPolish_CoaAmount)
	/// bleiben 0, eine Formelspalte ohne Formel ist wie dort die Differenz der Spalten davor.
	/// </summary>
	internal partial class OnAT
	{
		/******************************* COA (Chart of accounts) *******************************/
		public static TzCommandError GetCOAGrid(TzNetClient TZ_CI)
		{
			TzCommandError iError = CheckOnInputValues(TZ_CI.ds_in, "COATreeView", 1, "coaFID", "System.Int32", "coaViewFID", "System.Int32", "accAreaFID", "System.Int32");
			if (iError != TzCommandError._cErr_OK)
				return iError;

			DataRow input = TZ_CI.ds_in.Tables["COATreeView"].Rows[0];
			int coaFID = (int)input["coaFID"];
			int coaViewFID = (int)input["coaViewFID"];
			int accAreaFID = (int)input["accAreaFID"];
			if (coaFID == -1 || coaViewFID == -1 || accAreaFID == -1)
				return TzCommandError._cErr_COA_BadArgs;

			DataTable dtOut1 = null;
			DataTable dtOut2 = null;
			iError = GetCOAGrid(TZ_CI, coaFID, coaViewFID, accAreaFID, ref dtOut1, ref dtOut2);
			if (iError != TzCommandError._cErr_OK)
				return iError;

			// Geschäftsjahre und Budgets für die Spalten-Maske
			TzDBManager dbMan = new TzDBManager(TZ_CI, false);
			DataTable dtFiscalYear = null;
			dbMan.Table = TzTable.FiscalYear;
			dbMan.SelFlt = dbMan.SelFlt.All;
			dbMan.Criteria.Add(TzFiscalYearFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
			dbMan.Order.Add(TzFiscalYearFilter.DateFrom);
			iError = dbMan.dbSelect(out dtFiscalYear);
			if (iError != TzCommandError._cErr_OK)
				return iError;
			dtFiscalYear.TableName = "AllFiscalYears";

			// Budgets hängen in diesem Schema am Geschäftsjahr
			DataTable dtBudgets = null;
			dbMan = new TzDBManager(TZ_CI, false) { Table = TzTable.Budget };
			dbMan.SelFlt = dbMan.SelFlt.All;
			dbMan.Criteria.Add(TzBudgetFilter.FiscalYearFID, TzSQLOperator.MultipleValuesIn,
				(from DataRow r in dtFiscalYear.Rows select (int)r["fiscalYearID"]).DefaultIfEmpty(-1).ToList());
			iError = dbMan.dbSelect(out dtBudgets);
			if (iError != TzCommandError._cErr_OK)
				return iError;
			dtBudgets.TableName = "AllBudgets";

			// freie Berichte (Menü "Spalten kopieren von")
			DataTable dtReports = null;
			dbMan = new TzDBManager(TZ_CI, false);
			iError = TzReportsManager.SelectReportList(TZ_CI, true, dbMan, TzReportGroup.Accounting, new TzReportType[] { TzReportType.Free },
				TZ_CI.ClientID, TZ_CI.FiscalYearID, TZ_CI.VatPeriodID, TZ_CI.RepLanguageID,
				TzReportHelper.GetNotAllowedGroups(TZ_CI), TzReportHelper.GetNotAllowedTypes(TZ_CI), ref dtReports, false, null);
			if (iError != TzCommandError._cErr_OK)
				return iError;
			dtReports.TableName = "Report";

			TZ_CI.AddOutTable(dtFiscalYear);
			TZ_CI.AddOutTable(dtBudgets);
			TZ_CI.AddOutTable(dtOut1);
			TZ_CI.AddOutTable(dtOut2);
			TZ_CI.AddOutTable(dtReports);
			return TzCommandError._cErr_OK;
		}

		public static TzCommandError GetCOAGrid(TzNetClient TZ_CI, int coaFID, int coaViewFID, int accAreaFID, ref DataTable dtCOATreeView, ref DataTable dtGridSchema)
		{
			// Knoten des Kontenplans im Kontenbereich, Reihenfolge wie im Kontenplan-Baum
			TzDBManager dbMan = new TzDBManager(TZ_CI, false) { Table = TzTable.COATreeView };
			dbMan.SelFlt = dbMan.SelFlt.All;
			dbMan.Criteria.Add(TzCOATreeViewFilter.coaFID, TzSQLOperator.Equal, coaFID);
			dbMan.Criteria.Add(TzCOATreeViewFilter.accAreaFID, TzSQLOperator.Equal, accAreaFID);
			dbMan.Order.Add(TzCOATreeViewFilter.coaTreeViewID);
			DataTable dtNodes = null;
			TzCommandError iError = dbMan.dbSelect(out dtNodes);
			if (iError != TzCommandError._cErr_OK)
				return iError;
			dtCOATreeView = TzNetClient.SortCOATree(dtNodes);

			bool balanceOrNominal = true;
			dbMan = new TzDBManager(TZ_CI, false) { Table = TzTable.AccountArea };
			dbMan.SelFlt = dbMan.SelFlt.All;
			dbMan.Criteria.Add(TzAccountAreaFilter.accAreaID, TzSQLOperator.Equal, accAreaFID);
			DataTable dtAccountArea = null;
			iError = dbMan.dbSelect(out dtAccountArea);
			if (iError != TzCommandError._cErr_OK)
				return iError;
			if (dtAccountArea.Rows.Count > 0 && dtAccountArea.Rows[0]["balanceOrNominal"] != DBNull.Value)
				balanceOrNominal = (bool)dtAccountArea.Rows[0]["balanceOrNominal"];

			// Zustand der Gruppen in der Ansicht
			dbMan = new TzDBManager(TZ_CI, false) { Table = TzTable.COATreeViewState };
			dbMan.SelFlt = dbMan.SelFlt.All;
			dbMan.Criteria.Add(TzCOATreeViewStateFilter.coaViewFID, TzSQLOperator.Equal, coaViewFID);
			DataTable dtState = null;
			iError = dbMan.dbSelect(out dtState);
			if (iError != TzCommandError._cErr_OK)
				return iError;
			var expanded = new HashSet<int>(from DataRow r in dtState.Rows where r["isExpanded"] != DBNull.Value && (bool)r["isExpanded"] select (int)r["coaTreeViewFID"]);

			DateTime RealFiscalDateFrom = DateTime.Now;
			DateTime RealFiscalDateUntil = DateTime.Now;
			iError = SQLTransaction.GetDates(TZ_CI, ref RealFiscalDateFrom, ref RealFiscalDateUntil, TZ_CI.FiscalYearID);
			if (iError != TzCommandError._cErr_OK)
				return iError;

			TzDataTable dtCOAGridColumn;
			dbMan = new TzDBManager(TZ_CI, false) { Table = TzTable.COAGridColumn };
			dbMan.SelFlt = dbMan.SelFlt.All;
			dbMan.Criteria.Add(TzCOAGridColumnFilter.ClientID, TzSQLOperator.Equal, TZ_CI.ClientID);
			dbMan.Order.Add(TzCOAGridColumnFilter.OrderIndex);
			iError = dbMan.dbSelect(out dtCOAGridColumn);
			if (iError != TzCommandError._cErr_OK)
				return iError;
			FillCOAColumnDateByJoker(dtCOAGridColumn, RealFiscalDateFrom, RealFiscalDateUntil);

			List<int> lsAccounts = (from DataRow r in dtCOATreeView.Rows where r["accountFID"] != DBNull.Value select (int)r["accountFID"]).Distinct().ToList();

			dtGridSchema = new DataTable("COAGridSchema");
			dtGridSchema.Columns.Add("columnName", typeof(string));
			dtGridSchema.Columns.Add("columnText", typeof(string));
			dtGridSchema.Columns.Add("value", typeof(string));
			dtGridSchema.Columns.Add("columnID", typeof(int));
			dtGridSchema.Columns.Add("columnType", typeof(int));

			// Saldo des Geschäftsjahrs (Spalte balance) und je Spalte die Salden der Konten
			var columns = new List<KeyValuePair<string, Dictionary<int, decimal>>>();
			Dictionary<int, decimal> yearBalance;
			iError = GetCOAGridBalances(TZ_CI, lsAccounts, RealFiscalDateFrom, RealFiscalDateUntil, balanceOrNominal, out yearBalance);
			if (iError != TzCommandError._cErr_OK)
				return iError;
			columns.Add(new KeyValuePair<string, Dictionary<int, decimal>>("balance", yearBalance));
			foreach (TzDataRow dr in dtCOAGridColumn.Rows)
			{
				string sColumnName = GetColumnName(dtCOAGridColumn, dr);
				DataRow newSchema = dtGridSchema.Rows.Add(sColumnName,
					(balanceOrNominal ? dr[TzCOAGridColumnFilter.BalanceColumnText] : dr[TzCOAGridColumnFilter.IncomeExpenseColumnText]).StringTrimValue,
					dr[TzCOAGridColumnFilter.CalcFormulaAmount].StringTrimValue, dr.ID, dr[TzCOAGridColumnFilter.Type].IntValue);
				Dictionary<int, decimal> balances = new Dictionary<int, decimal>();
				if ((TzAmountReportColumnType)dr[TzCOAGridColumnFilter.Type].IntValue == TzAmountReportColumnType.Balance)
				{
					DateTime dtDateFrom = dr[TzCOAGridColumnFilter.DateFrom].DateValue;
					DateTime dtDateUntil = dr[TzCOAGridColumnFilter.DateUntil].DateValue;
					iError = GetCOAGridBalances(TZ_CI, lsAccounts, dtDateFrom, dtDateUntil, balanceOrNominal, out balances);
					if (iError != TzCommandError._cErr_OK)
						return iError;
					if (newSchema["columnText"].ToString() == String.Empty)
						newSchema["columnText"] = String.Format("{0:d} - {1:d}", dtDateFrom, dtDateUntil);
				}
				columns.Add(new KeyValuePair<string, Dictionary<int, decimal>>(sColumnName, balances));
			}

			// Zeilen: state, isInactiv, Beträge; Gruppen summieren ihre Knoten (von unten nach oben)
			dtCOATreeView.Columns.Add("state", typeof(bool));
			dtCOATreeView.Columns.Add("isInactiv", typeof(bool));
			foreach (var column in columns)
				dtCOATreeView.Columns.Add(column.Key, typeof(decimal));
			var inactive = GetCOAGridInactive(TZ_CI, lsAccounts);
			var rows = dtCOATreeView.Rows.Cast<DataRow>().ToList();
			foreach (DataRow row in rows)
			{
				// ohne Gruppe (groupID NULL): der Client liest groupID 0 als oberste Ebene
				int groupID = row["groupID"] == DBNull.Value ? 0 : (int)row["groupID"];
				row["groupID"] = groupID;
				row["parentID"] = groupID;
				row["state"] = expanded.Contains((int)row["coaTreeViewID"]);
				row["isInactiv"] = row["accountFID"] != DBNull.Value && inactive.Contains((int)row["accountFID"]);
				if (row["noAccBalance"] == DBNull.Value)
					row["noAccBalance"] = false;
				foreach (var column in columns)
				{
					decimal amount;
					row[column.Key] = row["accountFID"] != DBNull.Value && column.Value.TryGetValue((int)row["accountFID"], out amount) ? amount : 0m;
				}
			}
			for (int i = rows.Count - 1; i >= 0; i--)
			{
				DataRow parent = rows.FirstOrDefault(r => (int)r["coaTreeViewID"] == (int)rows[i]["parentID"]);
				if (parent == null || (TzTreeItemType)Convert.ToInt32(rows[i]["type"]) == TzTreeItemType.AccountMirror)
					continue;
				foreach (var column in columns)
					parent[column.Key] = (decimal)parent[column.Key] + (decimal)rows[i][column.Key];
			}

			// Vorzeichen wie der Knoten sagt (isCredit: Haben positiv), wie der Bilanz-Bericht (TzCOABaseReport)
			foreach (DataRow row in rows)
				if (row["isCredit"] != DBNull.Value && (bool)row["isCredit"])
					foreach (var column in columns)
						row[column.Key] = -(decimal)row[column.Key];

			// Formelspalte ohne Formel: die erste Betragsspalte davor weniger die folgenden (Formeln selbst bleiben 0)
			foreach (DataRow row in rows)
			{
				decimal? d1 = null;
				foreach (TzDataRow tzRow in dtCOAGridColumn.Rows)
				{
					string sName = GetColumnName(dtCOAGridColumn, tzRow);
					if (tzRow[TzCOAGridColumnFilter.Type].IntValue == (int)TzAmountReportColumnType.Calculation)
					{
						if (tzRow[TzCOAGridColumnFilter.CalcFormulaAmount].StringTrimValue == String.Empty)
						{
							row[sName] = d1 ?? decimal.Zero;
							d1 = null;
						}
					}
					else if (d1 == null)
						d1 = (decimal)row[sName];
					else
						d1 -= (decimal)row[sName];
				}
			}
			return TzCommandError._cErr_OK;
		}

		/// <summary>Salden der Konten im Zeitraum (accountID → balance)</summary>
		static TzCommandError GetCOAGridBalances(TzNetClient TZ_CI, List<int> accounts, DateTime dateFrom, DateTime dateUntil, bool balanceOrNominal, out Dictionary<int, decimal> balances)
		{
			balances = new Dictionary<int, decimal>();
			if (accounts.Count == 0)
				return TzCommandError._cErr_OK;
			DataTable dtBalances = null;
			TzCommandError iError = TzReportCalculator.GetAccountsBalanceWithDataView(TZ_CI, accounts, dateFrom, dateUntil, balanceOrNominal, false, ref dtBalances);
			if (iError != TzCommandError._cErr_OK)
				return iError;
			foreach (DataRow r in dtBalances.Rows)
				balances[(int)r["accountID"]] = r["balance"] == DBNull.Value ? 0m : (decimal)r["balance"];
			return TzCommandError._cErr_OK;
		}

		static HashSet<int> GetCOAGridInactive(TzNetClient TZ_CI, List<int> accounts)
		{
			var result = new HashSet<int>();
			if (accounts.Count == 0)
				return result;
			TzDBManager dbMan = new TzDBManager(TZ_CI, false) { Table = TzTable.Account };
			dbMan.SelFlt = dbMan.SelFlt.Empty | TzAccountFilter.accountID | TzAccountFilter.isInactiv;
			dbMan.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.MultipleValuesIn, accounts);
			DataTable dtAccounts = null;
			if (dbMan.dbSelect(out dtAccounts) == TzCommandError._cErr_OK)
				foreach (DataRow r in dtAccounts.Rows)
					if (r["isInactiv"] != DBNull.Value && (bool)r["isInactiv"])
						result.Add((int)r["accountID"]);
			return result;
		}

		private static string GetColumnName(TzDataTable dtAllColumns, TzDataRow drCurrentColumn)
		{
			return "amount" + (dtAllColumns.Rows.IndexOf(drCurrentColumn) + 1);
		}

		/// <summary>
		/// Standardspalten des Mandanten anlegen: Saldo des Geschäftsjahrs, des Vorjahrs und eine leere Spalte.
		/// Die Joker in der Schreibweise von TzDateTimeJockerManager (dort "<.<.<", das er nicht liest).
		/// </summary>
		public static TzCommandError CreateDefaultCOAGridColumn(TzNetClient TZ_CI)
		{
			TzCommandError lastError = TzCommandError.Ok;

			TzDBManager DBMan = new TzDBManager(TZ_CI);

			TzDataRow drEditField = new TzDataRow(TzTable.COAGridColumns);

			drEditField[TzCOAGridColumnFilter.ColumnOrder].Value = 1;
			drEditField[TzCOAGridColumnFilter.ColumnType].Value = TzAmountReportColumnType.Database;
			drEditField[TzCOAGridColumnFilter.ClientFID].Value = TZ_CI.ClientID;
			drEditField[TzCOAGridColumnFilter.DateFromJoker].Value = "[<d.<m.<yyyy]";
			drEditField[TzCOAGridColumnFilter.DateUntilJoker].Value = "[>d.>m.>yyyy]";
			DBMan.DataRow = drEditField;
			lastError = DBMan.dbInsert();
			if (lastError != TzCommandError.Ok)
				return lastError;

			drEditField = new TzDataRow(TzTable.COAGridColumns);
			drEditField[TzCOAGridColumnFilter.ColumnOrder].Value = 2;
			drEditField[TzCOAGridColumnFilter.ColumnIsPY].Value = true;
			drEditField[TzCOAGridColumnFilter.ColumnType].Value = TzAmountReportColumnType.Database;
			drEditField[TzCOAGridColumnFilter.ClientFID].Value = TZ_CI.ClientID;
			drEditField[TzCOAGridColumnFilter.DateFromJoker].Value = "[<d.<m.<yyyy-1]";
			drEditField[TzCOAGridColumnFilter.DateUntilJoker].Value = "[>d.>m.>yyyy-1]";
			DBMan.DataRow = drEditField;
			lastError = DBMan.dbInsert();
			if (lastError != TzCommandError.Ok)
				return lastError;

			drEditField = new TzDataRow(TzTable.COAGridColumns);
			drEditField[TzCOAGridColumnFilter.ColumnOrder].Value = 3;
			drEditField[TzCOAGridColumnFilter.ColumnType].Value = TzAmountReportColumnType.Plain;
			drEditField[TzCOAGridColumnFilter.ClientFID].Value = TZ_CI.ClientID;
			DBMan.DataRow = drEditField;
			lastError = DBMan.dbInsert();
			if (lastError != TzCommandError.Ok)
				return lastError;

			return TzCommandError.Ok;
		}

		/// <summary>
		/// Insert or update the COA Grid Column in the database.
		/// Input values: TzCOAGridColumnFilter, TzTable.COAGridColumns
		/// Returns an error number indicating the I/O result.
		/// </summary>
		/// <param name="TZ_CI">Reference to the Obbenix networked client class.</param> 
		public static TzCommandError AddCOAGridColumn(TzNetClient TZ_CI)
		{
			TzCommandError lastError = TzCommandError.Ok;

			TzTable tbTable = TzTable.COAGridColumns;

			lastError = TzDataManager.CheckInputValues(TZ_CI, tbTable, 1, new TzFilter(typeof(TzCOAGridColumnFilter)).All
																																		^ TzCOAGridColumnFilter.ClientFID);
			if (lastError != TzCommandError.Ok) return lastError;

			TzDataRow drCOAGridColumnIn = new TzDataRow(TZ_CI.GetDataTableIn(tbTable).Rows[0]);
			drCOAGridColumnIn = CheckCOAGridColumnJoker(drCOAGridColumnIn);

			TzDataTable dtnewColumn = null;
			TzDBManager DBMan = new TzDBManager(TZ_CI);
			DBMan.Table = TzTable.COAGridColumns;
			DBMan.SelFlt = (DBMan.SelFlt.Empty | TzCOAGridColumnFilter.ID | TzCOAGridColumnFilter.ColumnOrder);
			DBMan.Criteria.Add(TzCOAGridColumnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			DBMan.Criteria.Add(TzCOAGridColumnFilter.ID, TzSQLOperator.NotEqual, drCOAGridColumnIn.ID);
			DBMan.Order.Add(TzCOAGridColumnFilter.ColumnOrder);
			lastError = DBMan.dbSelect(out dtnewColumn);
			if (lastError != TzCommandError.Ok)
				return lastError;
			int nOrder = 1;
			foreach (TzDataRow drCurrentColumn in dtnewColumn.Rows)
			{
				if (nOrder == drCOAGridColumnIn[TzCOAGridColumnFilter.ColumnOrder].IntValue)
					nOrder++;
				if (drCurrentColumn[TzCOAGridColumnFilter.ColumnOrder].IntValue != nOrder)
				{
					DBMan.Table = TzTable.COAGridColumns;
					DBMan.DataRow[TzCOAGridColumnFilter.ColumnOrder].Value = nOrder;
					DBMan.UpdFlt = (DBMan.UpdFlt.Empty | TzCOAGridColumnFilter.ColumnOrder);
					DBMan.Criteria.Add(TzCOAGridColumnFilter.ID, TzSQLOperator.Equal, drCurrentColumn.ID);
					lastError = DBMan.dbUpdate();
					if (lastError != TzCommandError.Ok)
						return lastError;
				}
				nOrder++;
			}

			drCOAGridColumnIn[TzCOAGridColumnFilter.ClientFID].Value = TZ_CI.ClientID;
			DBMan.DataRow = drCOAGridColumnIn;

			if (drCOAGridColumnIn.ID != -1)
			{
				DBMan.UpdFlt = DBMan.UpdFlt.All ^ TzCOAGridColumnFilter.ID;
				DBMan.Criteria.Add(TzCOAGridColumnFilter.ID, TzSQLOperator.Equal, drCOAGridColumnIn.ID);
				DBMan.Criteria.Add(TzCOAGridColumnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
				lastError = DBMan.dbUpdate();
				if (lastError != TzCommandError.Ok)
					return lastError;
			}
			else
			{
				drCOAGridColumnIn[TzCOAGridColumnFilter.ColumnOrder].Value = nOrder;
				lastError = DBMan.dbInsert();
				if (lastError != TzCommandError.Ok)
					return lastError;
			}

			return TzCommandError.Ok;
		}

		public static TzCommandError UpdateCOAGridColumnsOrder(TzNetClient TZ_CI)
		{
			TzCommandError lastError = TzCommandError.Ok;

			TzTable tbTable = TzTable.COAGridColumns;
			lastError = TzDataManager.CheckInputValues(TZ_CI, tbTable, -1,
																								new TzFilter(typeof(TzCOAGridColumnFilter)).Empty |
																								TzCOAGridColumnFilter.ID |
																								TzCOAGridColumnFilter.ColumnOrder |
																								TzCOAGridColumnFilter.Value);
			if (lastError != TzCommandError.Ok) return lastError;

			DataTable dt = TZ_CI.GetDataTableIn(tbTable);

			TzDataTable dtCOAGridColumns = null;
			TzDBManager DBMan = new TzDBManager(TZ_CI);
			DBMan.Table = TzTable.COAGridColumns;
			DBMan.SelFlt = (DBMan.SelFlt.Empty | TzCOAGridColumnFilter.ID | TzCOAGridColumnFilter.ColumnOrder |
											TzCOAGridColumnFilter.Value);
			DBMan.Criteria.Add(TzCOAGridColumnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			lastError = DBMan.dbSelect(out dtCOAGridColumns);
			if (lastError != TzCommandError.Ok)
				return lastError;

			foreach (TzDataRow drCurrentColumn in dtCOAGridColumns.Rows)
			{
				DataRow[] rows = dt.Select("coaGridColumnID = " + drCurrentColumn.ID);
				if (rows.Length > 0)
				{
					drCurrentColumn[TzCOAGridColumnFilter.ColumnOrder].Value = rows[0]["columnOrder"];
					drCurrentColumn[TzCOAGridColumnFilter.Value].Value = rows[0]["value"];
				}
			}

			foreach (TzDataRow drCurrentColumn in dtCOAGridColumns.Rows)
			{
				{
					DBMan.DataRow = drCurrentColumn;
					DBMan.UpdFlt = (DBMan.UpdFlt.Empty | TzCOAGridColumnFilter.ColumnOrder | TzCOAGridColumnFilter.Value);
					DBMan.Criteria.Add(TzCOAGridColumnFilter.ID, TzSQLOperator.Equal, drCurrentColumn.ID);
					lastError = DBMan.dbUpdate();
					if (lastError != TzCommandError.Ok)
						return lastError;
				}
			}

			return TzCommandError.Ok;
		}

		/// <summary>
		/// Delete the COA Grid Column from the database.
		/// Input values: TzCOAGridColumn.ID, TzTable.COAGridColumns.
		/// Returns an error number indicating the I/O result.
		/// </summary>
		/// <param name="TZ_CI">Reference to the Obbenix networked client class.</param> 
		public static TzCommandError DeleteCOAGridColumn(TzNetClient TZ_CI)
		{
			TzCommandError lastError = TzCommandError.Ok;

			TzTable tbTable = TzTable.COAGridColumns;

			lastError = TzDataManager.CheckInputValues(TZ_CI, tbTable, 1,
																								new TzFilter(typeof(TzCOAGridColumnFilter)).Empty | TzCOAGridColumnFilter.ID);
			if (lastError != TzCommandError.Ok) return lastError;

			TzDataRow drColumn = new TzDataRow(TZ_CI.GetDataTableIn(tbTable).Rows[0]);

			TzDataTable dtReportLayout = null;
			TzDBManager DBMan = new TzDBManager(TZ_CI);
			DBMan.Table = TzTable.COAGridColumns;
			DBMan.Criteria.Add(TzCOAGridColumnFilter.ID, TzSQLOperator.Equal, drColumn.ID);
			DBMan.Criteria.Add(TzCOAGridColumnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			lastError = DBMan.dbDelete();
			if (lastError != TzCommandError.Ok)
				return lastError;

			DBMan.Table = TzTable.COAGridColumns;
			DBMan.SelFlt = (DBMan.SelFlt.Empty | TzCOAGridColumnFilter.ID | TzCOAGridColumnFilter.ColumnOrder);
			DBMan.Criteria.Add(TzCOAGridColumnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			DBMan.Order.Add(TzCOAGridColumnFilter.ColumnOrder);
			lastError = DBMan.dbSelect(out dtReportLayout);
			if (lastError != TzCommandError.Ok)
				return lastError;
			int nOrder = 1;

			foreach (TzDataRow drCurrentColumn in dtReportLayout.Rows)
			{
				if (drCurrentColumn[TzCOAGridColumnFilter.ColumnOrder].IntValue != nOrder)
				{
					DBMan.Table = TzTable.COAGridColumns;
					DBMan.DataRow[TzCOAGridColumnFilter.ColumnOrder].Value = nOrder;
					DBMan.UpdFlt = (DBMan.UpdFlt.Empty | TzCOAGridColumnFilter.ColumnOrder);
					DBMan.Criteria.Add(TzCOAGridColumnFilter.ID, TzSQLOperator.Equal, drCurrentColumn.ID);
					lastError = DBMan.dbUpdate();
					if (lastError != TzCommandError.Ok)
						return lastError;
				}
				nOrder++;
			}

			return TzCommandError.Ok;
		}

		/// <summary>
		/// Get the COA Grid column, for the given client, from database.
		/// Input values: TzCOAGridColumn.ID, TzTable.COAGridColumns.
		/// Returns COA Grid row data and an error number indicating the I/O result.
		/// </summary>
		/// <param name="TZ_CI">Reference to the Obbenix networked client class.</param> 
		public static TzCommandError GetCOAGridColumn(TzNetClient TZ_CI)
		{
			TzCommandError lastError = TzCommandError.Ok;

			TzTable tbTable = TzTable.COAGridColumns;

			lastError = TzDataManager.CheckInputValues(TZ_CI, tbTable, 1,
																								new TzFilter(typeof(TzCOAGridColumnFilter)).Empty | TzCOAGridColumnFilter.ID);
			if (lastError != TzCommandError.Ok) return lastError;

			TzDataRow drCOAGridColumnIn = new TzDataRow(TZ_CI.GetDataTableIn(tbTable).Rows[0]);

			TzDataTable dtCOAGridColumns = null;
			TzDBManager DBMan = new TzDBManager(TZ_CI);
			DBMan.Table = TzTable.COAGridColumns;
			DBMan.SelFlt = (DBMan.SelFlt.All);
			DBMan.Criteria.Add(TzCOAGridColumnFilter.ID, TzSQLOperator.Equal, drCOAGridColumnIn.ID);
			DBMan.Criteria.Add(TzCOAGridColumnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			DBMan.Order.Add(TzCOAGridColumnFilter.ColumnOrder);
			lastError = DBMan.dbSelect(out dtCOAGridColumns);
			if (lastError != TzCommandError.Ok)
				return lastError;

			TZ_CI.AddOutTable(dtCOAGridColumns);

			return TzCommandError.Ok;
		}

		/// <summary>
		/// Copy the report filters as column for Account Plan (COA_BALANCE_SHEET_COPY_COLUMN, 015 TzBalanceSheet "Spalten kopieren
		/// von": Tabelle Report mit reportID). Die Spalten 1..12 des Filters (columnType bis zur ersten 0, wie die Mehrbetragsberichte
		/// sie führen; ein Bericht ohne Spalten gibt keine) kommen hinter die Spalten des Mandanten. Die Titel heissen hier
		/// balanceTitle/nominalTitle, die Spalte columnItemFID ist das Budget (budgetFID); isCF/isPercentage/Formel wie dort.
		/// Returns an error number indicating the I/O result.
		/// </summary>
		/// <param name="TZ_CI">Reference to the Obbenix networked client class.</param> 
		public static TzCommandError CopyCOAGridColumnFromReport(TzNetClient TZ_CI)
		{
			//get report filters from account plan
			TzCommandError lastError = TzReportsManager.GetReportFilter(TZ_CI);
			if (lastError != TzCommandError.Ok)
				return lastError;

			DataTable dtFilter = TZ_CI.ds_out.Tables["ReportFilter"];
			Func<string, object> filter = name => dtFilter.Columns.Contains(name) ? dtFilter.Rows[0][name] : DBNull.Value;
			int nOrder = 1;

			//get max column order
			TzDBManager DBMan = new TzDBManager(TZ_CI);
			TzDataTable dtCOAGridColumns = null;
			DBMan.Table = TzTable.COAGridColumns;
			DBMan.TopValue = 1;
			DBMan.SelFlt = (DBMan.SelFlt.Empty | TzCOAGridColumnFilter.ColumnOrder);
			DBMan.Criteria.Add(TzCOAGridColumnFilter.ClientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			DBMan.Order.Add(TzCOAGridColumnFilter.ColumnOrder, SortOrder.Descending);
			lastError = DBMan.dbSelect(out dtCOAGridColumns);
			if (lastError != TzCommandError.Ok)
				return lastError;
			if (dtCOAGridColumns.Rows.Count > 0)
				nOrder = dtCOAGridColumns.Rows[0][TzCOAGridColumnFilter.ColumnOrder].IntValue + 1;

			//save values to column
			for (int i = 1; i <= 12; i++)
			{
				if (filter("columnType" + i) == DBNull.Value || Convert.ToInt32(filter("columnType" + i)) == 0)
					break;

				TzDataRow dr = new TzDataRow(TzTable.COAGridColumns);
				dr[TzCOAGridColumnFilter.Template].Value = filter("columnBalanceTitle" + i);
				dr[TzCOAGridColumnFilter.budgetFID].Value = filter("columnItemFID" + i);
				dr[TzCOAGridColumnFilter.ClientFID].Value = TZ_CI.ClientID;
				dr[TzCOAGridColumnFilter.ColumnName].Value = filter("columnName" + i);
				dr[TzCOAGridColumnFilter.ColumnOrder].Value = nOrder++;
				dr[TzCOAGridColumnFilter.ColumnType].Value = Convert.ToInt32(filter("columnType" + i));
				dr[TzCOAGridColumnFilter.DateFrom].Value = filter("dateFrom" + i);
				dr[TzCOAGridColumnFilter.DateUntil].Value = filter("dateUntil" + i);
				dr[TzCOAGridColumnFilter.DateFromJoker].Value = filter("dateFromJoker" + i);
				dr[TzCOAGridColumnFilter.DateUntilJoker].Value = filter("dateUntilJoker" + i);
				dr[TzCOAGridColumnFilter.FiscalYearFID].Value = filter("fiscalYearFID" + i);
				dr[TzCOAGridColumnFilter.ColumnIsCF].Value = filter("columnIsCF" + i);
				dr[TzCOAGridColumnFilter.ColumnIsPercentage].Value = filter("columnIsPercentage" + i);
				dr[TzCOAGridColumnFilter.Title].Value = filter("columnPLTitle" + i);
				dr[TzCOAGridColumnFilter.Value].Value = filter("columnFormula" + i);

				DBMan.Table = TzTable.COAGridColumns;
				DBMan.DataRow = dr;
				lastError = DBMan.dbInsert();
				if (lastError != TzCommandError.Ok)
					return lastError;
			}

			return TzCommandError.Ok;
		}

		internal static TzDataRow CheckCOAGridColumnJoker(TzDataRow drCOAGridColumn)
		{
			TzDataRow drFilter = new TzDataRow(drCOAGridColumn, false);

			if (drFilter[TzCOAGridColumnFilter.DateFromJoker].StringTrimValue == String.Empty
					|| drFilter[TzCOAGridColumnFilter.DateUntilJoker].StringTrimValue == string.Empty)
			{
				if (drFilter[TzCOAGridColumnFilter.FiscalYearFID].IntValue == -1)
				{
					//current or previous
					if (drFilter[TzCOAGridColumnFilter.ColumnIsPY].BooleanValue)
					{
						//previous 
						drFilter[TzCOAGridColumnFilter.DateFromJoker].Value = "[<d.<m.<yyyy-1]";
						drFilter[TzCOAGridColumnFilter.DateUntilJoker].Value = "[>d.>m.>yyyy-1]";
					}
					else
					{
						//current 
						drFilter[TzCOAGridColumnFilter.DateFromJoker].Value = "[<d.<m.<yyyy]";
						drFilter[TzCOAGridColumnFilter.DateUntilJoker].Value = "[>d.>m.>yyyy]";
					}
				}
				else
				{
					drFilter[TzCOAGridColumnFilter.DateFromJoker].Value = drCOAGridColumn[TzCOAGridColumnFilter.DateFrom]
																																			.DateValue.ToString("dd.MM.yyyy");
					drFilter[TzCOAGridColumnFilter.DateUntilJoker].Value = drCOAGridColumn[TzCOAGridColumnFilter.DateUntil]
																																				.DateValue.ToString("dd.MM.yyyy");
				}
			}

			return drFilter;
		}

		private static void FillCOAColumnDateByJoker(TzDataTable dtCOAGridColumn, DateTime dateFromCurr, DateTime dateUntilCurr)
		{
			TzDateTimeJockerManager manager = new TzDateTimeJockerManager(dateFromCurr, dateUntilCurr);
			foreach (TzDataRow drCOAGridColumn in dtCOAGridColumn.Rows)
			{
				DateTime dtDateFrom;
				if (manager.GetDate(drCOAGridColumn[TzCOAGridColumnFilter.DateFromJoker].StringTrimValue, out dtDateFrom))
					drCOAGridColumn[TzCOAGridColumnFilter.DateFrom].Value = dtDateFrom;
				else
					drCOAGridColumn[TzCOAGridColumnFilter.DateFrom].Value = DateTime.Today;

				DateTime dtDateUntil;
				if (manager.GetDate(drCOAGridColumn[TzCOAGridColumnFilter.DateUntilJoker].StringTrimValue, out dtDateUntil))
					drCOAGridColumn[TzCOAGridColumnFilter.DateUntil].Value = dtDateUntil;
				else
					drCOAGridColumn[TzCOAGridColumnFilter.DateUntil].Value = DateTime.Today;

				drCOAGridColumn[TzCOAGridColumnFilter.FiscalYearFID].Value = -1; //new initializations
				drCOAGridColumn[TzCOAGridColumnFilter.ColumnIsPY].Value = false;
			}
		}
	}
}
