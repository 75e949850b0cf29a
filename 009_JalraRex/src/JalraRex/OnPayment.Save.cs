using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IxtaVik;

namespace JalraRex
{
	/// <summary>
	/// Zahlung speichern und lesen (CMD_MANUAL_PAYMENT_SAVE, 015 TzFormReconcilationPaymentRun/SaveReconciliationPayment;
	/// IPaymentRepository der camt-Verarbeitung). SavePayment aus Obbenix_Business_Class/OnPayment.cs, der Teil, den die
	/// Zahlung aus dem Auszug braucht, in dieses Schema gebracht: ohne Tabelle PaymentDetail; eine Zahlung ist ihr Beleg
	/// (paymentID = transactionID = paymentRunID) mit je einer Buchung auf dem Konto der Rechnung (Konto ihres Zahlungswegs,
	/// mit invoiceFID) gegen das Geldkonto (Konto des Bankkontos des Laufs bzw. accountFID der Zahlung), das Skonto- und
	/// das Abschreibungskonto. Beleg und Buchungen schreibt der Import (wie CMD_TRANSACTION_SAVE); eine bestehende Zahlung
	/// gleicher ID wird ersetzt. Die Gebühr (fee) und die Vier-Augen-/Instant-Prüfungen des anderen Schemas fehlen hier.
	/// </summary>
	internal partial class OnPayment
	{
		/// <summary>
		/// Eingabe: Transaction [1] (transactionID, docDate, isConfirmed, rawId), Payment [1] (personRoleFID,
		/// paymentTransactionTypeFID, accountFID oder PaymentRun [1] mit bankAccountFID; discountAccountFID/writeOffAccountFID),
		/// PaymentDetail [1..N] (invoiceFID, toPay, toPayKC, discount, writeOff, paymentRate), BankLink [0..N] (entryID).
		/// Ausgabe: Transaction, Posting und Payment der gespeicherten Zahlung.
		/// </summary>
		internal static TzCommandError SavePayment(DataSet ds_in, DataSet ds_out, TzNetClient TZ_CI)
		{
			TzCommandError result = CheckOnInputValues(ds_in, "Transaction", 1, new object[] { "docDate", "System.DateTime" });
			if (result != TzCommandError.OK)
				return result;
			result = CheckOnInputValues(ds_in, "Payment", 1, new object[] { "personRoleFID", "System.Int32" });
			if (result != TzCommandError.OK)
				return result;
			result = CheckOnInputValues(ds_in, "PaymentDetail", -1, new object[] { "invoiceFID", "System.Guid" });
			if (result != TzCommandError.OK)
				return result;

			DataRow drTransactionIn = ds_in.Tables["Transaction"].Rows[0];
			DataRow drPaymentIn = ds_in.Tables["Payment"].Rows[0];
			Guid paymentFID = drTransactionIn.Table.Columns.Contains("transactionID") && !drTransactionIn.IsNull("transactionID")
				? (Guid)drTransactionIn["transactionID"] : Guid.Empty;
			if (paymentFID == Guid.Empty)
				paymentFID = Guid.NewGuid();
			DateTime docDate = ((DateTime)drTransactionIn["docDate"]).Date;
			TzPersonRole personRoleFID = (TzPersonRole)(int)drPaymentIn["personRoleFID"];
			bool isDebtor = personRoleFID == TzPersonRole.PPRole_Debtor;

			TzDBManager DBMngr_AT = new TzDBManager((IDBInfo)TZ_CI, false);

			// Geldkonto: Konto des Bankkontos (Zahlungslauf) bzw. der Zahlung (manuell)
			DataTable tb_PaymentRunIn = ds_in.Tables["PaymentRun"];
			int bankAccountFID = tb_PaymentRunIn != null && tb_PaymentRunIn.Rows.Count > 0 && tb_PaymentRunIn.Columns.Contains("bankAccountFID")
				? Convert.ToInt32(tb_PaymentRunIn.Rows[0]["bankAccountFID"]) : -1;
			int accountFID = drPaymentIn.Table.Columns.Contains("accountFID") && !drPaymentIn.IsNull("accountFID") ? (int)drPaymentIn["accountFID"] : -1;
			if (bankAccountFID != -1)
			{
				DBMngr_AT.Table = TzTable.BankAccount;
				DBMngr_AT.SelFlt = DBMngr_AT.SelFlt.Empty | TzBankAccountFilter.accountFID;
				DBMngr_AT.Criteria.Add(TzBankAccountFilter.BankAccountID, TzSQLOperator.EqualTo, bankAccountFID);
				result = DBMngr_AT.dbSelect(out TzDataTable tb_BankAccount);
				if (result != TzCommandError.OK)
					return result;
				if (tb_BankAccount.Rows.Count == 0)
					return TzCommandError.RecordAccessError;
				accountFID = tb_BankAccount.Rows[0][TzBankAccountFilter.accountFID].IntValue;
			}
			if (accountFID == -1)
				return TzCommandError.Error;
			int discountAccountFID = drPaymentIn.Table.Columns.Contains("discountAccountFID") && !drPaymentIn.IsNull("discountAccountFID") ? (int)drPaymentIn["discountAccountFID"] : -1;
			int writeOffAccountFID = drPaymentIn.Table.Columns.Contains("writeOffAccountFID") && !drPaymentIn.IsNull("writeOffAccountFID") ? (int)drPaymentIn["writeOffAccountFID"] : -1;
			if (discountAccountFID == -1 || writeOffAccountFID == -1)
			{
				// sonst die Vorgabekonten des Mandanten
				DBMngr_AT.Table = TzTable.IsDefault;
				DBMngr_AT.SelFlt = DBMngr_AT.SelFlt.Empty
					| TzIsDefaultFilter.defaultDiscDebitor | TzIsDefaultFilter.defaultDiscCreditor
					| TzIsDefaultFilter.defaultWriteOffDebitor | TzIsDefaultFilter.defaultWriteOffCreditor;
				DBMngr_AT.Criteria.Add(TzIsDefaultFilter.clientFID, TzSQLOperator.EqualTo, TZ_CI.ClientID);
				result = DBMngr_AT.dbSelect(out TzDataTable tb_Default);
				if (result != TzCommandError.OK)
					return result;
				if (tb_Default.Rows.Count > 0)
				{
					TzDataRow drDefault = tb_Default.Rows[0];
					if (discountAccountFID == -1)
						discountAccountFID = drDefault[isDebtor ? TzIsDefaultFilter.defaultDiscDebitor : TzIsDefaultFilter.defaultDiscCreditor].IntValue;
					if (writeOffAccountFID == -1)
						writeOffAccountFID = drDefault[isDebtor ? TzIsDefaultFilter.defaultWriteOffDebitor : TzIsDefaultFilter.defaultWriteOffCreditor].IntValue;
				}
			}

			// Buchungen: je Rechnung Zahlung, Skonto und Abschreibung gegen das Konto ihres Zahlungswegs
			TzDataTable tb_Posting = new TzDataTable(TzTable.Posting);
			var invoiceIds = new List<Guid>();
			decimal amount = 0, fcAmount = 0;
			int partyFID = -1;
			foreach (DataRow drDetail in ds_in.Tables["PaymentDetail"].Rows)
			{
				TzDataRow detail = new TzDataRow(TzTable.PaymentDetail, drDetail);
				Guid invoiceFID = detail[TzPaymentDetailFilter.invoiceFID].GuidValue;
				if (invoiceFID == Guid.Empty)
					continue;

				DBMngr_AT.Table = TzTable.Invoice;
				DBMngr_AT.SelFlt = DBMngr_AT.SelFlt.Empty | TzInvoiceFilter.payMethodFID | TzInvoiceFilter.partyFID;
				DBMngr_AT.Criteria.Add(TzInvoiceFilter.InvoiceFID, TzSQLOperator.EqualTo, invoiceFID);
				result = DBMngr_AT.dbSelect(out TzDataTable tb_Invoice);
				if (result != TzCommandError.OK)
					return result;
				if (tb_Invoice.Rows.Count == 0)
					return TzCommandError.RecordAccessError;
				partyFID = tb_Invoice.Rows[0][TzInvoiceFilter.partyFID].IntValue;

				DBMngr_AT.Table = TzTable.PayMethod;
				DBMngr_AT.SelFlt = DBMngr_AT.SelFlt.Empty | TzPayMethodFilter.AccountFID;
				DBMngr_AT.Criteria.Add(TzPayMethodFilter.PayMethodID, TzSQLOperator.EqualTo, tb_Invoice.Rows[0][TzInvoiceFilter.payMethodFID].IntValue);
				result = DBMngr_AT.dbSelect(out TzDataTable tb_PayMethod);
				if (result != TzCommandError.OK)
					return result;
				if (tb_PayMethod.Rows.Count == 0)
					return TzCommandError.RecordAccessError;
				int invoiceAccountFID = tb_PayMethod.Rows[0][TzPayMethodFilter.AccountFID].IntValue;

				decimal rate = detail[TzPaymentDetailFilter.paymentRate].DecimalValue;
				if (rate == 0)
					rate = 1;
				decimal toPay = detail[TzPaymentDetailFilter.toPay].DecimalValue;
				decimal toPayKC = detail[TzPaymentDetailFilter.toPayKC].DecimalValue;
				amount += toPayKC;
				fcAmount += toPay;
				string text = detail[TzPaymentDetailFilter.text].StringTrimValue;
				AddPaymentPosting(tb_Posting, paymentFID, invoiceFID, invoiceAccountFID, accountFID, toPayKC, toPay, isDebtor, text, TzPostingType.Payment);
				decimal discount = detail[TzPaymentDetailFilter.discount].DecimalValue;
				if (discount != 0 && discountAccountFID != -1)
					AddPaymentPosting(tb_Posting, paymentFID, invoiceFID, invoiceAccountFID, discountAccountFID, Math.Round(discount * rate, 2), discount, isDebtor, text, TzPostingType.Discount);
				decimal writeOff = detail[TzPaymentDetailFilter.writeOff].DecimalValue;
				if (writeOff != 0 && writeOffAccountFID != -1)
					AddPaymentPosting(tb_Posting, paymentFID, invoiceFID, invoiceAccountFID, writeOffAccountFID, Math.Round(writeOff * rate, 2), writeOff, isDebtor, text, TzPostingType.WriteOff);
				invoiceIds.Add(invoiceFID);
			}
			if (tb_Posting.Rows.Count == 0)
				return TzCommandError.BankPaymentMissingInvoices;

			// Beleg der Zahlung (ersetzt einen bestehenden gleicher ID mit seinen Buchungen)
			TzDataRow drTransaction = new TzDataRow(TzTable.Transaction);
			drTransaction.Guid = paymentFID;
			drTransaction[TzTransactionFilter.docDate].Value = docDate;
			drTransaction[TzTransactionFilter.transactionTypeFID].Value = (int)TzTransactionType.Payment;
			drTransaction[TzTransactionFilter.isConfirmed].Value = drTransactionIn.Table.Columns.Contains("isConfirmed") && !drTransactionIn.IsNull("isConfirmed") && (bool)drTransactionIn["isConfirmed"];
			if (drTransactionIn.Table.Columns.Contains("rawId") && !drTransactionIn.IsNull("rawId"))
				drTransaction[TzTransactionFilter.rawId].Value = drTransactionIn["rawId"];
			using (DataSet ds = new DataSet("DS"))
			{
				ds.Tables.Add(drTransaction.ExportToDataTable());
				ds.Tables.Add(tb_Posting.Export());
				TzDataManager man = new TzDataManager(TZ_CI, true);
				man.errHandling = TzDataManager.ErrorHandling.Break;
				result = man.Import(TzImportKind.Copy, TzFilter.EmptyFilter | TzTable.Transaction, ds);
				if (result != TzCommandError.OK)
					return result;
			}

			// Zahlung, Lauf und Verknüpfung zum Auszug
			result = DeletePaymentByID(TZ_CI, paymentFID, true);
			if (result != TzCommandError.OK)
				return result;
			TzDBManager dbPayment = new TzDBManager(TZ_CI, TzTable.Payment);
			dbPayment.DataRow[TzPaymentFilter.paymentID].Value = paymentFID;
			dbPayment.DataRow[TzPaymentFilter.accountFID].Value = accountFID;
			dbPayment.DataRow[TzPaymentFilter.personRoleFID].Value = (int)personRoleFID;
			dbPayment.DataRow[TzPaymentFilter.partyFID].Value = drPaymentIn.Table.Columns.Contains("partyFID") && !drPaymentIn.IsNull("partyFID") ? (int)drPaymentIn["partyFID"] : partyFID;
			dbPayment.DataRow[TzPaymentFilter.paymentTransactionTypeFID].Value = drPaymentIn.Table.Columns.Contains("paymentTransactionTypeFID") && !drPaymentIn.IsNull("paymentTransactionTypeFID")
				? (int)drPaymentIn["paymentTransactionTypeFID"] : (int)(bankAccountFID != -1 ? TzPaymentTransactionType.PaymentRun : TzPaymentTransactionType.Payment);
			dbPayment.DataRow[TzPaymentFilter.text].Value = drPaymentIn.Table.Columns.Contains("text") ? drPaymentIn["text"].ToString().Trim() : string.Empty;
			dbPayment.DataRow[TzPaymentFilter.amount].Value = amount;
			dbPayment.DataRow[TzPaymentFilter.fcAmount].Value = fcAmount;
			dbPayment.DataRow[TzPaymentFilter.paymentRate].Value = fcAmount != 0 ? Math.Round(amount / fcAmount, 6) : 1m;
			if ((result = dbPayment.dbInsertWithID()) != TzCommandError.OK)
				return result;
			if (bankAccountFID != -1)
			{
				TzDBManager dbRun = new TzDBManager(TZ_CI, TzTable.PaymentRun);
				dbRun.DataRow[TzPaymentRunFilter.paymentRunID].Value = paymentFID;
				dbRun.DataRow[TzPaymentRunFilter.bankAccountFID].Value = bankAccountFID;
				dbRun.DataRow[TzPaymentRunFilter.valueDate].Value = tb_PaymentRunIn.Columns.Contains("valueDate") && !tb_PaymentRunIn.Rows[0].IsNull("valueDate")
					? tb_PaymentRunIn.Rows[0]["valueDate"] : docDate;
				if ((result = dbRun.dbInsertWithID()) != TzCommandError.OK)
					return result;
			}
			if (ds_in.Tables.Contains("BankLink"))
			{
				foreach (DataRow link in ds_in.Tables["BankLink"].Rows)
				{
					TzDBManager linkMgr = new TzDBManager(TZ_CI, TzTable.BankLink);
					linkMgr.DataRow[TzBankLinkFilter.transactionFID].Value = paymentFID;
					linkMgr.DataRow[TzBankLinkFilter.entryID].Value = link["entryID"];
					if ((result = linkMgr.dbInsert()) != TzCommandError.OK)
						return result;
				}
			}

			result = UpdateInvoicesInfo(TZ_CI, invoiceIds.Distinct().ToList());
			if (result != TzCommandError.OK)
				return result;

			// Beleg, Buchungen und Zahlung zurück
			DBMngr_AT.Table = TzTable.Transaction;
			DBMngr_AT.SelFlt = DBMngr_AT.SelFlt.All;
			DBMngr_AT.Criteria.Add(TzTransactionFilter.transactionID, TzSQLOperator.EqualTo, paymentFID);
			if ((result = DBMngr_AT.dbSelect(out TzDataTable tb_TransactionOut)) != TzCommandError.OK)
				return result;
			DBMngr_AT.Table = TzTable.Posting;
			DBMngr_AT.SelFlt = DBMngr_AT.SelFlt.All;
			DBMngr_AT.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.EqualTo, paymentFID);
			DBMngr_AT.Order.Add(TzPostingFilter.postingIndex);
			if ((result = DBMngr_AT.dbSelect(out TzDataTable tb_PostingOut)) != TzCommandError.OK)
				return result;
			DBMngr_AT.Table = TzTable.Payment;
			DBMngr_AT.SelFlt = DBMngr_AT.SelFlt.All;
			DBMngr_AT.Criteria.Add(TzPaymentFilter.paymentID, TzSQLOperator.EqualTo, paymentFID);
			if ((result = DBMngr_AT.dbSelect(out TzDataTable tb_PaymentOut)) != TzCommandError.OK)
				return result;
			ds_out.Tables.Add(tb_TransactionOut.Export());
			ds_out.Tables.Add(tb_PostingOut.Export());
			ds_out.Tables.Add(tb_PaymentOut.Export());
			return TzCommandError.OK;
		}

