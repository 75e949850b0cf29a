using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Zahlungsläufe bestätigen bzw. die Bestätigung zurücknehmen (CMD_PAYMENT_SET_MODIFY, 015 TzClient.ConfirmPaymentRuns,
	/// TzFormAccountStatementReconciliation.Confirm). Aus Modify/SaveModifiedTransactions von JalraRex/OnPayment.ConfirmPaymentRuns.cs in
	/// dieses Schema gebracht: der Beleg des Laufs (transactionID = paymentRunID) geht mit seinen Buchungen durch den Import
	/// (TzTransactionManager), der die Salden nach dem neuen Zustand führt. Die Buchungstexte aus den Jokern der Zahlungen
	/// (FixPostingText: PaymentDefaultTextManager, Rechnungsspalten eines anderen Schemas) setzt dieser Handler nicht neu.
	/// </summary>
	internal partial class OnPayment
	{
		/// <summary>
		/// Eingabe: Tabelle PaymentRun [1..N] mit paymentRunID, isConfirmed, wahlweise docDate.
		/// Ausgabe: Tabelle PaymentRun mit paymentRunID und isConfirmed der gespeicherten Belege.
		/// </summary>
		internal static TzCommandError Modify(TzNetClient TZ_CI)
		{
			TzCommandError ce = CheckOnInputValues(TZ_CI.ds_in, "PaymentRun", -1,
				"paymentRunID", "System.Guid",
				"isConfirmed", "System.Boolean");
			if (ce != TzCommandError.OK)
				return ce;
			DataTable dtPaymentRun = TZ_CI.ds_in.Tables["PaymentRun"];
			List<Guid> ids = dtPaymentRun.Rows.Cast<DataRow>().Select(r => (Guid)r["paymentRunID"]).ToList();

			TzDBManager dbManager = new TzDBManager(TZ_CI);
			DataTable dtTransactions = null;
			dbManager.Table = TzTable.Transaction;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.Criteria.Add(TzTransactionFilter.transactionID, TzSQLOperator.In, ids);
			dbManager.Criteria.Add(TzTransactionFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			dbManager.Criteria.Add(TzTransactionFilter.isDeleted, TzSQLOperator.Equal, false);
			ce = dbManager.dbSelect(out dtTransactions);
			if (ce != TzCommandError.OK)
				return ce;
			if (dtTransactions.Rows.Count != ids.Distinct().Count())
				return TzCommandError.UNKNOWNOBJECT;

			foreach (DataRow dr in dtTransactions.Rows)
			{
				DataRow drInput = dtPaymentRun.Rows.Cast<DataRow>().First(r => (Guid)r["paymentRunID"] == (Guid)dr["transactionID"]);
				if (!drInput.IsNull("isConfirmed"))
					dr["isConfirmed"] = drInput["isConfirmed"];
				// das Belegdatum des Kursgewinns/-verlusts wird auf das Datum der Zahlungen gesetzt
				if (dtPaymentRun.Columns.Contains("docDate") && !drInput.IsNull("docDate"))
					dr["docDate"] = drInput["docDate"];
			}

			return SaveModifiedTransactions(TZ_CI, dtTransactions);
		}

		/// <summary>
		/// Schreibt die geänderten Belege mit ihren Buchungen über den Import und schickt PaymentRun (paymentRunID,
		/// isConfirmed) zurück
		/// </summary>
		internal static TzCommandError SaveModifiedTransactions(TzNetClient TZ_CI, DataTable dtTransaction)
		{
			List<Guid> arrTransactionID = dtTransaction.Rows.Cast<DataRow>().Select(dr => (Guid)dr["transactionID"]).ToList();

			TzDBManager dbManager = new TzDBManager(TZ_CI);
			DataTable dtPosting = null;
			dbManager.Table = TzTable.Posting;
			dbManager.SelFlt = dbManager.SelFlt.All;
			dbManager.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.In, arrTransactionID);
			dbManager.Order.Add(TzPostingFilter.postingIndex);
			TzCommandError ce = dbManager.dbSelect(out dtPosting);
			if (ce != TzCommandError.OK)
				return ce;

			using (DataSet ds = new DataSet())
			{
				dtTransaction.TableName = "Transaction";
				dtPosting.TableName = "Posting";
				ds.Tables.Add(dtTransaction);
				ds.Tables.Add(dtPosting);

				TzDataManager dm = new TzDataManager(TZ_CI, true);
				dm.errHandling = TzDataManager.ErrorHandling.Break;
				ce = dm.Import(TzImportKind.Copy, TzFilter.EmptyFilter | TzTable.Transaction, ds);
				if (ce != TzCommandError.OK)
					return ce;
			}

			TzDataTable dtConfirmed = null;
			dbManager.Table = TzTable.Transaction;
			dbManager.SelFlt = dbManager.SelFlt.Empty | TzTransactionFilter.transactionID | TzTransactionFilter.isConfirmed;
			dbManager.Criteria.Add(TzTransactionFilter.transactionID, TzSQLOperator.In, arrTransactionID);
			ce = dbManager.dbSelect(out dtConfirmed);
			if (ce != TzCommandError.OK)
				return ce;

			DataTable dtClientTransactions = new DataTable("PaymentRun");
			dtClientTransactions.Columns.Add("paymentRunID", typeof(Guid));
			dtClientTransactions.Columns.Add("isConfirmed", typeof(bool));
			foreach (TzDataRow dr in dtConfirmed.Rows)
				dtClientTransactions.Rows.Add(dr.Guid, dr[TzTransactionFilter.isConfirmed].BooleanValue);
			TZ_CI.AddOutTable(dtClientTransactions);
			return TzCommandError.OK;
		}
	}
}
