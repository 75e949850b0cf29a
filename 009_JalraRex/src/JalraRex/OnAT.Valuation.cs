using System;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Bewertung der Fremdwährungskonten speichern (TzCommand.Valuation, 015 TzFormValuationFCAccounts): die Belege, die die
	/// Maske gerechnet hat (Tabellen Transaction und Posting, wahlweise TransactionLink), werden gespeichert. Aus
	/// bllSaveTransactions von JalraRex/OnAT.2.cs in dieses Schema gebracht: die Belege gehen durch den Import
	/// (TzTransactionManager), die Verbindungen in TransactionLink. Die Warnung für Kursdifferenzen bereits bezahlter Rechnungen
	/// (ValuationSettings.withWarnings, über settledAmount/paymentRate und OnPayment.SavePayment) braucht Spalten eines anderen
	/// Schemas und fehlt hier.
	/// </summary>
	internal partial class OnAT
	{
		/// <summary>
		/// Eingabe: Transaction [1..N] (transactionID, docDate ...), Posting [1..N], TransactionLink [0..N]
		/// (originTransactionFID, linkedTransactionFID). Ausgabe: UserSettings (lastTransactionFID, isLastInsert).
		/// </summary>
		internal static TzCommandError bllSaveValuation(TzNetClient TZ_CI)
		{
			TzCommandError tzError = TzDataManager.CheckInputValues(TZ_CI, TzTable.Transaction, -1, TzFilter.EmptyFilter | TzTransactionFilter.transactionID | TzTransactionFilter.docDate);
			if (tzError != TzCommandError.OK)
				return tzError;
			if (!TZ_CI.ds_in.Tables.Contains("Posting"))
				return TzCommandError.AT_TRANSACTION_HAVE_NO_POSTINGS;

			TzDataTable dt_Transaction = new TzDataTable(TzTable.Transaction, TZ_CI.ds_in);
			TzDataTable dt_Posting = new TzDataTable(TzTable.Posting, TZ_CI.ds_in);
			DataTable dt_TransactionLink = null;
			if (CheckOnOptionalInputValues(TZ_CI.ds_in, "TransactionLink", -1, "originTransactionFID", "System.Guid", "linkedTransactionFID", "System.Guid") == TzCommandError.OK
				&& TZ_CI.ds_in.Tables.Contains("TransactionLink"))
				dt_TransactionLink = TZ_CI.ds_in.Tables["TransactionLink"];

			TzTransactionManager tranMan;
			using (DataSet dsIn = new DataSet())
			{
				dsIn.Tables.Add(dt_Transaction.Export());
				dsIn.Tables.Add(dt_Posting.Export());
				TzDataManager tzDataManager = new TzDataManager(TZ_CI, true);
				tzDataManager.errHandling = TzDataManager.ErrorHandling.Break;
				tzError = tzDataManager.Import(TzImportKind.Copy, TzFilter.EmptyFilter | TzTable.Transaction, dsIn);
				if (tzError != TzCommandError.OK)
					return tzError;
				tranMan = tzDataManager.GetManager(TzTable.Transaction) as TzTransactionManager;
			}

			if (dt_TransactionLink != null)
			{
				foreach (DataRow link in dt_TransactionLink.Rows)
				{
					TzDBManager linkMgr = new TzDBManager(TZ_CI, TzTable.TransactionLink);
					linkMgr.DataRow[TzTransactionLinkFilter.originTransactionFID].Value = link["originTransactionFID"];
					linkMgr.DataRow[TzTransactionLinkFilter.linkedTransactionFID].Value = link["linkedTransactionFID"];
					if ((tzError = linkMgr.dbInsert()) != TzCommandError.OK)
						return tzError;
				}
			}

			DataTable dtLastUserTransaction = new DataTable("UserSettings");
			dtLastUserTransaction.Columns.Add("previousTransactionFID", typeof(Guid));
			dtLastUserTransaction.Columns.Add("lastTransactionFID", typeof(Guid));
			dtLastUserTransaction.Columns.Add("isLastInsert", typeof(bool));
			dtLastUserTransaction.Rows.Add(Guid.Empty, tranMan.lastTransactionID, tranMan.isLastInsert);
			TZ_CI.AddOutTable(dtLastUserTransaction);
			return TzCommandError.OK;
		}
	}
}
