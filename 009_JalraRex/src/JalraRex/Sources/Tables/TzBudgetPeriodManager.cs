/*
 * Manager for tzBGRVorgangPosition budget periods that rebuilds the monthly periods of every
 * budget touched by an import. Import groups the incoming rows by their mapped budget. For each
 * budget it reads the stored periods, deletes them, and feeds the stored rows and then the
 * incoming rows through AddPeriod into a fresh table with the period schema. AddPeriod keeps one
 * row per month of the budget's fiscal year for each budget, account and cost-centre key, so a
 * shifted fiscal-year start yields new zero-amount months. The rebuilt table replaces this table
 * in DS_IN before the base import, and PreImport must first load the fiscal-year and budget tables
 * that GetFiscalYear searches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using IxtaVik;
using ZenveRa;

using JalraRex.Utils;

namespace JalraRex
{
	internal class TzBudgetPeriodManager : TzTableManager
	{
		#region Private Variables
		/// <summary>
		/// Tables obtained in PreImport from the tzBGRJahr and tzBGRVorgang managers; GetFiscalYear
		/// looks up fiscalYearID and budgetID in them.
		/// </summary>
		DataTable dt_FiscalYears;
		DataTable dt_Budget;
		#endregion

		#region Inherited Methods
		internal override TzTable TableEnum
		{
			get { return TzTable.tzBGRVorgangPosition; }
		}
		#endregion

		#region Private Functions
		/// <summary>
		/// Places one period amount into the months kept under dvBudgetPeriod. The view is sorted
		/// by budget, account and cost centre, so FindRows returns the months already built for
		/// that key. If none exist, zero-amount months covering the fiscal year are first built
		/// with ExportToDataRow against the view's table.
		/// </summary>
		private void AddPeriod(DataView dvBudgetPeriod, TzDataRow drFiscalYear,
							   TzDataRow drNewPeriod)
		{
			// The target month and the amount are read before the generation loop, because that
			// loop overwrites drNewPeriod's amount, ID and date.
			DateTime newPeriodDate			= GetBudgetPeriodDate(drNewPeriod[TzBudgetPeriodFilter.tzDate].DateValue);
			DataRow[] foundRows;
			foundRows						= dvBudgetPeriod.FindRows(new object[] { drNewPeriod[TzBudgetPeriodFilter.tzVorgang_ID].IntValue,
																				 drNewPeriod[TzBudgetPeriodFilter.tzAccount_ID].Value,
																				 drNewPeriod[TzBudgetPeriodFilter.tzBGRKostenstelle_ID].Value }).Select(x => x.Row).ToArray();
			decimal amount					= drNewPeriod[TzBudgetPeriodFilter.tzAmount].DecimalValue;

			if (foundRows.Length == 0)
			{
				DateTime fiscalYearDateStart	= drFiscalYear[TzFiscalYearFilter.tzStartDate].DateValue;
				DateTime fiscalYearDateEnd		= drFiscalYear[TzFiscalYearFilter.tzEndDate].DateValue;
				List<DataRow> drNewPeriods		= new List<DataRow>();
				do
				{
					drNewPeriod[TzBudgetPeriodFilter.tzAmount].Value		= 0;
					drNewPeriod[TzBudgetPeriodFilter.tzID].Value			= -1;
					// Each generated month is dated the 1st; the start moves a month at a time
					// while it stays before the end date, so a twelve-month year beginning
					// mid-month yields twelve rows.
					drNewPeriod[TzBudgetPeriodFilter.tzDate].Value		= new DateTime(fiscalYearDateStart.Year, fiscalYearDateStart.Month, 1);
					drNewPeriods.Add(drNewPeriod.ExportToDataRow(dvBudgetPeriod.Table));
					fiscalYearDateStart				= fiscalYearDateStart.AddMonths(1);
				} while (fiscalYearDateStart < fiscalYearDateEnd);
				foundRows						= drNewPeriods.ToArray();
			}

			// Only the first row whose date equals the target month receives the amount; if the
			// target month is not among the rows, nothing is written.
			foreach (DataRow dr in foundRows)
			{
				TzDataRow testePeriod		= new TzDataRow(dr);

				if (testePeriod[TzBudgetPeriodFilter.tzDate].DateValue == newPeriodDate)
				{
					// The amount is assigned, not added, so a later period mapped to the same
					// month replaces an earlier amount.
					dr["amount"]		= amount;
					break;
				}
			}
		}

		/// <summary>
		/// Rounds a date to the 1st of its own month or of the next month. Example: in a 30-day
		/// month, 30 / 2 = 15, so day 15 stays and day 16 moves on. In a 28-day February, 28 / 2 =
		/// 14, so the 15th rolls forward.
		/// </summary>
		private DateTime GetBudgetPeriodDate(DateTime periodDate)
		{
			DateTime newPeriodDate							= new DateTime(periodDate.Year, periodDate.Month, 1);

			int day											= periodDate.Day;

			// Get closest date
			if (day > DateTime.DaysInMonth(newPeriodDate.Year, newPeriodDate.Month) / 2)
				newPeriodDate		= newPeriodDate.AddMonths(1);

			return newPeriodDate;
		}

		/// <summary>
		/// Finds the fiscal year through the budget: the budgetID row in dt_Budget gives
		/// fiscalYearFID, which is matched as fiscalYearID in dt_FiscalYears. A missing budget or
		/// year returns its own error and leaves drFiscalYear null.
		/// </summary>
		private TzCommandError GetFiscalYear(int budgetID, out TzDataRow drFiscalYear)
		{
			drFiscalYear									= null;
			DataRow[] foundRows								= dt_Budget.Select("budgetID = " + budgetID.ToString());

			if (foundRows.Length == 0)
				return TzCommandError.tzBUDGET_PERIOD_UNKNOWN_PARENT;

			foundRows										= dt_FiscalYears.Select("fiscalYearID = " + foundRows[0]["fiscalYearFID"]?.ToString());

			if (foundRows.Length == 0)
				return TzCommandError.tzBUDGET_UNKNOWN_FISCALYEAR;

			drFiscalYear									= new TzDataRow(foundRows[0]);

			return TzCommandError.None;
		}
		#endregion

		#region Override Functions
		internal override void Init()
		{
			base.Init();
			bulkInsert										= true;
			checkCoincedence								= false;
		}

		internal override TzCommandError PreImport()
		{
			TzCommandError err								= base.PreImport();
			if (err != TzCommandError.None)
				return err;

			// Both tables must be present; if either is missing, the import ends with
			// tzBUDGET_INTERNAL_ERROR before any period is touched.
			TzTableManager tableManager						= (TzTableManager)parent.GetManager(TzTable.tzBGRJahr);

			if (tableManager != null)
				tableManager.GetData(ref dt_FiscalYears);

			if (dt_FiscalYears == null)
				return TzCommandError.tzBUDGET_INTERNAL_ERROR;

			tableManager									= (TzTableManager)parent.GetManager(TzTable.tzBGRVorgang);

			if (tableManager != null)
				tableManager.GetData(ref dt_Budget);

			if (dt_Budget == null)
				return TzCommandError.tzBUDGET_INTERNAL_ERROR;

			return err;
		}
		#endregion
		#region Structure Based Import
		internal override TzCommandError Import()
		{
			// Will delete all inexisting periods from the document, but will create non-existing periods
			// in case of fiscal year details' start date change
			TzCommandError err			= TzCommandError.None;

			// Build List of budgetFID and delete records for them
			Hashtable hashTable			= new Hashtable();

			TzDataTable tmpSchema		= new TzDataTable(TzTable.tzBGRVorgangPosition);
			DataTable dtTest			= tmpSchema.Export();
			// dtTest is the empty period-schema table that collects the rebuilt rows; the view's
			// three-column sort is the key that FindRows in AddPeriod searches.
			DataView dvBudgetPeriod		= new DataView(dtTest, "", "budgetFID ASC, accountFID ASC, costCenterFID ASC", DataViewRowState.CurrentRows);

			if (dt != null)
			{
				DataView dvThisTable	= new DataView(this.dt, "", "budgetFID ASC", DataViewRowState.CurrentRows);

				foreach (DataRow drOriginal in dt.Rows)
				{
					TzDataRow drTest			= new TzDataRow(drOriginal);
					int budgetFID				= drTest[TzBudgetPeriodFilter.tzVorgang_ID].IntValue;
					int budgetID				= -1;

					// A row whose budget cannot be mapped is reported and skipped, and the loop
					// goes on with the next row.
					if (parent.FindID(TzTable.tzBGRVorgang, budgetFID, ref budgetID) == false)
					{
						AddError(new TzErrorItem(TzCommandError.tzBUDGET_PERIOD_UNKNOWN_PARENT, new TzDataRow(drOriginal)));
						continue;
					}

					// hashTable marks budgets already rebuilt, so each budget's stored periods are
					// read, deleted and merged only once, on its first incoming row.
					if (!hashTable.ContainsKey(budgetID))
					{
						hashTable.Add(budgetID, budgetID);
						TzDataRow drFiscalYear;
						err						= GetFiscalYear(budgetID, out drFiscalYear);
						if (err != TzCommandError.None)
							return err;

						// Stored periods are read before the delete so that each stored amount is
						// placed back into its month of the rebuilt set.
						TzDataTable dtOldPeriods	= null;
						dbm.Table				= TzTable.tzBGRVorgangPosition;
						dbm.SelFlt				= dbm.SelFlt.All;
						dbm.Criteria.Add(TzBudgetPeriodFilter.tzVorgang_ID, TzSQLOperator.tzEqual, budgetID, true);
						err						= dbm.dbSelect(out dtOldPeriods);
						if (err != TzCommandError.None)
							return err;

						dbm.Table				= TzTable.tzBGRVorgangPosition;
						dbm.Criteria.Add(TzBudgetPeriodFilter.tzVorgang_ID, TzSQLOperator.tzEqual, budgetID, true);
						err						= dbm.dbDelete();
						if (err != TzCommandError.None)
							return err;

						// Stored periods already carry database IDs and go to AddPeriod without
						// FindID; incoming rows, mapped below and added afterwards, replace stored
						// amounts for the same month.
						foreach (TzDataRow drTestOldPeriod in dtOldPeriods.Rows)
						{
							AddPeriod(dvBudgetPeriod, drFiscalYear, drTestOldPeriod);
						}

						// Do inserts
						DataRow[] foundRows			= dvThisTable.FindRows(budgetFID).Select(x => x.Row).ToArray();

						foreach (DataRow drNewPeriodRow in foundRows)
						{
							TzDataRow drNewPeriod		= new TzDataRow(drNewPeriodRow);
							int accountFID					= drNewPeriod[TzBudgetPeriodFilter.tzAccount_ID].IntValue;
							int accountID					= -1;

							// An unmapped account or cost centre aborts the whole import, unlike
							// an unknown budget, which only skips its row.
							if (parent.FindID(TzTable.tzABRKonto, accountFID, ref accountID) == false)
								return TzCommandError.tzBUDGET_UNKNOWN_ACCOUNT;

							int costCenterFID				= drNewPeriod[TzBudgetPeriodFilter.tzBGRKostenstelle_ID].IntValue;
							int costCenterID				= -1;

							// A cost centre of -1 means none; costCenterID then stays -1, and that
							// is the value written.
							if (costCenterFID == -1
								|| parent.FindID(TzTable.tzABRKostenstelle, costCenterFID, ref costCenterID))
							{
								drNewPeriod[TzBudgetPeriodFilter.tzVorgang_ID].Value	= budgetID;
								drNewPeriod[TzBudgetPeriodFilter.tzAccount_ID].Value		= accountID;
								drNewPeriod[TzBudgetPeriodFilter.tzBGRKostenstelle_ID].Value	= costCenterID;
								AddPeriod(dvBudgetPeriod, drFiscalYear, drNewPeriod);
							}
							else
							{
								return TzCommandError.tzBUDGET_UNKNOWN_COST_CENTER;
							}
						}
					}
				}

				// Update with new schema
				DS_IN.Tables.Remove(TableName);
				// After the swap, base.Import works on the rebuilt periods in dtTest instead of
				// the raw incoming rows.
				DS_IN.Tables.Add(dtTest);
			}

			return base.Import();
		}
		#endregion

		#region Export Functions
		internal override TzCommandError PrepareExportCriteria(TzCriteria criteria)
		{
			// Fiscal-year exports filter on the budget's year ID, and tzGetMandalink exports
			// filter on the budget year's date, both through the budget-period foreign filter.
			if (parent.ExportKind == TzExportKind.tzGetFiscalYear)
				criteria.Add(TzBudgetPeriodFrnFilter.tzVorgang_Jahr_ID,
							 TzSQLOperator.tzEqual,
							 parent.fiscalYearID, true);

			if (parent.ExportKind == TzExportKind.tzGetMandalink)
				criteria.Add(TzBudgetPeriodFrnFilter.tzVorgang_Jahr_Datum,
							 TzSQLOperator.tzGreaterEqual,
							 parent.mandalinkDocDate, true);

			return base.PrepareExportCriteria(criteria);
		}
		#endregion
	}
}
