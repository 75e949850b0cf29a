using System;
using System.Data;
using System.Linq;

using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Wiederkehrende Buchung speichern (CMD_RECURRENT_TRANSACTION_SAVE, 015 TzRecurrentTransactionEditor.SaveTransaction):
	/// aus Save von OnRecurrentTransaction.cs in dieses Schema gebracht. Jene Methode schreibt über den Import
	/// (TzRecurrentTransactionManager, den es nirgends gibt); hier schreibt der Handler den Kopf (RecurrentTransaction,
	/// im Mandanten, mit Benutzer und Änderungsdatum) und ersetzt seine Buchungen (RecurrentPosting) direkt.
	/// </summary>
	internal static partial class OnRecurrentTransaction
	{
		/// <summary>
		/// Eingabe: RecurrentTransaction [1] (recurrentTransactionID: Guid.Empty für eine neue), RecurrentPosting [0..N].
		/// Ausgabe: RecurrentTransaction und RecurrentPosting, wie sie gespeichert sind.
		/// </summary>
		internal static TzCommandError Save(TzNetClient TZ_CI)
		{
			TzCommandError error = TzDataManager.CheckInputValues(TZ_CI, TzTable.RecurrentTransaction, 1, TzFilter.EmptyFilter | TzRecurrentTransactionFilter.RecurrentTransactionID);
			if (error != TzCommandError.None)
				return error;
			error = TzDataManager.CheckInputValues(TZ_CI, TzTable.RecurrentPosting, -1, TzFilter.EmptyFilter | TzRecurrentPostingFilter.RecurrentTransactionFID);
			if (error != TzCommandError.None)
				return error;

			TzDataRow header = new TzDataTable(TzTable.RecurrentTransaction, TZ_CI.ds_in).Rows[0];
			TzDataTable postings = new TzDataTable(TzTable.RecurrentPosting, TZ_CI.ds_in);
			Guid id = header.Guid;
			bool isNew = id == Guid.Empty;

			TzDBManager dbManager = new TzDBManager(TZ_CI);
			if (!isNew)
			{
				// eine bestehende wiederkehrende Buchung nur im eigenen Mandanten
				DataTable existing;
				dbManager.Table = TzTable.RecurrentTransaction;
				dbManager.SelFlt = dbManager.SelFlt.Empty | TzRecurrentTransactionFilter.RecurrentTransactionID;
				dbManager.Criteria.Add(TzRecurrentTransactionFilter.RecurrentTransactionID, TzSQLOperator.Equal, id);
				dbManager.Criteria.Add(TzRecurrentTransactionFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
				if ((error = dbManager.dbSelect(out existing)) != TzCommandError.None)
					return error;
				if (existing.Rows.Count == 0)
					return TzCommandError.DATA_NOT_AVAILABLE;
			}
			else
			{
				id = Guid.NewGuid();
			}

			header.Guid = id;
			header[TzRecurrentTransactionFilter.clientFID].Value = TZ_CI.ClientID;
			header[TzRecurrentTransactionFilter.userFID].Value = TZ_CI.UserID;
			header[TzRecurrentTransactionFilter.modifyDate].Value = DateTime.Now;

			dbManager.Table = TzTable.RecurrentTransaction;
			dbManager.DataRow = header;
			if (isNew)
			{
				if ((error = dbManager.dbInsertWithID()) != TzCommandError.None)
					return error;
			}
			else
			{
				dbManager.UpdFlt = dbManager.UpdFlt.All ^ TzRecurrentTransactionFilter.RecurrentTransactionID;
				dbManager.Criteria.Add(TzRecurrentTransactionFilter.RecurrentTransactionID, TzSQLOperator.Equal, id);
				if ((error = dbManager.dbUpdate()) != TzCommandError.None)
					return error;

				// die bisherigen Buchungen werden ersetzt
				dbManager.Table = TzTable.RecurrentPosting;
				dbManager.Criteria.Add(TzRecurrentPostingFilter.RecurrentTransactionFID, TzSQLOperator.Equal, id);
				if ((error = dbManager.dbDelete()) != TzCommandError.None)
					return error;
			}

			int index = 0;
			foreach (TzDataRow posting in postings.Rows)
			{
				posting[TzRecurrentPostingFilter.RecurrentTransactionFID].Value = id;
				posting[TzRecurrentPostingFilter.postingIndex].Value = index++;
				dbManager.Table = TzTable.RecurrentPosting;
				dbManager.DataRow = posting;
				if ((error = dbManager.dbInsert()) != TzCommandError.None)
					return error;
			}

			DataTable dt_RecurrentTransaction;
			dbManager.Table = TzTable.RecurrentTransaction;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.Criteria.Add(TzRecurrentTransactionFilter.RecurrentTransactionID, TzSQLOperator.Equal, id);
			if ((error = dbManager.dbSelect(out dt_RecurrentTransaction)) != TzCommandError.None)
				return error;

			DataTable dt_RecurrentPosting;
			dbManager.Table = TzTable.RecurrentPosting;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.Criteria.Add(TzRecurrentPostingFilter.RecurrentTransactionFID, TzSQLOperator.Equal, id);
			dbManager.Order.Add(TzRecurrentPostingFilter.PositionNumber);
			if ((error = dbManager.dbSelect(out dt_RecurrentPosting)) != TzCommandError.None)
				return error;

			TZ_CI.AddOutTable(dt_RecurrentTransaction, null, true);
			TZ_CI.AddOutTable(dt_RecurrentPosting, null, true);
			return TzCommandError.None;
		}
	}
}
