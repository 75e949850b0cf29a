using System;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Zahlungen lesen, aus ihren Aufrufern geschrieben: kein Teil hält diese Handler für dieses Schema (GetPaymentDetail in
	/// SLIB_Booking/SLIB/Transactions/OnPayment.cs liest Tabellen und Spalten einer anderen Fassung). Eine Zahlung
	/// (CMD_PAYMENT_GET, 024 TzClientManager.LoadManualPayment/LoadManualPaymentByPosting) und die Zahlungen eines Zeitraums
	/// (CMD_INVOICE_GET_PAYMENT_INFO, BizBus PaymentQueryMsgHandler mit PaymentMapper; CMD_PAYMENTS_GET mit der Tabelle
	/// "Payment", 024 LoadManualPayments). Eine Zahlung ist ihr Beleg (paymentID = transactionID) mit den Buchungen auf die
	/// Rechnungen (invoiceFID) und ihren Gegenbuchungen, wie OnPayment.SavePayment sie schreibt.
	/// </summary>
	internal partial class OnPayment
	{
		/// <summary>
		/// Eingabe: Transaction [1] (transactionID). Ausgabe, wie 024 sie liest: Payment, Transaction, PaymentRun (BankAccount
		/// eines Laufs) und PaymentDetail je Rechnung (OnPayment.Get), die Rechnungen der Zahlung (Invoice) und die Buchungen
		/// des Belegs (Posting). Gelesen über die ID (die Lizenz prüft die Zahlungen je Rolle und Art); unbekannt: PAYMENT_NOT_FOUND.
		/// </summary>
		internal static TzCommandError bllGetPayment(TzNetClient TZ_CI)
		{
			TzCommandError result = TzDataManager.CheckInputValues(TZ_CI, TzTable.Transaction, 1, TzFilter.EmptyFilter | TzTransactionFilter.transactionID);
			if (result != TzCommandError.OK)
				return result;
			TzDataRow id = new TzDataRow(TZ_CI.GetDataTableIn(TzTable.Transaction).Rows[0]);
			result = Get(TZ_CI, id, TZ_CI.ds_out);
			if (result == TzCommandError.RecordAccessError)
				return TzCommandError.PAYMENT_NOT_FOUND;
			if (result != TzCommandError.OK)
				return result;

			TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.Invoice);
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzInvoiceFrnFilter.partyNum | TzInvoiceFrnFilter.partyName | TzInvoiceFrnFilter.currencyCode;
			dbm.Criteria.Add(TzInvoiceFilter.invoiceID, TzSQLOperator.In,
				TZ_CI.ds_out.Tables["PaymentDetail"].Rows.Cast<DataRow>().Select(r => (Guid)r["invoiceFID"]).ToList());
			if ((result = dbm.dbSelect(out TzDataTable tb_Invoice)) != TzCommandError.OK)
				return result;
			dbm.Table = TzTable.Posting;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.Equal, id.Guid);
			dbm.Order.Add(TzPostingFilter.postingIndex);
			if ((result = dbm.dbSelect(out TzDataTable tb_Posting)) != TzCommandError.OK)
				return result;
			TZ_CI.AddOutTable(tb_Invoice);
			TZ_CI.AddOutTable(tb_Posting);
			return TzCommandError.OK;
		}

		/// <summary>
		/// Eingabe: Payment [1] (personRoleFID: Debitoren oder Kreditoren, sonst beide; withFiscalYear: nur das Geschäftsjahr
		/// der Sitzung; dateFrom/dateUntil: Belegdatum; withPostings). Ausgabe: Payment (mit Konto, Partei, Nummer und Datum
		/// des Belegs) und mit withPostings Posting (die Buchungen der Zahlungen, mit Konto und Rechnungsnummer des Absenders).
		/// </summary>
		internal static TzCommandError GetPayments(TzNetClient TZ_CI)
		{
			TzCommandError result = CheckOnInputValues(TZ_CI.ds_in, "Payment", 1, "personRoleFID", "System.Int32");
			if (result != TzCommandError.OK)
				return result;
			DataRow input = TZ_CI.ds_in.Tables["Payment"].Rows[0];
			bool Flag(string name) => input.Table.Columns.Contains(name) && !input.IsNull(name) && (bool)input[name];

			TzDBManager dbm = new TzDBManager(TZ_CI, TzTable.Payment);
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzPaymentFrnFilter.accountCode | TzPaymentFrnFilter.currencyCode | TzPaymentFrnFilter.partyNum
				| TzPaymentFrnFilter.partyName | TzPaymentFrnFilter.paymentNum | TzPaymentFrnFilter.docDate | TzPaymentFrnFilter.isConfirmed;
			dbm.Criteria.Add(TzPaymentFrnFilter.clientFID, TzSQLOperator.Equal, TZ_CI.ClientID);
			dbm.Criteria.Add(TzPaymentFrnFilter.isDeleted, TzSQLOperator.Equal, false);
			TzPersonRole role = (TzPersonRole)(int)input["personRoleFID"];
			if (role == TzPersonRole.DebtorPerson || role == TzPersonRole.CreditorPerson)
				dbm.Criteria.Add(TzPaymentFilter.personRoleFID, TzSQLOperator.Equal, (int)role);
			if (Flag("withFiscalYear"))
				dbm.Criteria.Add(TzPaymentFrnFilter.fiscalYearFID, TzSQLOperator.Equal, TZ_CI.FiscalYearID);
			if (input.Table.Columns.Contains("dateFrom") && !input.IsNull("dateFrom"))
				dbm.Criteria.Add(TzPaymentFrnFilter.docDate, TzSQLOperator.GreaterOrEqual, input["dateFrom"]);
			if (input.Table.Columns.Contains("dateUntil") && !input.IsNull("dateUntil"))
				dbm.Criteria.Add(TzPaymentFrnFilter.docDate, TzSQLOperator.LessOrEqual, input["dateUntil"]);
			dbm.Order.Add(TzPaymentFrnFilter.docDate);
			if ((result = dbm.dbSelect(out TzDataTable tb_Payment)) != TzCommandError.OK)
				return result;
			TZ_CI.AddOutTable(tb_Payment);

			if (Flag("withPostings"))
			{
				dbm.Table = TzTable.Posting;
				dbm.SelFlt = dbm.SelFlt.All;
				dbm.FrnFlt = dbm.FrnFlt.Empty | TzPostingFrnFilter.accountCode | TzPostingFrnFilter.freeInvoiceNum;
				dbm.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.In,
					tb_Payment.Rows.Cast<TzDataRow>().Select(r => r[TzPaymentFilter.paymentID].GuidValue).ToList());
				dbm.Order.Add(TzPostingFilter.postingIndex);
				if ((result = dbm.dbSelect(out TzDataTable tb_Posting)) != TzCommandError.OK)
					return result;
				TZ_CI.AddOutTable(tb_Posting);
			}
			return TzCommandError.OK;
		}
	}
}
