#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Rechnungen im Belegfenster: Öffnen mit Scan und Rechnungsdaten, neue Rechnung zu einer Datei, Gutschrift zu
	/// einer Rechnung, und die Arten, zu denen die Maske wechseln darf.
	/// </summary>
	public partial class TzTransactionForm
	{
		#region Fields

		/// <summary>Arten, zu denen das Fenster nicht wechseln darf (TypesRemove).</summary>
		private readonly List<TzTransactionEditorType> removedTypes = new List<TzTransactionEditorType>();

		/// <summary>Der Zahlungsauftrag, mit dem der nächste Beleg vom Server geladen wird (Guid.Empty: keiner).</summary>
		private Guid paymentOrderID = Guid.Empty;

		#endregion
		#region Properties

		/// <summary>false: die Maske kann ihre Art nicht wechseln (z. B. im Abgleich geöffnete Belege).</summary>
		public bool TypesEnabled { get; set; } = true;

		/// <summary>Die MWST-Optionen der Maske sind wählbar.</summary>
		public bool VatOptionsVisible { get; set; } = true;

		#endregion
		#region Types

		/// <summary>Das Fenster darf nicht zu den Arten types wechseln.</summary>
		public void TypesRemove(params TzTransactionEditorType[] types)
		{
			foreach (TzTransactionEditorType type in types)
			{
				if (!removedTypes.Contains(type))
					removedTypes.Add(type);
			}
		}

		/// <summary>Das Fenster darf zur Art editorType wechseln.</summary>
		public bool IsTypeAllowed(TzTransactionEditorType editorType)
		{
			return TypesEnabled && !removedTypes.Contains(editorType);
		}

		/// <summary>Neuer Beleg der Art eines Menüeintrags (Maske und Belegart des Eintrags).</summary>
		public void NewTransaction(TzTransactionTypeItem item)
		{
			if (item == null)
				return;
			NewTransaction(item.TransactionEditorType, item.TransactionType);
		}

		#endregion
		#region Invoices

		/// <summary>
		/// Zeigt den Beleg id (Guid.Empty: neuer Beleg) in der Maske der Art editorType. insertNewGuid: der Beleg wird
		/// als Kopie mit neuer Guid geöffnet; linkedDocument: die Datei (Scan), die mit dem Beleg verknüpft wird;
		/// scanInvoice: die gelesene Rechnung, aus der invoiceData gefüllt wird; invoiceData: Betrag und Datum der
		/// Rechnung für die Maske.
		/// </summary>
		public TzCommandError GetTransaction(TzTransactionEditorType editorType, TzTransactionType transactionType, Guid id, DataSet ds,
			FillAction action, bool insertNewGuid, string linkedDocument = null, IScanInvoice scanInvoice = null, InvoiceData invoiceData = null)
		{
			if (linkedDocument != null)
				this.linkedDocument = linkedDocument;
			if (insertNewGuid)
				action |= FillAction.GuidReset;
			if (scanInvoice != null)
			{
				if (invoiceData == null)
					invoiceData = new InvoiceData();
				scanInvoice.FillInvoiceData(invoiceData);
			}

			if (!GetTransaction(editorType, transactionType, id, ds, action, true))
				return TzCommandError.FAULT;

			if (invoiceData != null && editor != null)
			{
				decimal? amount = invoiceData.Amount != 0 ? invoiceData.Amount : (decimal?)null;
				editor.SetAmountAndDate(amount, invoiceData.InvoiceDate);
			}
			return TzCommandError.OK;
		}

		/// <summary>
		/// Wie GetTransaction mit Scan und Rechnungsdaten, dazu: saveTransactionCallback wird nach dem Speichern gerufen
		/// (null: der bisherige bleibt); paymentOrderID: der Zahlungsauftrag, aus dem der Beleg geöffnet wird (der Server
		/// lädt den Beleg mit den Zahlungen und Rechnungen des Auftrags; Guid.Empty: keiner); generatedTransaction: der
		/// Beleg wird vom Programm erzeugt, nicht von Hand erfasst.
		/// </summary>
		public TzCommandError GetTransaction(TzTransactionEditorType editorType, TzTransactionType transactionType, Guid id, DataSet ds,
			FillAction action, bool insertNewGuid, string linkedDocument, IScanInvoice scanInvoice, InvoiceData invoiceData,
			Func<TzTransactionForm, TzQuery, bool> saveTransactionCallback, Guid paymentOrderID, bool generatedTransaction = false)
		{
			if (saveTransactionCallback != null)
				SaveTransactionCallback = saveTransactionCallback;
			this.generatedTransaction = generatedTransaction;
			this.paymentOrderID = paymentOrderID;
			try
			{
				return GetTransaction(editorType, transactionType, id, ds, action, insertNewGuid, linkedDocument, scanInvoice, invoiceData);
			}
			finally
			{
				this.paymentOrderID = Guid.Empty;
			}
		}

		/// <summary>
		/// Neue Rechnung (Debitor: Verkauf, sonst Einkauf) zur Datei file (Scan), nach dem laufenden Ereignis;
		/// invoiceData: Rechnungsdaten aus dem Scan.
		/// </summary>
		public void NewInvoiceAsync(string file, IScanInvoice scanInvoice, InvoiceData invoiceData, TzPersonRole personRole,
			DataSet ds, FillAction action)
		{
			TzTransactionEditorType type = InvoiceEditorType((int)personRole);
			ExecuteAction(delegate
			{
				GetTransaction(type, TzTransactionType.Invoice, Guid.Empty, ds, action | FillAction.SaveEnabled, false, file, scanInvoice, invoiceData);
			});
		}

		/// <summary>Gutschrift zur Rechnung invoiceID: die Rechnung wird als neue Gutschrift geöffnet (nach dem laufenden Ereignis).</summary>
		public void CreateCreditNoteAsync(Guid invoiceID)
		{
			ExecuteAction(delegate { CreateCreditNote(invoiceID); });
		}

		/// <summary>Lädt die Rechnung invoiceID und öffnet sie als neue Gutschrift in der Maske ihrer Personenrolle.</summary>
		private bool CreateCreditNote(Guid invoiceID)
		{
			TzClient client = TzClient.Instance;
			if (client == null || invoiceID == Guid.Empty)
				return false;
			DataSet ds;
			using (TzQuery query = new TzQuery(client, TzCommand.GetTransactionByGuid))
			{
				DataTable filterTable = new DataTable("Transaction");
				filterTable.Columns.Add("transactionID", typeof(Guid));
				filterTable.Columns.Add("transactionTypeFID", typeof(Int32));
				filterTable.Rows.Add(invoiceID, (int)TzTransactionType.Invoice);
				query.DS.Tables.Add(filterTable);
				using (TzQuery answer = client.ProcessQuery(query))
				{
					if (answer.Result != TzCommandError.OK)
					{
						TzClient.ShowQueryMessage(answer);
						return false;
					}
					ds = answer.DS.Copy();
				}
			}
			DataTable invoice = ds.Tables["Invoice"];
			if (invoice == null || invoice.Rows.Count == 0 || !invoice.Columns.Contains("personRoleFID"))
				return false;
			TzTransactionEditorType editorType = InvoiceEditorType(Convert.ToInt32(invoice.Rows[0]["personRoleFID"]));
			// die Maske kehrt die Beträge um (CreateCreditNote) und speichert die Gutschrift als neuen Beleg (GuidReset)
			return GetTransaction(editorType, TzTransactionType.Invoice, Guid.Empty, ds,
				FillAction.CreateCreditNote | FillAction.GuidReset | FillAction.SaveEnabled);
		}

		#endregion
	}
}
