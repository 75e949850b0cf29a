using System;
using System.Data;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Die Buchungen einer Rechnung (CMD_PARTY_GET_INVOICES): 015 TzGridInvoiceDetail (Vorschau "Buchungen der gewählten
	/// Rechnung" der Rechnungslisten, Buchungen der Partei im Parteifenster) sendet die Tabelle "Party" mit invoiceID und
	/// liest die Tabelle "Posting": die Buchungen des Rechnungsbelegs und der Zahlungen auf die Rechnung (invoiceFID), mit
	/// Belegnummer und -datum, Konten, MWST-Code, Kostenstelle, Brutto- und Fremdwährungsbeträgen, nach Beleg geordnet.
	/// Ein älterer Handler ist nirgends erhalten; geschrieben nach den Feldern, die der Client liest.
	/// </summary>
	internal partial class OnInvoice
	{
		internal static TzCommandError GetInvoicePostings(TzNetClient TZ_CI)
		{
			TzCommandError error = CheckOnInputValues(TZ_CI.ds_in, "Party", 1, "invoiceID", "System.Guid");
			if (error != TzCommandError.NoError)
				return error;
			Guid invoiceID = (Guid)TZ_CI.ds_in.Tables["Party"].Rows[0]["invoiceID"];
			// ohne Rechnung: die Rechnungen der Partei (Parteifenster, QuerySBInvoice; OnInvoice.PartyStatistics.cs)
			if (invoiceID == Guid.Empty && TZ_CI.ds_in.Tables["Party"].Columns.Contains("partyID"))
				return GetPartyInvoices(TZ_CI);

			TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.Posting);
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzPostingFrnFilter.DebitGrossAmount | TzPostingFrnFilter.CreditGrossAmount
				| TzPostingFrnFilter.PaymentTransactionType | TzPostingFrnFilter.Number | TzPostingFrnFilter.TransactionDate
				| TzPostingFrnFilter.AccountCode | TzPostingFrnFilter.ContraAccount | TzPostingFrnFilter.VatCode
				| TzPostingFrnFilter.CostCenterCode | TzPostingFrnFilter.ForeignCurrencyCode | TzPostingFrnFilter.CurrencyFID
				| TzPostingFrnFilter.ForeignCurDebitAmount | TzPostingFrnFilter.ForeignCurCreditAmount;
			dbm.Criteria.Add(TzPostingFilter.InvoiceFID, TzSQLOperator.Equal, invoiceID);
			dbm.Order.Add(TzPostingFrnFilter.TransactionDate);
			dbm.Order.Add(TzPostingFilter.TransactionFID);
			dbm.Order.Add(TzPostingFilter.postingIndex);

			DataTable postings;
			error = dbm.dbSelect(out postings);
			if (error != TzCommandError.OK)
				return error;

			TZ_CI.AddOutTable(postings);
			return TzCommandError.OK;
		}
	}
}
