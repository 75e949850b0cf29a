/*
 * Computes chart-of-accounts balances and migrates a chart of accounts to a new current version,
 * all through TzDBManager queries against the client database. bllCalcBalanceOfGroup walks a
 * tree-view node's children breadth-first, buckets account IDs by account type and sums their
 * balances for the current and, optionally, previous fiscal year. bllCalcBalanceOfResult sums the
 * balances of every account of one account area in one chart. bllCoaMigration loads the current
 * chart into a COABuilder and applies the actions from the "MigrationAction" input table. It then
 * stores the result as a new current chart, copying dependent rows over to it, and relinks
 * accounts to their new tree rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

using JalraRex.SqlQueries;

using IxtaVik;

namespace JalraRex
{
	public partial class TzNetClient : INetClient, IDisposable, IQueryManager, IDBInfo, IObbenixInstanceQueryManager, IDBQueryManager, IDBInfoProvider, IErrorManager
	{
		/// <summary>
		/// Returns OK with zero amounts for a null or empty table. Only row 0 of dtCOATreeView is
		/// used as the start node, and its coaTreeViewID, type and accountFID columns must hold
		/// non-null values or the casts throw. Pass -1 as intPreviousFiscalYearID to skip the
		/// previous-year query; decAmount_previousFY then stays 0. intNumOfResults counts the
		/// MemberGroup children found.
		/// </summary>
		internal TzCommandError bllCalcBalanceOfGroup(
				ref decimal decAmount_currentFY, ref decimal decAmount_previousFY, ref int intNumOfResults,
				DataTable dtCOATreeView, int intCurrentFiscalYearID, int intPreviousFiscalYearID
			)
		{
			TzCommandError err = TzCommandError.Failed;

			// The ref outputs are reset first, so an early error return leaves them at zero (or at
			// whatever was summed before the failure).
			decAmount_currentFY = 0;
			decAmount_previousFY = 0;
			intNumOfResults = 0;

			if (dtCOATreeView == null || dtCOATreeView.Rows.Count == 0)
			{
				return TzCommandError.OK;
			}

			// coaFID is the one column checked up front; it scopes every child query to the same
			// chart.
			if (!dtCOATreeView.Columns.Contains("coaFID"))
			{
				return TzCommandError.Failed;
			}

			int intCoaFID = (int)dtCOATreeView.Rows[0]["coaFID"];

			// collect all Results(type: 2), accounts(type: 1) (and their sum-relation) recursively the from dtCOATreeView.
			DataTable dtItemRel = new DataTable();
			// Work queue of nodes to visit, seeded with the start node; Result children are
			// appended later so the loop below also visits them.
			dtItemRel.Columns.Add("coaTreeViewID", typeof(int));
			dtItemRel.Columns.Add("type", typeof(byte));
			dtItemRel.Columns.Add("accountFID", typeof(int));

			DataRow drItemRel = dtItemRel.NewRow();
			drItemRel["coaTreeViewID"] = (int)dtCOATreeView.Rows[0]["coaTreeViewID"];
			drItemRel["type"] = (byte)dtCOATreeView.Rows[0]["type"];
			drItemRel["accountFID"] = (int)dtCOATreeView.Rows[0]["accountFID"];
			dtItemRel.Rows.Add(drItemRel);

			// Accounts are bucketed by account type: assets go to lstDebit, liabilities to
			// lstCredit, income to lstNegativeCredit and expense to lstNegativeDebit; other types
			// are ignored.
			IList lstDebit = new ArrayList();
			IList lstCredit = new ArrayList();
			IList lstNegativeDebit = new ArrayList();
			IList lstNegativeCredit= new ArrayList();

			int i = 0;
			TzDBManager dbGetChild = new TzDBManager(this);
			// The bound is re-read on every pass, so rows appended during the loop are visited
			// too, giving a breadth-first walk that only descends through Result nodes.
			for (i = 0; i < dtItemRel.Rows.Count; i++)
			{
				drItemRel = dtItemRel.Rows[i];

				// select child rows
				dbGetChild.Table = TzTable.COATreeView;
				dbGetChild.SelFlt = dbGetChild.SelFlt.Empty | TzCOATreeViewFilter.COATreeViewID | TzCOATreeViewFilter.Type | TzCOATreeViewFilter.AccountFID;
				dbGetChild.FrnFlt = dbGetChild.FrnFlt.Empty | TzCOATreeViewFrnFilter.Account;
				dbGetChild.Criteria.Add(TzCOATreeViewFilter.COAFID, TzSQLOperator.Equal, intCoaFID, true);
				// Children are found by ParentFID equal to the current node's tree-view ID,
				// restricted to the three node types handled below.
				dbGetChild.Criteria.Add(TzCOATreeViewFilter.ParentFID, TzSQLOperator.Equal, (int)drItemRel["coaTreeViewID"], true);
				IList lstType = new ArrayList();
				lstType.Add((byte)TzCOATreeType.Account);
				lstType.Add((byte)TzCOATreeType.Result);
				lstType.Add((byte)TzCOATreeType.MemberGroup);
				dbGetChild.Criteria.Add(TzCOATreeViewFilter.Type, TzSQLOperator.InList, lstType, true);


				DataTable dtCOATreeViewChild = null;
				err = dbGetChild.dbSelect(out dtCOATreeViewChild);
				if (err != TzCommandError.OK)
				{
					return err;
				}

				for (int j = 0; j < dtCOATreeViewChild.Rows.Count; j++)
				{
					DataRow drChild = dtCOATreeViewChild.Rows[j];

					// A Result child is not summed itself; it is queued so its own children get
					// collected.
					if ((byte)drChild["type"] == (byte)TzCOATreeType.Result)
					{
						// add the result row to dtItemRel
						DataRow drAdd = dtItemRel.NewRow();
						drAdd["coaTreeViewID"] = (int)drChild["coaTreeViewID"];
						drAdd["type"] = (byte)drChild["type"];
						drAdd["accountFID"] = (int)drChild["accountFID"];
						dtItemRel.Rows.Add(drAdd);
						continue;
					}

					if ((byte)drChild["type"] == (byte)TzCOATreeType.Account)
					{
						// The account type comes from accTypeFID, a column the Account foreign
						// filter brings into the child query.
						switch ((TzAccountTypeEnum)drChild["accTypeFID"])
						{
							case TzAccountTypeEnum.AccountAreaBalanceSheetAssets:
								lstDebit.Add((int)drChild["accountFID"]);
								break;
							case TzAccountTypeEnum.AccountAreaBalanceSheetLiabilities:
								lstCredit.Add((int)drChild["accountFID"]);
								break;
							case TzAccountTypeEnum.AccountAreaBalanceSheetIncome:
								lstNegativeCredit.Add((int)drChild["accountFID"]);
								break;
							case TzAccountTypeEnum.AccountAreaBalanceSheetExpense:
								lstNegativeDebit.Add((int)drChild["accountFID"]);
								break;
						}
					}

					// MemberGroup children are only counted, never descended into or summed.
					if ((byte)drChild["type"] == (byte)TzCOATreeType.MemberGroup)
					{
						intNumOfResults++;
					}
				}
			}

			// A group may hold balance-sheet accounts (assets, liabilities) or income/expense
			// accounts, but not both; a mix fails before any balance is read.
			if (lstDebit.Count != 0 || lstCredit.Count != 0)
			{
				if (lstNegativeDebit.Count != 0 || lstNegativeCredit.Count != 0)
				{
					return TzCommandError.Failed;
				}
			}

			if (lstNegativeDebit.Count != 0 || lstNegativeCredit.Count != 0)
			{
				if (lstDebit.Count != 0 || lstCredit.Count != 0)
				{
					return TzCommandError.Failed;
				}
			}

			// lstAccounts gets assets and income, lstNegativeAccounts gets liabilities and
			// expense, so with the mix rule above each list holds one side of a single kind of
			// group.
			IList lstAccounts = new ArrayList();
			IList lstNegativeAccounts = new ArrayList();

			foreach (int item in lstDebit)
			{
				lstAccounts.Add(item);
			}
			foreach (int item in lstNegativeCredit)
			{
				lstAccounts.Add(item);
			}
			foreach (int item in lstCredit)
			{
				lstNegativeAccounts.Add(item);
			}
			foreach (int item in lstNegativeDebit)
			{
				lstNegativeAccounts.Add(item);
			}

			// Both sums come from the "balance" column that TzAccountFrnFilter.Balance adds, read
			// for the fiscal year passed through FISCAL_YEAR_ID.
			decimal decAmount_Debit_currentFY = 0;
			decimal decAmount_Credit_currentFY = 0;

			DataTable dtSum = null;
			if (lstAccounts.Count > 0)
			{
				dbGetChild.Table = TzTable.Account;
				dbGetChild.SelFlt = dbGetChild.SelFlt.Empty;

				dbGetChild.FrnFlt = dbGetChild.FrnFlt.Empty | TzAccountFrnFilter.Balance;
				dbGetChild.Criteria.Add(TzAccountFilter.AccountID, TzSQLOperator.InList, lstAccounts, true);
				dbGetChild.SetParam(TzFieldParam.FISCAL_YEAR_ID, intCurrentFiscalYearID);
				err = dbGetChild.dbSelect(out dtSum);
				if (err != TzCommandError.OK)
				{
					return err;
				}

				if (dtSum != null)
				{
					for (i = 0; i < dtSum.Rows.Count; i++)
					{
						decAmount_Debit_currentFY += (decimal)dtSum.Rows[i]["balance"];
					}
					dtSum.Rows.Clear();
				}
			}
			if (lstNegativeAccounts.Count > 0)
			{
				dbGetChild.Table = TzTable.Account;
				dbGetChild.SelFlt = dbGetChild.SelFlt.Empty;

				dbGetChild.FrnFlt = dbGetChild.FrnFlt.Empty | TzAccountFrnFilter.Balance;
				dbGetChild.Criteria.Add(TzAccountFilter.AccountID, TzSQLOperator.InList, lstNegativeAccounts, true);
				dbGetChild.SetParam(TzFieldParam.FISCAL_YEAR_ID, intCurrentFiscalYearID);
				err = dbGetChild.dbSelect(out dtSum);
				if (err != TzCommandError.OK)
				{
					return err;
				}

				if (dtSum != null)
				{
					for (i = 0; i < dtSum.Rows.Count; i++)
					{
						decAmount_Credit_currentFY += (decimal)dtSum.Rows[i]["balance"];
					}
					dtSum.Rows.Clear();
				}
			}

			// With positive-side accounts the result is positive minus negative, e.g. assets 500
			// and liabilities 200 give 300. With only negative-side accounts the sum is returned
			// unsigned, so liabilities alone of 200 give 200.
			if (lstAccounts.Count > 0)
			{
				decAmount_currentFY = decAmount_Debit_currentFY - decAmount_Credit_currentFY;
			}
			else
			{
				decAmount_currentFY = decAmount_Credit_currentFY;
			}

			// The previous-year block repeats the same two queries and the same sign rule with
			// intPreviousFiscalYearID.
			if (intPreviousFiscalYearID != -1)
			{
				decimal decAmount_Debit_previousFY = 0;
				decimal decAmount_Credit_previousFY = 0;

				if (lstAccounts.Count > 0)
				{
					dbGetChild.Table = TzTable.Account;
					dbGetChild.SelFlt = dbGetChild.SelFlt.Empty;

					dbGetChild.FrnFlt = dbGetChild.FrnFlt.Empty | TzAccountFrnFilter.Balance;
					dbGetChild.Criteria.Add(TzAccountFilter.AccountID, TzSQLOperator.InList, lstAccounts, true);
					dbGetChild.SetParam(TzFieldParam.FISCAL_YEAR_ID, intPreviousFiscalYearID);
					err = dbGetChild.dbSelect(out dtSum);
					if (err != TzCommandError.OK)
					{
						return err;
					}

					if (dtSum != null)
					{
						for (i = 0; i < dtSum.Rows.Count; i++)
						{
							decAmount_Debit_previousFY += (decimal)dtSum.Rows[i]["balance"];
						}
						dtSum.Rows.Clear();
					}
				}
				if (lstNegativeAccounts.Count > 0)
				{
					dbGetChild.Table = TzTable.Account;
					dbGetChild.SelFlt = dbGetChild.SelFlt.Empty;

					dbGetChild.FrnFlt = dbGetChild.FrnFlt.Empty | TzAccountFrnFilter.Balance;
					dbGetChild.Criteria.Add(TzAccountFilter.AccountID, TzSQLOperator.InList, lstNegativeAccounts, true);
					dbGetChild.SetParam(TzFieldParam.FISCAL_YEAR_ID, intPreviousFiscalYearID);
					err = dbGetChild.dbSelect(out dtSum);
					if (err != TzCommandError.OK)
					{
						return err;
					}

					if (dtSum != null)
					{
						for (i = 0; i < dtSum.Rows.Count; i++)
						{
							decAmount_Credit_previousFY += (decimal)dtSum.Rows[i]["balance"];
						}
					}
				}

				if (lstAccounts.Count > 0)
				{
					decAmount_previousFY = decAmount_Debit_previousFY - decAmount_Credit_previousFY;
				}
				else
				{
					decAmount_previousFY = decAmount_Credit_previousFY;
				}
			}
			return err;
		}

		/// <summary>
		/// Sums the balances of all Account-type tree rows in chart intCoaFID whose account area is
		/// intAccAreaFID. Passing -1 for intPreviousFiscalYearFID skips the previous year and
		/// leaves decAmount_previousFY at 0.
		/// </summary>
		internal TzCommandError bllCalcBalanceOfResult(
				ref decimal decAmount_currentFY, ref decimal decAmount_previousFY,
				int intCoaFID, int intAccAreaFID,
				int intCurrentFiscalYearFID, int intPreviousFiscalYearFID
			)
		{
			TzCommandError err = TzCommandError.Failed;

			decAmount_currentFY = 0;
			decAmount_previousFY = 0;

			TzDBManager m_dbman = new TzDBManager(this);
			m_dbman.Table = TzTable.COATreeView;
			m_dbman.SelFlt = m_dbman.SelFlt.Empty | TzCOATreeViewFilter.AccountFID;
			m_dbman.Criteria.Add(TzCOATreeViewFilter.COAFID, TzSQLOperator.Equal, intCoaFID, true);
			m_dbman.Criteria.Add(TzCOATreeViewFilter.AccountAreaFID, TzSQLOperator.Equal, intAccAreaFID, true);
			m_dbman.Criteria.Add(TzCOATreeViewFilter.Type, TzSQLOperator.Equal, (byte)TzCOATreeType.Account, true);

			DataTable dt = null;
			err = m_dbman.dbSelect(out dt);
			if (err != TzCommandError.OK)
			{
				return err;
			}

			// The account IDs are joined into one string for the balance query, which fills its
			// first ref argument.
			string strAccounts = TableRowsToList(dt, "accountFID");
			// Receives the balance query's second ref output, which this method discards.
			decimal decUnused = 0;
			err = SqlQueries.Balance.CalculateBalanceByAccountListAndFiscalYearFID(
				this, ref decAmount_currentFY, ref decUnused,
				strAccounts, intCurrentFiscalYearFID
				);
			if (err != TzCommandError.OK)
			{
				return err;
			}

			// When the previous year is skipped, err still holds the OK from the current-year
			// query.
			if (intPreviousFiscalYearFID != -1)
			{
				err = SqlQueries.Balance.CalculateBalanceByAccountListAndFiscalYearFID(
					this, ref decAmount_previousFY, ref decUnused,
					strAccounts, intPreviousFiscalYearFID
					);
				return err;
			}

			return err;
		}

		/// <summary>
		/// Input comes from ds_in: row 0 of "Settings" supplies coaFID and "MigrationAction"
		/// supplies the actions. The work runs in four stages: load the chart and its reference
		/// data, apply the actions in a COABuilder, import the rebuilt chart as the new current
		/// chart, then point every account at its new tree row. A failing step returns its error at
		/// once, and steps that already ran are not undone here.
		/// </summary>
		internal TzCommandError bllCoaMigration()
		{
			if (!ds_in.Tables.Contains("Settings"))
			{
				return ErrorHelper.InvalidInputTableName("Settings");
			}

			// Only the first Settings row is read; a missing coaFID value makes the cast throw.
			int coaFID = (int)ds_in.Tables["Settings"].Rows[0]["coaFID"];

			#region gather info

			TzDBManager dbman = new TzDBManager(this);

			//get coa
			dbman.Table = TzTable.COA;
			// The chart must belong to the current client; no match returns an error code before
			// anything is changed.
			dbman.SelFlt = dbman.SelFlt.All;
			dbman.Criteria.Add(TzCOAFilter.ClID, TzSQLOperator.Equal, ClientID, true);
			dbman.Criteria.Add(TzCOAFilter.COAID, TzSQLOperator.Equal, coaFID, true);
			TzDataTable tzdtCOA = null;
			err = dbman.dbSelect(out tzdtCOA);
			if (err != TzCommandError.OK)
			{
				return err;
			}

			if (tzdtCOA.Rows.Count == 0)
			{
				return TzCommandError.BALANCE_DATE_RANGE_OVERLAPPED;
			}


			//get coatree from tree
			dbman.Table = TzTable.COATreeView;
			// Tree rows come with their account and template data, ordered by account area and
			// then account code.
			dbman.SelFlt = dbman.SelFlt.All;
			dbman.FrnFlt = dbman.FrnFlt.Empty | TzCOATreeViewFrnFilter.Account | TzCOATreeViewFrnFilter.COATemplate;
			dbman.Criteria.Add(TzCOATreeViewFilter.COAFID, TzSQLOperator.Equal, coaFID, true);
			dbman.Order.Add(TzCOATreeViewFilter.AccountAreaFID);
			dbman.Order.Add(TzCOATreeViewFilter.AccountCode);
			TzDataTable tzdtCOATreeView = null;
			err = dbman.dbSelect(out tzdtCOATreeView);
			if (err != TzCommandError.OK)
			{
				return err;
			}

			//get accountarea from tree
			dbman.Table = TzTable.AccountArea;
			dbman.SelFlt = dbman.SelFlt.All;
			dbman.Criteria.Add(TzAccountAreaFilter.ClID, TzSQLOperator.Equal, ClientID, true);
			dbman.Order.Add(TzAccountAreaFilter.SortNr);
			TzDataTable tzdtAccountArea = null;
			err = dbman.dbSelect(out tzdtAccountArea);
			if (err != TzCommandError.OK)
			{
				return err;
			}

			//get accounts
			dbman.Table = TzTable.Account;
			dbman.SelFlt = dbman.SelFlt.All;
			dbman.Criteria.Add(TzAccountFrnFilter.ClID, TzSQLOperator.Equal, ClientID, true);
			TzDataTable tzdtAccounts = null;
			err = dbman.dbSelect(out tzdtAccounts);
			if (err != TzCommandError.OK)
			{
				return err;
			}

			//get fiscal year ids
			dbman.Table = TzTable.FiscalYear;
			// Fiscal year IDs in start-date order; every account added below gets one zero balance
			// row per year listed here.
			dbman.SelFlt = dbman.SelFlt.Empty | TzFiscalYearFilter.FiscalYearID;
			dbman.Criteria.Add(TzFiscalYearFilter.ClID, TzSQLOperator.Equal, ClientID, true);
			dbman.Order.Add(TzFiscalYearFilter.StartDate, SortOrder.Asc);
			DataTable dt_year = null;
			err = dbman.dbSelect(out dt_year);
			if (err != TzCommandError.OK)
			{
				return err;
			}

			//get default coa

			DataTable dtDefaultCOA = null;
			// Row 0 of the client's default settings supplies the currency for new accounts.
			dbman.Table = TzTable.IsDefault;
			dbman.SelFlt = dbman.SelFlt.All;
			dbman.Criteria.Add(TzIsDefaultFilter.ClID, TzSQLOperator.Equal, ClientID, true);

			err = dbman.dbSelect(out dtDefaultCOA);
			if (err != TzCommandError.OK)
			{
				return err;
			}
			#endregion


			//check if tree is sorted
			bool bRes = false;
			// Sort reports a broken tree through bRes; the migration stops before any write if the
			// loaded tree fails that check.
			tzdtCOATreeView = CoaTreeBuilder.Sort(tzdtCOATreeView, null, out bRes);
			if (bRes)
			{
				return TzCommandError.COA_TREE_ERROR_CI_NOT_RESPECTED;
			}



			#region build xml for sync
			COABuilder coaBuilder = new COABuilder();
			coaBuilder.LoadData(tzdtCOA, tzdtAccountArea, tzdtCOATreeView);

			// New tree items are numbered from the highest existing row ID plus one, e.g. IDs 4, 9
			// and 7 give 10, 11 and so on; an empty tree starts at 0.
			int iNextBestTreeViewID = -1;
			foreach (TzDataRow row in tzdtCOATreeView.Rows)
			{
				if (iNextBestTreeViewID < row.ID)
				{
					iNextBestTreeViewID = row.ID;
				}
			}
			iNextBestTreeViewID++;

			int iNextBestAccID = -1;
			foreach (TzDataRow row in tzdtCOATreeView.Rows)
			{
				if (iNextBestAccID < row.ID)
				{
					iNextBestAccID = row.ID;
				}
			}
			iNextBestAccID++;

			if (!ds_in.Tables.Contains("MigrationAction"))
			{
				return ErrorHelper.InvalidInputTableName("MigrationAction");
			}

			#region sort accTree table _______________________________________________


			// The helper column X is added to the caller's input table, so that table must not
			// already have a column named X.
			DataTable dtAccTree = ds_in.Tables["MigrationAction"];
			dtAccTree.Columns.Add("X", typeof(int));

			foreach (DataRow dr in dtAccTree.Rows)
			{
				MigrationAction Action = (MigrationAction)Enum.Parse(typeof(MigrationAction), (string)dr["action"]);
				dr["X"] = (int)Action;
			}
			// Actions are applied in descending order of their MigrationAction enum value,
			// whatever order they arrive in.
			DataRow[] drArrSorted = dtAccTree.Select("", "x DESC");
			#endregion



			IList<int> newlyAddedIds = new List<int>();


			// Iterieren Sie durch die sortierten Daten und wenden Sie die gewünschten Operationen an
			foreach (DataRow dr in drArrSorted)
			{
				MigrationAction Action = (MigrationAction)Enum.Parse(typeof(MigrationAction), (string)dr["action"]);
				string Key = dr.IsNull("key") ? null : (string)dr["key"];
				string Code = dr.IsNull("code") ? null : (string)dr["code"];
				string Name = dr.IsNull("name") ? null : (string)dr["name"];
				int Type = dr.IsNull("type") ? 0 : (int)dr["type"];
				string Group = dr.IsNull("group") ? null : (string)dr["group"];
				string Parent = dr.IsNull("parent") ? null : (string)dr["parent"];


				//check if key exists
				COATreeView item = null;
				// Every action except Add needs an existing item; rows whose key is not found are
				// skipped without an error.
				if (Action != MigrationAction.Add)
				{
					item = coaBuilder.FindItemByKey(Key);
					if (item == null)
					{
						continue;//not found
					}
				}



				// A new item takes isCredit and CompareFID from the item named by Group, when one
				// exists.
				if (Action == MigrationAction.Add)
				{
					item = new COATreeView();
					item.ID = iNextBestTreeViewID++;
					item.Name = Name;
					item.Code = Code;
					item.Type = Type;

					//determination of isCredit and CompareFID
					COATreeView parent_item = coaBuilder.FindItemByKey(Group);
					if (parent_item != null)
					{
						item.isCredit = parent_item.isCredit;
						item.CompareFID = parent_item.CompareFID;
					}

					// Type 1 is an account, so a real Account row is created for it. An account
					// type of -1 aborts with a message naming the item's code and name.
					if (Type == 1)//account
					{
						int AccountType = coaBuilder.GetAccountType(item, Group);
						if (AccountType == -1)
						{
							err = TzCommandError.COA_TREE_ACCOUNT_AREA_TYPE;
							TZ_CI.AddErrorMessage(string.Format("{0}: {1}='{2}', {3}='{4}'",
								TzLocalization.GetEnumText(err),
								TzLocalization.GetEnumText(TzCOATreeViewFilter.AccountCode), item.Code,
								TzLocalization.GetEnumText(TzCOATreeViewFilter.AccountName), item.Name));

							return err;
						}

						// The account row gets its account area from the resolved account type and
						// its currency from the client default.
						TzDataRow drAcc = new TzDataRow(TzTable.Account);
						drAcc[TzAccountFilter.AccountAreaID].Value = AccountType; // account area from the account type
						drAcc[TzAccountFilter.CurrencyID].Value = (int)dtDefaultCOA.Rows[0]["defCurrencyFID"];  // using default currency for this client
						dbman.DataRow = drAcc;

						dbman.SelFlt = dbman.SelFlt.Empty;
						err = dbman.dbInsert();//insert into db
						if (err != TzCommandError.OK)
						{
							return err;
						}

						#region Making entry in balance table for all fiscal year
						dbman.Table = TzTable.Balance;
						dbman.DataRow[TzBalanceFilter.AccountId].Value = drAcc[TzAccountFilter.AccountID].IntValue; //account ID from just inserted account
						dbman.DataRow[TzBalanceFilter.PYDebit].Value = 0;
						dbman.DataRow[TzBalanceFilter.PYCredit].Value = 0;
						dbman.DataRow[TzBalanceFilter.Debit].Value = 0;
						dbman.DataRow[TzBalanceFilter.Credit].Value = 0;
						dbman.DataRow[TzBalanceFilter.PYBalance].Value = 0;
						dbman.DataRow[TzBalanceFilter.Balance].Value = 0;

						DataTable dtBalance = null;

						// One zero balance row is inserted for each fiscal year, so the new
						// account has a balance in every year from the start.
						for (int tz = 0; tz < dt_year.Rows.Count; tz++)
						{
							dbman.DataRow[TzBalanceFilter.FiscalYearId].Value = (int)dt_year.Rows[tz]["fiscalYearID"];
							err = dbman.dbInsert(out dtBalance);
							if (err != TzCommandError.OK)
							{
								return err;
							}
						}
						#endregion
						// The tree item is linked to the new account through drAcc.ID, which is
						// also recorded in newlyAddedIds.
						item.AccountFID = drAcc.ID; // giving account id reference from account tree view

						newlyAddedIds.Add(drAcc.ID); //adding newly added ID to a separate list
					}

				}

				switch (Action)
				{
					// Edits only overwrite code and name with non-empty values; null or empty
					// input keeps the current value.
					case MigrationAction.EditValues:
						if (!string.IsNullOrEmpty(Code))
						{
							item.Code = Code;
						}

						if (!string.IsNullOrEmpty(Name))
						{
							item.Name = Name;
						}
						break;

					// For accounts (type 1) the Account row is only flagged as deleted and the
					// tree item stays in the builder; any other item is removed from the builder.
					case MigrationAction.Delete:
						if (item.Type == 1)
						{
							dbman.Table = TzTable.Account;
							dbman.DataRow[TzAccountFilter.AccountIsDel].Value = true;
							dbman.UpdFlt = dbman.UpdFlt.Empty | TzAccountFilter.AccountIsDel;
							dbman.Criteria.Add(TzAccountFilter.AccountID, TzSQLOperator.Equal, item.AccountFID, true);
							err = dbman.dbUpdate();//update db
							if (err != TzCommandError.OK)
							{
								return err;
							}
						}
						else
						{
							coaBuilder.DeleteItem(item);
						}
						break;

					// Add places the item built above under Group and Parent; Move relocates an
					// existing item to them.
					case MigrationAction.Add:
						coaBuilder.InsertItem(item, Group, Parent);
						break;

					case MigrationAction.Move:
						coaBuilder.MoveItem(item, Group, Parent);
						break;
				}
			}
			#endregion

			#region build xml file

			// The new chart's code is the old chart's name plus the current date and time in the
			// current culture's format.
			string new_COACode = tzdtCOA.Rows[0]["name"].Value.ToString() + " " + DateTime.Now.ToString();

			dbman.Table = TzTable.COA; // saving the old one first

			// Every chart of the client is first marked not current, so that only the copy
			// inserted next is current.
			dbman.UpdFlt = dbman.UpdFlt.Empty | TzCOAFilter.IsCurrent;
			dbman.DataRow[TzCOAFilter.IsCurrent].Value = false;
			dbman.Criteria.Add(TzCOAFilter.ClID, TzSQLOperator.Equal, TZ_CI.ClientID, true);

			err = dbman.dbUpdate();
			if (err != TzCommandError.OK)
			{
				return err;
			}

			// The loaded chart row is inserted again with the new code and IsCurrent set; the
			// inserted row in tzdtCOASaved gives the new chart ID used for the foreign keys below.
			dbman.Table = TzTable.COA; // then saving the new
			dbman.DataRow = tzdtCOA.Rows[0];
			dbman.DataRow[TzCOAFilter.COACode].Value = new_COACode;
			dbman.DataRow[TzCOAFilter.IsCurrent].Value = true;
			dbman.SelFlt = dbman.SelFlt.All;
			TzDataTable tzdtCOASaved = null;
			err = dbman.dbInsert(out tzdtCOASaved);
			if (err != TzCommandError.OK)
			{
				return err;
			}

			dbman.Table = TzTable.CounterDetail;
			dbman.Criteria.Add(TzCounterDetailFrnFilter.COAFID, TzSQLOperator.Equal, coaFID, true); //get old coa rows
			dbman.SelFlt = dbman.SelFlt.All;
			TzDataTable tzdtShapeSaved = null;
			err = dbman.dbSelect(out tzdtShapeSaved);
			if (err != TzCommandError.OK)
			{
				return err;
			}
			// An ID of -1 lets the database assign new IDs when these copied rows are imported.
			foreach (TzDataRow row in tzdtShapeSaved.Rows)
			{
				row.ID = -1; //reset id to let the db autoincrement
			}



			dbman.Table = TzTable.COAView;
			dbman.Criteria.Add(TzCOAViewFilter.COAFID, TzSQLOperator.Equal, coaFID, true); //get old coa view
			dbman.SelFlt = dbman.SelFlt.All;
			TzDataTable tzdtTreeSaved = null;
			err = dbman.dbSelect(out tzdtTreeSaved);
			if (err != TzCommandError.OK)
			{
				return err;
			}



			// Maps each old view row ID to its temporary ID so the tree state rows can follow it.
			Dictionary<int, int> dicRelation = new Dictionary<int, int>();//used for coa state

			int iCurrentID = -1;
			// View rows get temporary IDs -2, -3, -4 and so on, in row order, and are moved to the
			// new chart ID.
			foreach (TzDataRow row in tzdtTreeSaved.Rows)
			{
				int iNewID = --iCurrentID;
				dicRelation.Add(row.ID, iNewID);
				row.ID = iNewID; // enumerating from -2

				row[TzCOAViewFilter.COAFID].Value = tzdtCOASaved.Rows[0].ID; // replacing the coa fk with the new id
			}


			dbman.Table = TzTable.COATreeViewState;
			dbman.Criteria.Add(TzCOATreeViewStateFrnFilter.COAFID, TzSQLOperator.Equal, coaFID, true); //get old coa tree state
			dbman.SelFlt = dbman.SelFlt.All;
			TzDataTable tzdtStateSaved = null;
			err = dbman.dbSelect(out tzdtStateSaved);
			if (err != TzCommandError.OK)
			{
				return err;
			}
			// Each state row's COATreeViewID is translated through dicRelation; an ID missing from
			// the map makes the dictionary indexer throw KeyNotFoundException.
			foreach (TzDataRow row in tzdtStateSaved.Rows)
			{
				row.ID = -1;
				row[TzCOATreeViewStateFilter.COATreeViewID].Value = dicRelation[row[TzCOATreeViewStateFilter.COATreeViewID].IntValue];
			}



			dbman.Table = TzTable.Assignment;
			dbman.Criteria.Add(TzAssignmentFrnFilter.COAFID, TzSQLOperator.Equal, coaFID, true);//get old coa tree balance
			dbman.SelFlt = dbman.SelFlt.All;
			TzDataTable tzdtBalanceSaved = null;
			err = dbman.dbSelect(out tzdtBalanceSaved);
			if (err != TzCommandError.OK)
			{
				return err;
			}
			foreach (TzDataRow row in tzdtBalanceSaved.Rows)
			{
				row.ID = -1;
			} //Replace ID with -1


			// The builder's rows are moved to the new chart ID and checked with the same Sort rule
			// as the loaded tree.
			TzDataTable tzdtTreeViewNew = new TzDataTable(TzTable.COATreeView);
			foreach (TzDataRow row in coaBuilder.COATreeView)
			{
				row[TzCOATreeViewFilter.COAFID].Value = tzdtCOASaved.Rows[0].ID;
				tzdtTreeViewNew.Rows.Add(row);
			}

			tzdtCOATreeView = CoaTreeBuilder.Sort(tzdtTreeViewNew, null, out bRes);
			if (bRes)
			{
				return TzCommandError.COA_TREE_ERROR_CI_NOT_RESPECTED;
			}
			#endregion





			#region save xml
			// The tables are exported into one DataSet and imported together as a COA import
			// covering the table set listed in the filter below.
			DataSet ds = new DataSet();

			tzdtTreeViewNew.ExportToDataSet(ds);
			tzdtCOASaved.ExportToDataSet(ds);
			tzdtAccountArea.ExportToDataSet(ds);
			tzdtShapeSaved.ExportToDataSet(ds);
			tzdtTreeSaved.ExportToDataSet(ds);
			tzdtStateSaved.ExportToDataSet(ds);
			tzdtBalanceSaved.ExportToDataSet(ds);

			TzDataManager tzdm = new TzDataManager(this, true);
			err = tzdm.Import(TzImportKind.COA, TzFilter.EmptyFilter | TzTable.COA | TzTable.COAView | TzTable.COATreeView | TzTable.CounterDetail | TzTable.COATreeViewState | TzTable.Assignment,
					ds, false);
			if (err != TzCommandError.OK)
			{
				return err;
			}
			#endregion


			// Reads back the tree rows of the client's current chart, which is the chart just
			// imported, to learn the tree-row IDs the database assigned.
			dbman.Table = TzTable.COATreeView;
			dbman.SelFlt = dbman.SelFlt.All;

			//check the accounts are properly there
			dbman.Criteria.Add(TzCOATreeViewFrnFilter.ClID, TzSQLOperator.Equal, TZ_CI.ClientID, true);
			dbman.Criteria.Add(TzCOATreeViewFrnFilter.COAIsCurrent, TzSQLOperator.Equal, true, true);
			err = dbman.dbSelect(out tzdtCOATreeView);
			if (err != TzCommandError.OK)
			{
				return err;
			}

			#region This process is for updating account fid with new one, in the row of coa_tree which is new
			foreach (TzDataRow row in tzdtCOATreeView.Rows)
			{

				// Each Account-type row with an account ID updates that Account row's
				// CoaTreeViewID to the row's new ID, one update per row.
				if (row[TzCOATreeViewFilter.AccountFID].IntValue != -1 && row[TzCOATreeViewFilter.Type].IntValue == (int)TzCOATreeType.Account)
				{
					dbman.Table = TzTable.Account;
					dbman.UpdFlt = dbman.UpdFlt.Empty | TzAccountFilter.CoaTreeViewID;
					dbman.DataRow[TzAccountFilter.CoaTreeViewID].Value = row.ID; //row.TreeId
					dbman.Criteria.Add(TzAccountFilter.AccountID, TzSQLOperator.Equal, row[TzCOATreeViewFilter.AccountFID].IntValue, true); //account id
					err = dbman.dbUpdate();
					if (err != TzCommandError.OK)
					{
						return err;
					}
				}
			}
			#endregion

			return TzCommandError.OK;
		}
	}
}
