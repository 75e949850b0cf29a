#region Using directives

using System;
using System.Data;
using IxtaVik;
using TelbeNix;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Dokumente im DMS im Belegfenster: neue Buchung zu einem Dokument des DMS (es wird nach dem Speichern mit ihr
	/// verknüpft) und Verknüpfen eines Dokuments mit dem gezeigten Beleg (CMD_FILE_MANAGER_SAVE_TRANSACTION_FILE mit den
	/// Datei-Einstellungen des Dokuments; der Server setzt seine Indexfelder und hasDMSdoc).
	/// </summary>
	public partial class TzTransactionForm
	{
		/// <summary>Das Dokument im DMS, das nach dem Speichern mit dem neuen Beleg verknüpft wird (null: keines).</summary>
		private IDMSFileSettings linkedDMSDocument;

		/// <summary>
		/// Neue einfache Buchung, nach dem laufenden Ereignis; file: Datei (Scan), die mit dem Beleg verknüpft wird;
		/// dmsDocument: Dokument im DMS, das nach dem Speichern mit dem Beleg verknüpft wird; ds: Belegdaten.
		/// </summary>
		public void NewSimpleTransactionAsync(string file, IDMSFileSettings dmsDocument, DataSet ds, FillAction action)
		{
			ExecuteAction(delegate
			{
				if (GetTransaction(TzTransactionEditorType.SimpleTransaction, TzTransactionType.Simple, Guid.Empty, ds,
					action | FillAction.SaveEnabled, false, file) == TzCommandError.OK)
					linkedDMSDocument = dmsDocument;
			});
		}

		/// <summary>Verknüpft das Dokument im DMS mit dem gezeigten (gespeicherten) Beleg.</summary>
		public bool LinkDMSDocument(IDMSFileSettings dmsDocument)
		{
			if (editor == null || dmsDocument == null)
				return false;
			return LinkDMSDocument(editor.Transaction[TzTransactionFilter.guid].GuidValue, dmsDocument);
		}

		// nach dem Speichern: das Dokument im DMS, zu dem der Beleg erfasst wurde, mit ihm verknüpfen
		private void LinkSavedDMSDocument(TzQuery answer)
		{
			IDMSFileSettings dmsDocument = linkedDMSDocument;
			linkedDMSDocument = null;
			DataTable table = answer.DS.Tables["Transaction"];
			if (dmsDocument != null && table != null && table.Rows.Count > 0 && table.Columns.Contains("transactionID"))
				LinkDMSDocument((Guid)table.Rows[0]["transactionID"], dmsDocument);
		}

		private bool LinkDMSDocument(Guid transactionID, IDMSFileSettings dmsDocument)
		{
			TzClient client = TzClient.Instance;
			if (client == null || transactionID == Guid.Empty)
				return false;
			using (TzQuery query = new TzQuery(client, TzCommand.CMD_FILE_MANAGER_SAVE_TRANSACTION_FILE))
			{
				DataTable table = query.DS.Tables.Add("Transaction");
				table.Columns.Add("transactionID", typeof(Guid));
				table.Columns.Add("invoiceID", typeof(Guid));
				table.Columns.Add("withReplace", typeof(bool));
				table.Columns.Add("fileSettings", typeof(string));
				table.Rows.Add(transactionID, Guid.Empty, false, RenvaVex.Settings.Serialize(dmsDocument));
				using (TzQuery answer = client.ProcessQuery(query))
				{
					if (answer.Result != TzCommandError.OK)
					{
						TzClient.ShowQueryMessage(answer);
						return false;
					}
				}
			}
			return true;
		}
	}
}