		// zwei Buchungen: auf dem Konto der Rechnung (mit invoiceFID) und das Gegenkonto; Debitor: Geld an Rechnung; die Art
		// (Zahlung, Skonto, Abschreibung) trennt sie beim Lesen (Get)
		private static void AddPaymentPosting(TzDataTable tb_Posting, Guid paymentFID, Guid invoiceFID, int invoiceAccountFID, int contraAccountFID,
			decimal amount, decimal fcAmount, bool isDebtor, string text, TzPostingType postingType)
		{
			for (int i = 0; i < 2; i++)
			{
				bool onInvoice = i == 0;
				TzDataRow row = tb_Posting.NewRow();
				row.Guid = Guid.NewGuid();
				row[TzPostingFilter.transactionFID].Value = paymentFID;
				row[TzPostingFilter.accountFID].Value = onInvoice ? invoiceAccountFID : contraAccountFID;
				row[TzPostingFilter.contraAccountFID].Value = onInvoice ? contraAccountFID : invoiceAccountFID;
				if (onInvoice)
					row[TzPostingFilter.invoiceFID].Value = invoiceFID;
				row[TzPostingFilter.amount].Value = amount;
				row[TzPostingFilter.fcAmount].Value = fcAmount;
				row[TzPostingFilter.exchangeRate].Value = fcAmount != 0 ? Math.Round(amount / fcAmount, 6) : 1m;
				row[TzPostingFilter.isDebit].Value = onInvoice != isDebtor;
				row[TzPostingFilter.text].Value = text;
				row[TzPostingFilter.postingTypeFID].Value = (int)postingType;
				row[TzPostingFilter.postingIndex].Value = tb_Posting.Rows.Count + 1;
				tb_Posting.Rows.Add(row);
			}
		}

