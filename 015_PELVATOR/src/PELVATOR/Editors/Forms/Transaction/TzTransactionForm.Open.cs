#region Using directives

using System;
using System.Data;
using System.Windows.Forms;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Öffnen von Belegen aus den Seiten und Listen: neuer Beleg einer Art, Rechnung einer Zeile, Kopie eines Belegs,
	/// Vorlagen bearbeiten und die Default-Texte (Joker) der Maske.
	/// </summary>
	public partial class TzTransactionForm
	{
		/// <summary>Neuer Beleg in der Maske der Art editorType.</summary>
		public bool GetTransaction(TzTransactionEditorType editorType, TzTransactionType transactionType)
		{
			return GetTransaction(editorType, transactionType, Guid.Empty);
		}

		/// <summary>
		/// Öffnet den Beleg id in der Maske der Art editorType und wählt darin die Buchungszeile posting (eine Zeile einer
		/// Buchungsliste, z. B. des Kostenstellen-Auszugs).
		/// </summary>
		public bool GetTransaction<TRow>(TzTransactionEditorType editorType, TzTransactionType transactionType, Guid id, TRow posting, FillAction action)
			where TRow : TzDataRow
		{
			PostingID = posting == null ? Guid.Empty : posting.Guid;
			return GetTransaction(editorType, transactionType, id, null, action);
		}

		/// <summary>Öffnet die Rechnung einer Liste: Verkauf (Debitor) oder Einkauf (Kreditor) nach ihrer Personenrolle.</summary>
		public bool GetInvoice(TzInvoiceDataRow invoice)
		{
			if (invoice == null)
				return false;
			return GetTransaction(InvoiceEditorType(invoice[TzInvoiceFilter.personRoleFID].IntValue), TzTransactionType.Invoice, invoice.Guid);
		}

		/// <summary>
		/// Öffnet eine Kopie des Belegs id als neuen Beleg: Daten vom Server, ohne Schlüssel und Belegnummer des Originals
		/// (die Maske vergibt beim Speichern neue). false: der Beleg wurde nicht gefunden oder hat keine Maske hier.
		/// </summary>
		public bool CloneTransaction(Guid id, TzTransactionType transactionType)
		{
			TzClient client = TzClient.Instance;
			if (client == null || id == Guid.Empty)
				return false;
			DataSet ds;
			using (TzQuery query = new TzQuery(client, TzCommand.GetTransactionByGuid))
			{
				DataTable filterTable = new DataTable("Transaction");
				filterTable.Columns.Add("transactionID", typeof(Guid));
				filterTable.Columns.Add("transactionTypeFID", typeof(Int32));
				filterTable.Rows.Add(id, (int)transactionType);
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
			TzTransactionEditorType editorType;
			switch (transactionType)
			{
				case TzTransactionType.Simple:
					editorType = TzTransactionEditorType.SimpleTransaction;
					break;
				case TzTransactionType.Compound:
					editorType = TzTransactionEditorType.CompoundTransaction;
					break;
				case TzTransactionType.Invoice:
					DataTable invoice = ds.Tables["Invoice"];
					if (invoice == null || invoice.Rows.Count == 0 || !invoice.Columns.Contains("personRoleFID"))
						return false;
					editorType = InvoiceEditorType(Convert.ToInt32(invoice.Rows[0]["personRoleFID"]));
					break;
				default:
					return false;
			}
			// die Kopie ist ein neuer Beleg: Schlüssel leer, Belegnummer vom Nummernkreis
			DataTable transaction = ds.Tables["Transaction"];
			if (transaction != null)
			{
				foreach (DataRow row in transaction.Rows)
				{
					if (transaction.Columns.Contains("transactionID"))
						row["transactionID"] = Guid.Empty;
					if (transaction.Columns.Contains("docNum"))
						row["docNum"] = -1;
				}
			}
			DataTable postings = ds.Tables["Posting"];
			if (postings != null)
			{
				foreach (DataRow row in postings.Rows)
				{
					if (postings.Columns.Contains("postingID"))
						row["postingID"] = Guid.Empty;
					if (postings.Columns.Contains("transactionFID"))
						row["transactionFID"] = Guid.Empty;
				}
			}
			// GuidReset: die Maske leert auch die Schlüssel der Rechnung und ihrer Buchungen (OnResetGuid)
			return GetTransaction(editorType, transactionType, Guid.Empty, ds, FillAction.GuidReset | FillAction.SaveEnabled);
		}

		/// <summary>Bearbeiten der Buchungsvorlagen (Vorlagen der gezeigten Maske).</summary>
		public void EditTransactionTemplates()
		{
			TemplateManager.EditTemplates();
		}

		/// <summary>Die Default-Texte mit Jokern des Mandanten für den Bereich der Maske (CMD_JOKERS_GET).</summary>
		public void ShowFormJokers()
		{
			TzClient client = TzClient.Instance;
			if (client == null)
				return;
			using (TzQuery query = new TzQuery(client, TzCommand.CheckJoker))
			using (TzQuery answer = client.ProcessQuery(query))
			{
				if (answer.Result != TzCommandError.OK)
				{
					TzClient.ShowQueryMessage(answer);
					return;
				}
				using (TzFormJoker form = new TzFormJoker())
				{
					form.FillData(answer.DS, JokerFormType(editorType));
					form.ShowDialog(this);
				}
			}
		}

		/// <summary>Maske einer Rechnung nach der Personenrolle (2: Debitor, sonst Kreditor).</summary>
		private static TzTransactionEditorType InvoiceEditorType(int personRoleFID)
		{
			return personRoleFID == (int)TzPersonRole.DebtorPerson ? TzTransactionEditorType.SalesInvoice : TzTransactionEditorType.PurchaseInvoice;
		}

		/// <summary>Bereich der Default-Texte einer Maske.</summary>
		private static TzJokerFormType JokerFormType(TzTransactionEditorType editorType)
		{
			switch (editorType)
			{
				case TzTransactionEditorType.SalesInvoice:
				case TzTransactionEditorType.PurchaseInvoice:
					return TzJokerFormType.Invoice;
				case TzTransactionEditorType.DebtorPrepayment:
				case TzTransactionEditorType.CreditorPrepayment:
					return TzJokerFormType.PrePayment;
				case TzTransactionEditorType.DebtorPayment:
				case TzTransactionEditorType.CreditorPayment:
					return TzJokerFormType.Payment;
				case TzTransactionEditorType.DebtorPaymentRun:
				case TzTransactionEditorType.CreditorPaymentRun:
					return TzJokerFormType.PaymentRun;
				case TzTransactionEditorType.PaymentESR:
					return TzJokerFormType.ESR;
				case TzTransactionEditorType.RecurrentTransaction:
					return TzJokerFormType.Recurrent;
				default:
					return TzJokerFormType.NONE;
			}
		}
	}
}
