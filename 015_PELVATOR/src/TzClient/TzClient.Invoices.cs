#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Was die Rechnungsmaske und die Rechnungslisten vom Client brauchen: Meldungen über gespeicherte und gelöschte
	/// Rechnungen, den Zwischenspeicher der Zusatzdaten der Belegmasken (Zahlungsbedingungen, Benutzer, Parteien) und
	/// das Löschen von Belegen über ihre IDs.
	/// </summary>
	public partial class TzClient
	{
		#region Fields

		/// <summary>Namen der Zusatztabellen, die der Server nur auf Wunsch (withAdditionalData) mitschickt.</summary>
		private static readonly string[] additionalDataTables = { "PayTerm", "UserAccount", "Party", "Customers", "Suppliers" };

		private readonly Dictionary<TzTransactionEditorType, TzTransactionCache> transactionCaches = new Dictionary<TzTransactionEditorType, TzTransactionCache>();
		private int transactionCachesClientID = -1;

		#endregion
		#region Events

		/// <summary>Rechnung gespeichert (CMD_INVOICE_SAVE): die Rechnungslisten lesen neu.</summary>
		public event QueryEventHandler OnSaveInvoice;
		/// <summary>Rechnung gelöscht (CMD_INVOICE_DELETE).</summary>
		public event QueryEventHandler OnDeleteInvoice;

		/// <summary>Gibt die Antworten auf das Speichern und Löschen von Rechnungen an OnSaveInvoice/OnDeleteInvoice (aus GenerateEvents).</summary>
		partial void GenerateInvoiceEvents(TzQuery query)

		{
			QueryEventHandler handler = null;
			switch (query.Cmd)
			{
				case TzCommand.CMD_INVOICE_SAVE:	handler = OnSaveInvoice; break;
				case TzCommand.CMD_INVOICE_DELETE:	handler = OnDeleteInvoice; break;
			}
			if (handler != null)
				handler(query);
		}

		#endregion
		#region Properties

		/// <summary>Das Buchungsfenster des Clients (null vor der Anmeldung).</summary>
		public static TzTransactionForm TransactionForm
		{
			get { return instance != null ? instance.FormTransaction : null; }
		}

		#endregion
		#region Cache of the transaction editors

		/// <summary>
		/// Der Zwischenspeicher der Maske editorType (Rechnungen, Zahlungen, übrige Belege). isNeedData sagt, ob die
		/// Anfrage an den Server die Zusatzdaten (withAdditionalData) noch braucht.
		/// </summary>
		public TzTransactionCache GetCache(TzTransactionEditorType editorType)
		{
			// Die Zusatzdaten gelten nur für den Mandanten, für den sie gelesen wurden
			int clientID = Client != null ? Client.ID : -1;
			if (clientID != transactionCachesClientID)
			{
				foreach (TzTransactionCache old in transactionCaches.Values)
					old.Dispose();
				transactionCaches.Clear();
				transactionCachesClientID = clientID;
			}
			TzTransactionCache cache;
			if (!transactionCaches.TryGetValue(editorType, out cache))
			{
				switch (editorType)
				{
					case TzTransactionEditorType.SalesInvoice:
					case TzTransactionEditorType.PurchaseInvoice:
					case TzTransactionEditorType.DebitNote:
					case TzTransactionEditorType.CreditNote:
					case TzTransactionEditorType.DebtorPrepayment:
					case TzTransactionEditorType.CreditorPrepayment:
						cache = new TzInvoiceCache();
						break;
					case TzTransactionEditorType.DebtorPayment:
					case TzTransactionEditorType.CreditorPayment:
					case TzTransactionEditorType.DebtorPaymentRun:
					case TzTransactionEditorType.CreditorPaymentRun:
					case TzTransactionEditorType.PaymentESR:
						cache = new TzManualPaymentCache();
						break;
					default:
						cache = new TzTransactionCache();
						break;
				}
				cache.Clear();
				transactionCaches[editorType] = cache;
			}
			return cache;
		}

		/// <summary>
		/// Übernimmt die Zusatzdaten einer Serverantwort (Zahlungsbedingungen, Benutzer, Parteien) in den Zwischenspeicher
		/// der Maske; danach fragen die Masken sie nicht mehr an (isNeedData false).
		/// </summary>
		public TzTransactionCache UpdateCache(TzTransactionEditorType editorType, DataSet ds)
		{
			TzTransactionCache cache = GetCache(editorType);
			if (ds == null)
				return cache;
			bool received = false;
			foreach (string name in additionalDataTables)
			{
				DataTable table = ds.Tables[name];
				if (table == null)
					continue;
				if (cache.DS.Tables.Contains(name))
					cache.DS.Tables.Remove(name);
				cache.DS.Tables.Add(table.Copy());
				received = true;
			}
			if (received)
				cache.isNeedData = false;
			return cache;
		}


		#endregion
		#region Delete

		/// <summary>Löscht die Belege mit den IDs (CMD über TzClientManager, mit Rückfrage bei Warnungen).</summary>
		public TzCommandError DeleteTransactions(List<Guid> transactionIDs)
		{
			return DeleteTransactions(transactionIDs, null);
		}

		#endregion
	}
}