		/// <summary>
		/// Eine Zahlung lesen (IPaymentRepository.Get): Payment (mit Konto, Währung, Partei wie GetPayments und der Zahl ihrer Rechnungen,
		/// die 024 Payment liest), Transaction, PaymentRun und BankAccount
		/// (Konto und Währung) des Laufs, PaymentDetail aus den Buchungen der Zahlung auf Rechnungen.
		/// </summary>
		internal static TzCommandError Get(TzNetClient TZ_CI, TzDataRow id, DataSet ds_out)
		{
			TzDBManager dbm = new TzDBManager((IDBInfo)TZ_CI, false);
			dbm.Table = TzTable.Payment;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.FrnFlt = dbm.FrnFlt.Empty | TzPaymentFrnFilter.accountCode | TzPaymentFrnFilter.currencyCode | TzPaymentFrnFilter.partyNum
				| TzPaymentFrnFilter.partyName | TzPaymentFrnFilter.freePartyNum | TzPaymentFrnFilter.invoiceCount;
			dbm.Criteria.Add(TzPaymentFilter.paymentID, TzSQLOperator.EqualTo, id.Guid);
			TzCommandError result = dbm.dbSelect(out TzDataTable tb_Payment);
			if (result != TzCommandError.OK)
				return result;
			if (tb_Payment.Rows.Count == 0)
				return TzCommandError.RecordAccessError;
			dbm.Table = TzTable.Transaction;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.Criteria.Add(TzTransactionFilter.transactionID, TzSQLOperator.EqualTo, id.Guid);
			if ((result = dbm.dbSelect(out TzDataTable tb_Transaction)) != TzCommandError.OK)
				return result;
			dbm.Table = TzTable.PaymentRun;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.Criteria.Add(TzPaymentRunFilter.paymentRunID, TzSQLOperator.EqualTo, id.Guid);
			if ((result = dbm.dbSelect(out TzDataTable tb_PaymentRun)) != TzCommandError.OK)
				return result;
			TzDataTable tb_BankAccount = null;
			if (tb_PaymentRun.Rows.Count > 0)
			{
				dbm.Table = TzTable.BankAccount;
				dbm.SelFlt = dbm.SelFlt.All;
				dbm.FrnFlt = dbm.FrnFlt.Empty | TzBankAccountFrnFilter.AccountCode | TzBankAccountFrnFilter.FcCode;
				dbm.Criteria.Add(TzBankAccountFilter.BankAccountID, TzSQLOperator.EqualTo, tb_PaymentRun.Rows[0][TzPaymentRunFilter.bankAccountFID].IntValue);
				if ((result = dbm.dbSelect(out tb_BankAccount)) != TzCommandError.OK)
					return result;
			}
			dbm.Table = TzTable.Posting;
			dbm.SelFlt = dbm.SelFlt.All;
			dbm.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.EqualTo, id.Guid);
			if ((result = dbm.dbSelect(out TzDataTable tb_Posting)) != TzCommandError.OK)
				return result;

