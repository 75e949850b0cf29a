/*
 * Handles three client commands for recurring transactions: saving a transaction with its
 * postings, listing postings with computed accrual amounts, and moving transactions forward by one
 * year. Save validates the incoming RecurrentTransaction and RecurrentPosting tables, imports
 * copies of them through a data manager, then reads back the last imported transaction and its
 * postings for the client. GetList loads postings through a data view manager and groups adjacent
 * rows by parent transaction. For each group it writes computed accrual amounts back into the
 * rows, then returns them together with the client's default accounts and periods. Increase
 * deletes the link rows of the given transactions and adds one year to their start, end and
 * posting dates. Each method returns the first error it meets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using TordaVo;

using IxtaVik;

namespace JalraRex
{
	internal static partial class OnRecurrentTransaction
	{
		#region RecurrentTransaction

		/// <summary>
		/// Methode zum Speichern von RecurrentTransactions.
		/// </summary>
		/// <param name="TZ_CI">Clientinformationen</param>
		/// <returns>Fehlermeldung.</returns>
		internal static TzCommandError Save(TzNetClient TZ_CI)
		{
			TzCommandError error = TzCommandError.None;

			// Überprüfung der Tabellen-Schemen
			error = TzDataManager.CheckInputValues(TZ_CI, TzTable.RecurrentTransaction, 1, new TzFilter(typeof(TzRecurrentTransactionFilter)).All);
			if (error != TzCommandError.None)
			{
				return error;
			}
			// The XOR takes ProvisionsKindFID out of the full posting filter, so that column is
			// left out of this check.
			error = TzDataManager.CheckInputValues(TZ_CI, TzTable.RecurrentPosting, -1, new TzFilter(typeof(TzRecurrentPostingFilter)).All ^ TzRecurrentPostingFilter.ProvisionsKindFID);
			if (error != TzCommandError.None)
			{
				return error;
			}

			// dataManager initialisieren
			DataTable dt_in = TZ_CI.GetDataTableIn(TzTable.RecurrentTransaction);
			DataTable dt_in2 = TZ_CI.GetDataTableIn(TzTable.RecurrentPosting);

			TzDataManager dataManager = null;
			using (DataSet ds_in = new DataSet())
			{
				// A DataTable that already belongs to a DataSet cannot be added to a second one,
				// so copies are added instead of the client's tables.
				ds_in.Tables.Add(dt_in.Copy());
				ds_in.Tables.Add(dt_in2.Copy());

				dataManager = new TzDataManager(TZ_CI, true);
				error = dataManager.Import(TzImportKind.INSERT, TzFilter.EmptyFilter | TzTable.RecurrentTransaction, ds_in, false);
				if (error != TzCommandError.None)
				{
					return error;
				}
			}

			// Datentabellen anhand letzen Transaktion zurückgeben
			TzRecurrentTransactionManager manager = dataManager.GetManager(TzTable.RecurrentTransaction) as TzRecurrentTransactionManager;

			// Only the transaction with this ID and its postings are read back and returned, not
			// every row that was imported.
			var lastRecurrentTransactionID = manager.lastRecurrentTransactionID;
			TzDBManager dbManager = new TzDBManager(TZ_CI);

			dbManager.Table = TzTable.RecurrentTransaction;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.FrnFlt = dbManager.FrnFlt.Empty;

			dbManager.Criteria.Add(TzRecurrentTransactionFilter.RecurrentTransactionID, TzSQLOperator.Equal, lastRecurrentTransactionID);
			dt_in = null;
			error = dbManager.dbSelect(out dt_in);
			if (error != TzCommandError.None)
			{
				return error;
			}

			dbManager.Table = TzTable.RecurrentPosting;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.FrnFlt = dbManager.FrnFlt.Empty;

			dbManager.Criteria.Add(TzRecurrentPostingFilter.RecurrentTransactionFID, TzSQLOperator.Equal, lastRecurrentTransactionID);
			// Postings come back ordered by position number.
			dbManager.Order.Add(TzRecurrentPostingFilter.PositionNumber);
			dt_in2 = null;
			error = dbManager.dbSelect(out dt_in2);
			if (error != TzCommandError.None)
			{
				return error;
			}

			// Tabellen exportieren
			TZ_CI.AddOutTable(dt_in, null, true);
			TZ_CI.AddOutTable(dt_in2, null, true);

			return error;
		}

		/// <summary>
		/// Methode zum Ermitteln der Liste der wiederkehrenden Transaktionen.
		/// </summary>
		/// <param name="TZ_CI">Clientinformationen</param>
		/// <returns>Fehlermeldung.</returns>
		internal static TzCommandError GetList(TzNetClient TZ_CI)
		{
			TzDBDataViewManager manager = null;

			TzCommandError error = TzDBDataViewManager.GetInstance(TZ_CI, TzDataViewEnum.RecurrentPosting, ref manager);

			if (error != TzCommandError.None)
			{
				return error;
			}

			TzRecurrentPostingDVManager dataViewManager = manager as TzRecurrentPostingDVManager;

			TzDBManager dbManager = new TzDBManager(TZ_CI);
			dbManager.Table = TzTable.RecurrentPosting;

			DataTable dt = null;

			// Primäre Filter erzeugen
			error = dataViewManager.FillDBManager(dbManager, true);
			if (error != TzCommandError.None)
			{
				return error;
			}

			// Daten holen
			error = dataViewManager.FillDBTable(dbManager, ref dt);
			if (error != TzCommandError.None)
			{
				return error;
			}

			// The first group starts with the parent of the first row, or Guid.Empty when there
			// are no rows.
			Guid rt_Guid = (dt.Rows.Count > 0) ? (Guid)dt.Rows[0]["recurrentTransactionFID"] : Guid.Empty;
			TzPeriodType periodType = dataViewManager.DailyRounding ? TzPeriodType.daily : TzPeriodType.monthly;

			// pseudo Datensatz erzeugen
			DataRow dr_Pseudo = dt.NewRow();
			dr_Pseudo["recurrentPostingID"] = Guid.Empty;
			dr_Pseudo["recurrentTransactionFID"] = Guid.Empty;
			dt.Rows.Add(dr_Pseudo);

			// Hilfstabelle für die Ermittelung der Auflaufbeträge suf den Buchungen
			TzDataTable dt_Helper = new TzDataTable(TzTable.RecurrentPosting);
			Dictionary<Guid, DataRow> rep_Postings = new Dictionary<Guid, DataRow>();

			foreach (DataRow dr in dt.Rows)
			{
				Guid guid = (Guid)dr["recurrentPostingID"];
				Guid parent_Guid = (Guid)dr["recurrentTransactionFID"];

				// Hat sich das PArent geändert
				if (parent_Guid != rt_Guid)
				{
					TzDataRow dr_accu = new TzRecurrentTransactionDataRow();
					dr_accu.Guid = rt_Guid;
					// The header dates for the computation are taken from the joined transaction
					// columns of the group's first posting.
					dr_accu[TzRecurrentTransactionFilter.StartDate].Value = dt_Helper.Rows[0][TzRecurrentPostingFrnFilter.StartDate].DateValue;
					dr_accu[TzRecurrentTransactionFilter.EndDate].Value = dt_Helper.Rows[0][TzRecurrentPostingFrnFilter.EndDate].DateValue;
					dr_accu[TzRecurrentTransactionFilter.PostingDate].Value = dt_Helper.Rows[0][TzRecurrentPostingFrnFilter.PostingDate].DateValue;

					TzRecurrentTransaction rt = new TzRecurrentTransaction(dr_accu, dt_Helper);

					// The period type is daily when DailyRounding is set and monthly otherwise.
					// Each returned posting is matched by Guid to its original row, so the accrual
					// amounts land in the table sent to the client.
					foreach (TzDataRow item in rt.GetPostings(dataViewManager.ExecutionDate, periodType))
					{
						rep_Postings[item.Guid]["accrualAmount"] = item[TzPostingFilter.Amount].DecimalValue;
						rep_Postings[item.Guid]["accrualFCAmount"] = item[TzPostingFilter.FCAmount].DecimalValue;
					}

					// The helper table and the lookup are cleared so the next group starts empty.
					dt_Helper.Clear();
					rep_Postings.Clear();
					rt_Guid = parent_Guid;
				}

				// pseudo Datensatz
				if (dr == dr_Pseudo)
				{
					break;
				}

				TzDataRow dr_Rep = new TzDataRow(dr);
				dt_Helper.Rows.Add(dr_Rep);
				// Dictionary.Add throws if the same posting ID appears twice within one group.
				rep_Postings.Add(guid, dr);
			}

			// pseudo Datensatz entfernen
			dt.Rows.Remove(dr_Pseudo);

			// Daten exportieren
			TZ_CI.AddOutTable(dt, null, true);

			DataTable accountingData = null;
			// The same DB manager is reused to read the client's default credit and debit accounts
			// and the default period range.
			dbManager.Table = TzTable.IsDefault;
			dbManager.SelFlt = dbManager.SelFlt.Empty | TzIsDefaultFilter.DefaultCreditAccountFID | TzIsDefaultFilter.DefaultDebitAccountFID | TzIsDefaultFilter.DefaultPeriodFrom | TzIsDefaultFilter.DefaultPeriodTo;
			dbManager.FrnFlt = dbManager.FrnFlt.Empty;
			dbManager.Criteria.Add(TzIsDefaultFilter.DefaultForClientID, TzSQLOperator.Equal, TZ_CI.ClientID);

			error = dbManager.dbSelect(out accountingData);
			if (error != TzCommandError.None)
			{
				return error;
			}

			TZ_CI.AddOutTable(accountingData, null, true);

			return error;
		}

		// GetCustomList: nach OnRecurrentTransaction.CustomList.cs verschoben (im Build)

		#endregion RecurrentTransaction

		internal static TzCommandError Increase(TzNetClient TZ_CI)
		{
			// Only the RecurrentTransactionID column is part of this check.
			TzCommandError error = TzDataManager.CheckInputValues(TZ_CI, TzTable.RecurrentTransaction, -1, new TzFilter(typeof(TzRecurrentTransactionFilter)).Empty | TzRecurrentTransactionFilter.RecurrentTransactionID);

			if (error != TzCommandError.None)
			{
				return error;
			}

			ArrayList list = SQLTransaction.TableColumnToArray(TZ_CI.ds_in.Tables["RecurrentTransaction"], TzRecurrentTransactionFilter.RecurrentTransactionID);

			// With no IDs, nothing is deleted or updated and the call succeeds.
			if (list.Count == 0)
			{
				return TzCommandError.None;
			}

			TzDBManager dbManager = new TzDBManager(TZ_CI);
			dbManager.Table = TzTable.RecurrentTransactionLink;
			dbManager.Criteria.Add(TzRecurrentTransactionLinkFilter.RecurrentTransactionFID, TzSQLOperator.In, list);

			//delete

			error = dbManager.dbDelete();
			if (error != TzCommandError.None)
			{
				return error;
			}

			// korrigieren

			TzDataTable dataTable_Out = null;
			dbManager.Table = TzTable.RecurrentTransaction;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.Criteria.Add(TzRecurrentTransactionFilter.RecurrentTransactionID, TzSQLOperator.In, list);

			error = dbManager.dbSelect(out dataTable_Out);
			if (error != TzCommandError.None)
			{
				return error;
			}

			// Each transaction is updated separately, and only its three date columns are written.
			foreach (TzDataRow dataRow in dataTable_Out.Rows)
			{
				dbManager.Table = TzTable.RecurrentTransaction;
				dbManager.UpdFlt = dbManager.UpdFlt.Empty | TzRecurrentTransactionFilter.StartDate | TzRecurrentTransactionFilter.EndDate | TzRecurrentTransactionFilter.PostingDate;

				// AddYears keeps the month and day, except that February 29 becomes February 28 in
				// a non-leap year.
				dbManager.DataRow[TzRecurrentTransactionFilter.StartDate].Value = dataRow[TzRecurrentTransactionFilter.StartDate].DateValue.AddYears(1);
				dbManager.DataRow[TzRecurrentTransactionFilter.EndDate].Value = dataRow[TzRecurrentTransactionFilter.EndDate].DateValue.AddYears(1);
				dbManager.DataRow[TzRecurrentTransactionFilter.PostingDate].Value = dataRow[TzRecurrentTransactionFilter.PostingDate].DateValue.AddYears(1);

				dbManager.Criteria.Add(TzRecurrentTransactionFilter.RecurrentTransactionID, TzSQLOperator.Equal, dataRow.Guid);

				error = dbManager.dbUpdate();
				if (error != TzCommandError.None)
				{
					return error;
				}
			}

			return error;
		}
	}
}
