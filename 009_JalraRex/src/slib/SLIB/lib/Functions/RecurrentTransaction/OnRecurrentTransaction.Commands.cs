using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using TordaVo;

using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Wiederkehrende Buchungen: lesen (CMD_RECURRENT_TRANSACTION_GET) und löschen (CMD_RECURRENT_TRANSACTION_DELETE),
	/// aus OnRecurrentTransaction.cs verschoben und an dieses Schema angepasst
	/// </summary>
	internal static partial class OnRecurrentTransaction
	{
		#region RecurrentTransaction

		/// <summary>
		/// Methode zum Ermitteln einer Wiederkehrenden Transaktion.
		/// </summary>
		/// <param name="TZ_CI">Clientinformationen</param>
		/// <returns>Fehlermeldung.</returns>
		internal static TzCommandError GetRecurrentTransaction(TzNetClient TZ_CI)
		{
			TzCommandError error = TzDataManager.CheckInputValues(TZ_CI, TzTable.RecurrentTransaction, 1, TzFilter.EmptyFilter | TzRecurrentTransactionFilter.RecurrentTransactionID);
			if (error != TzCommandError.None)
			{
				return error;
			}

			string tn_RecurrentTransaction = TzTableProvider.Instance.GetTableName(TzTable.RecurrentTransaction);

			TzDataRow dr_RecurrentTransactionInGuid = new TzDataRow(TZ_CI.ds_in.Tables[tn_RecurrentTransaction].Rows[0]);
			Guid id = dr_RecurrentTransactionInGuid.Guid;

			TzDBManager dbManager = new TzDBManager(TZ_CI);
			DataTable dt_RecurrentPosting = new TzDataRow(TzTable.RecurrentTransaction).CreateTableSchema(null);

			DataTable dt_PositionNumber = new DataTable();
			dt_PositionNumber.Columns.Add("accountFID", typeof(int));
			// ohne Kostenstelle und Steuercode (GetTransactionTables liest beide Spalten)
			dt_PositionNumber.Columns.Add("costCenterFID", typeof(int)).DefaultValue = -1;
			dt_PositionNumber.Columns.Add("vatFID", typeof(int)).DefaultValue = -1;

			if (id == Guid.Empty)
			{
				TZ_CI.AddOutTable((new TzRecurrentTransactionDataRow()).ExportToDataTable(), null, true);
				TZ_CI.AddOutTable((new TzRecurrentPostingDataRow()).CreateTableSchema(null), null, true);
			}
			else
			{
				DataTable dt_RecurrentTransaction = null;
				dbManager.Table = TzTable.RecurrentTransaction;
				dbManager.SelFlt = dbManager.SelFlt.All;
				// dieses Schema führt keine Nummer der wiederkehrenden Buchung: die Konten der Abgrenzung mit Code
				dbManager.FrnFlt = dbManager.FrnFlt.Empty | TzRecurrentTransactionFrnFilter.deferralAccountCode | TzRecurrentTransactionFrnFilter.accrualAccountCode;
				dbManager.Criteria.Add(TzRecurrentTransactionFilter.RecurrentTransactionID, TzSQLOperator.Equal, id);
				error = dbManager.dbSelect(out dt_RecurrentTransaction);

				if (error != TzCommandError.None)
				{
					return error;
				}

				dbManager.Table = TzTable.RecurrentPosting;
				dbManager.SelFlt = dbManager.SelFlt.All;
				// Konto und Währung der Buchung (Kassen-, Steuerkonto und Kurs der Währung führt dieses Schema hier nicht)
				dbManager.FrnFlt = dbManager.FrnFlt.Empty
													 | TzRecurrentPostingFrnFilter.AccountNr
													 | TzRecurrentPostingFrnFilter.AccountTitle
													 | TzRecurrentPostingFrnFilter.CurrencySymbol
													 | TzRecurrentPostingFrnFilter.CurrencyUnit;

				dbManager.Criteria.Add(TzRecurrentPostingFilter.RecurrentTransactionFID, TzSQLOperator.Equal, id);
				dbManager.Order.Add(TzRecurrentPostingFilter.PositionNumber);

				error = dbManager.dbSelect(out dt_RecurrentPosting);
				if (error != TzCommandError.None)
				{
					return error;
				}

				TZ_CI.AddOutTable(dt_RecurrentTransaction, null, true);
				TZ_CI.AddOutTable(dt_RecurrentPosting, null, true);

				foreach (DataRow row in dt_RecurrentPosting.Rows)
				{
					dt_PositionNumber.Rows.Add(dt_PositionNumber.NewRow());
					dt_PositionNumber.Rows[dt_PositionNumber.Rows.Count - 1]["accountFID"] = row["accountFID"];
				}
			}

			error = OnAT.GetTransactionTables(TZ_CI, dt_PositionNumber, TzTransactionType.RecurrentTransaction);
			return error;
		}

		/// <summary>
		/// Methode zum Löschen einzelner wiederkehrenden Transaktionen.
		/// </summary>
		/// <param name="TZ_CI">Clientinformationen</param>
		/// <returns>Fehlermeldung.</returns>
		internal static TzCommandError Delete(TzNetClient TZ_CI)
		{
			TzCommandError error = TzDataManager.CheckInputValues(TZ_CI, TzTable.RecurrentTransaction, -1, TzFilter.EmptyFilter | TzRecurrentTransactionFilter.RecurrentTransactionID);
			if (error != TzCommandError.None)
			{
				return error;
			}

			error = DeleteRecurrentTransactions(TZ_CI, TZ_CI.ds_in.Tables["RecurrentTransaction"]);
			return error;
		}

		/// <summary>
		/// Zentrale Methode zum Löschen von wiederkehrenden Transaktionen.
		/// </summary>
		/// <param name="TZ_CI">Client Information</param>
		/// <param name="dt_RecurrentTransactions">Tabelle mit zu löschenden wiederkehrenden Transaktionen</param>
		/// <returns>Fehlermeldung.</returns>
		private static TzCommandError DeleteRecurrentTransactions(TzNetClient TZ_CI, DataTable dt_RecurrentTransactions)
		{
			TzRemover remover = new TzRemover(dt_RecurrentTransactions);

			TzCommandError error = remover.Remove(TZ_CI, TZ_CI.ds_out);
			return error;
		}

		#endregion RecurrentTransaction
	}
}