			DataTable tb_Detail = new DataTable("PaymentDetail");
			tb_Detail.Columns.Add("invoiceFID", typeof(Guid));
			foreach (string column in new[] { "toPay", "toPayKC", "discount", "writeOff" })
				tb_Detail.Columns.Add(column, typeof(decimal));
			// Skonto und Abschreibung nach der Art ihrer Buchung (SavePayment), die übrigen Buchungen sind die Zahlung
			TzPostingType Type(TzDataRow p) => (TzPostingType)p[TzPostingFilter.postingTypeFID].IntValue;
			foreach (var invoice in tb_Posting.Rows.Cast<TzDataRow>().GroupBy(p => p[TzPostingFilter.invoiceFID].GuidValue).Where(g => g.Key != Guid.Empty))
			{
				var paid = invoice.Where(p => Type(p) != TzPostingType.Discount && Type(p) != TzPostingType.WriteOff).ToList();
				tb_Detail.Rows.Add(invoice.Key, paid.Sum(p => p[TzPostingFilter.fcAmount].DecimalValue), paid.Sum(p => p[TzPostingFilter.amount].DecimalValue),
					invoice.Where(p => Type(p) == TzPostingType.Discount).Sum(p => p[TzPostingFilter.fcAmount].DecimalValue),
					invoice.Where(p => Type(p) == TzPostingType.WriteOff).Sum(p => p[TzPostingFilter.fcAmount].DecimalValue));
			}

			ds_out.Tables.Add(tb_Payment.Export());
			ds_out.Tables.Add(tb_Transaction.Export());
			ds_out.Tables.Add(tb_PaymentRun.Export());
			if (tb_BankAccount != null)
				ds_out.Tables.Add(tb_BankAccount.Export());
			ds_out.Tables.Add(tb_Detail);
			return TzCommandError.OK;
		}
	}
}
