#region Using directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using IxtaVik;

#endregion

namespace PelvaTor
{
	/// <summary>
	/// Belege, die das Fenster zu gespeicherten Rechnungen vorbereiten lässt (Dialoge nach dem Speichern der
	/// Rechnungsmaske, Menü der Rechnungslisten): Abgrenzung einer Rechnung, periodische Abgrenzung als wiederkehrende
	/// Buchung (der Server bereitet den Beleg vor, das Fenster zeigt ihn als neuen Beleg zum Prüfen und Speichern),
	/// Verrechnung einer Rechnung mit ihrer Gutschrift.
	/// </summary>
	public partial class TzTransactionForm
	{
		#region Accruals

		/// <summary>
		/// Abgrenzung der Rechnung invoiceID: der Server bereitet die Abgrenzungsbuchung vor (CMD_SINGLE_ACCRUAL,
		/// Tabelle Accrual mit invoiceID, date, isUserDate; ohne eigenes Datum bucht er auf das Monatsende des
		/// Rechnungsdatums), die Sammelbuchungsmaske zeigt sie als neuen Beleg über owner.
		/// </summary>
		public bool SingleAccrualDialog(Form owner, Guid invoiceID)
		{
			if (invoiceID == Guid.Empty)
				return false;

			DataTable accrual = new DataTable("Accrual");
			accrual.Columns.Add("invoiceID", typeof(Guid));
			accrual.Columns.Add("date", typeof(DateTime));
			accrual.Columns.Add("isUserDate", typeof(bool));
			accrual.Rows.Add(invoiceID, DateTime.Today, false);

			DataSet ds = PrepareTransaction(TzCommand.CMD_SINGLE_ACCRUAL, accrual);
			if (ds == null)
				return false;
			SetDialogOwner(owner);
			return GetTransaction(TzTransactionEditorType.CompoundTransaction, TzTransactionType.Compound, Guid.Empty, ds,
				FillAction.GuidReset | FillAction.SaveEnabled);
		}

		/// <summary>
		/// Periodische Abgrenzung der Rechnungen invoiceIDs: der Server bereitet eine wiederkehrende Buchung vor
		/// (CMD_PERIODICAL_ACCRUAL, Tabelle Invoice mit invoiceID; recurrentTransactionID: eine bestehende wiederkehrende
		/// Buchung, zu der die Rechnungen kommen, Guid.Empty: eine neue), die Maske der wiederkehrenden Buchung zeigt sie
		/// über owner.
		/// </summary>
		public bool PeriodicalAccrualDialog(Form owner, List<Guid> invoiceIDs, Guid recurrentTransactionID)
		{
			if (invoiceIDs == null || invoiceIDs.Count == 0)
				return false;

			DataTable invoices = new DataTable("Invoice");
			invoices.Columns.Add("invoiceID", typeof(Guid));
			foreach (Guid invoiceID in invoiceIDs)
				invoices.Rows.Add(invoiceID);
			DataTable recurrent = null;
			if (recurrentTransactionID != Guid.Empty)
			{
				recurrent = new DataTable("RecurrentTransaction");
				recurrent.Columns.Add("recurrentTransactionID", typeof(Guid));
				recurrent.Rows.Add(recurrentTransactionID);
			}

			DataSet ds = PrepareTransaction(TzCommand.CMD_PERIODICAL_ACCRUAL, invoices, recurrent);
			if (ds == null)
				return false;
			SetDialogOwner(owner);
			return GetTransaction(TzTransactionEditorType.RecurrentTransaction, TzTransactionType.Compound, Guid.Empty, ds,
				recurrentTransactionID == Guid.Empty ? FillAction.GuidReset | FillAction.SaveEnabled : FillAction.SaveEnabled);
		}

		#endregion
		#region Credit note

		/// <summary>
		/// Verrechnung der Gutschrift noteInvoice mit der Rechnung, zu der sie erstellt wurde (clearInvoiceID; beide
		/// zusammen haben den Saldo null): öffnet eine neue Zahlung der Personenrolle der Gutschrift (Debitor:
		/// Kundenzahlung, sonst Lieferantenzahlung), in der der Benutzer Rechnung und Gutschrift ohne Geldbetrag ausgleicht.
		/// </summary>
		public bool ClearInvoiceByNoteDialog(TzDataRow noteInvoice)
		{
			if (noteInvoice == null || noteInvoice[TzInvoiceFrnFilter.clearInvoiceID].GuidValue == Guid.Empty)
				return false;

			TzTransactionEditorType paymentType = noteInvoice[TzInvoiceFilter.personRoleFID].IntValue == (int)TzPersonRole.Customer
				? TzTransactionEditorType.CustomerPayment : TzTransactionEditorType.SupplierPayment;
			return GetTransaction(paymentType, TzTransactionType.Payment, Guid.Empty, null, FillAction.None);
		}

		#endregion
		#region Helpers

		/// <summary>Sendet command mit den Tabellen tables (null wird übergangen); die Antwort oder null (Fehler gemeldet).</summary>
		private static DataSet PrepareTransaction(TzCommand command, params DataTable[] tables)
		{
			TzClient client = TzClient.Instance;
			if (client == null)
				return null;
			using (TzQuery query = new TzQuery(client, command))
			{
				foreach (DataTable table in tables)
				{
					if (table != null)
						query.DS.Tables.Add(table);
				}
				using (TzQuery answer = client.ProcessQuery(query))
				{
					if (answer.Result != TzCommandError.OK)
					{
						TzClient.ShowQueryMessage(answer);
						return null;
					}
					return answer.DS.Copy();
				}
			}
		}

		/// <summary>Ein Fenster eines anderen Fensters erscheint modal über owner (ohne eigenen Besitzer).</summary>
		private void SetDialogOwner(Form owner)
		{
			if (isSubForm && Owner == null && owner != null && owner != this)
				Owner = owner;
		}

		#endregion
	}
}
