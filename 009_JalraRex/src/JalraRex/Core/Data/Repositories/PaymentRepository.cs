/*
 * Loads and stores payments through the OnPayment commands, translating between the domain Payment
 * types and data rows. Get asks OnPayment.Get for a DataSet with Payment, Transaction and
 * PaymentDetail tables, plus PaymentRun and BankAccount for payment runs, and builds a
 * ManualPayment or PaymentRun from them. Add goes the other way. It fills transaction, payment and
 * detail rows and resolves the bank account or ledger account ID with a select filtered by the
 * current client. It then saves through OnPayment.SavePayment and rebuilds the domain object from
 * the returned rows. Both methods run synchronously and return completed tasks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Exceptions;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Common.Localization;
using Obbenix.Core.Domain.Payments;
using Obbenix.Core.Domain.Shared.ValueObjects;
using IxtaVik;

namespace JalraRex.Core.Data.Repositories;

/// <summary>
/// Zahlungen der camt-Verarbeitung über OnPayment.Get/SavePayment in der Sitzung selbst (ihre Verbindung und Transaktion,
/// wie TransactionRepository), mit eigenen DataSets; Skonto und Abschreibung hat in diesem Schema nur die Rechnung der Zahlung.
/// </summary>
public class PaymentRepository : IPaymentRepository
{
	private readonly INetClientProvider _netClientProvider;
	/// <summary>
	/// Used only in Add, for the messages of the bank-account lookup exceptions.
	/// </summary>
	private readonly ITextLocalizer _localizer;

	public PaymentRepository(INetClientProvider netClientProvider, ITextLocalizer textLocalizer)
	{
		// Both dependencies are required; a null argument throws ArgumentNullException at
		// construction.
		_netClientProvider = netClientProvider ?? throw new ArgumentNullException(nameof(netClientProvider));
		_localizer = textLocalizer ?? throw new ArgumentNullException(nameof(textLocalizer));
	}

	public Task<Payment> Get(Guid paymentId, CancellationToken cancellationToken)
	{
		var netClient = _netClientProvider.TZ_CI;
		var ds_out = new System.Data.DataSet("DS");

		// The lookup key is a Payment row carrying only the Guid.
		TzDataRow id = new TzDataRow(TzTable.Payment);
		id.Guid = paymentId;
		var error = OnPayment.Get(netClient, id, ds_out);
		if (error != TzCommandError.Ok)
		{
			// A non-Ok command result becomes a plain Exception whose message is the client's
			// localized text for the error value.
			throw new Exception(netClient.LocalizeEnum(error));
		}

		Payment payment = null;

		// Only the first row of Payment and Transaction is read, so the response must contain at
		// least one row in each.
		TzDataRow paymentRow = new TzDataRow(ds_out.Tables["Payment"].Rows[0]);
		TzDataRow transactionRow = new TzDataRow(ds_out.Tables["Transaction"].Rows[0]);
		TzDataTable paymentDetails = new TzDataTable(ds_out.Tables["PaymentDetail"]);
		IList<PaymentDetail> details = new List<PaymentDetail>();
		foreach (TzDataRow paymentDetail in paymentDetails.Rows)
		{
			details.Add(new PaymentDetail(
				paymentDetail[TzPaymentDetailFilter.InvoiceGuid].GuidValue,
				paymentDetail[TzPaymentDetailFilter.FcPayAmount].DecimalValue,
				paymentDetail[TzPaymentDetailFilter.FcDiscount].DecimalValue,
				paymentDetail[TzPaymentDetailFilter.FcWriteOff].DecimalValue,
				paymentDetail[TzPaymentDetailFilter.PayAmount].DecimalValue));
		}

		// Payment type 1 is loaded as a ManualPayment; every other value is treated as a payment
		// run and needs the PaymentRun table.
		if (paymentRow[TzPaymentFilter.PaymentType].IntValue == 1)
		{
			payment = ManualPayment.Load(
				PersonRole.OfId(paymentRow[TzPaymentFilter.PersonType].IntValue),
				new Account(
					paymentRow[TzPaymentFrnFilter.AccountCode].StringTrimValue,
					Currency.Of(paymentRow[TzPaymentFrnFilter.FcCode].StringTrimValue)),
					paymentRow[TzPaymentFilter.Guid].GuidValue,
					paymentRow[TzPaymentFilter.PartyID].IntValue,
					transactionRow[TzTransactionFilter.Date].DateValue,
					paymentRow[TzPaymentFilter.FcAmount].DecimalValue,
					details.Sum(d => d.FcDiscount),
					details.Sum(d => d.FcWriteOff),
					details);
		}
		else
		{
			TzDataTable bankAccountTable = new TzDataTable(ds_out.Tables["BankAccount"]);
			TzDataRow paymentRunRow = new TzDataRow(ds_out.Tables["PaymentRun"].Rows[0]);

			// The run row stores only the bank account's ID, so the matching row is searched in
			// the returned BankAccount table.
			var bankAccountId = paymentRunRow[TzPaymentRunFilter.BankAccountId].IntValue;
			var bankAccount = (Obbenix.Core.Domain.Shared.ValueObjects.BankAccount)null;

			foreach (TzDataRow row in bankAccountTable)
			{
				if (row.ID == bankAccountId)
				{
					bankAccount = new BankAccount(row[TzBankAccountFilter.IBAN].StringTrimValue,
						row[TzBankAccountFilter.AccountNumber].StringTrimValue,
						new Account(row[TzBankAccountFrnFilter.AccountCode].StringTrimValue, Currency.Of(row[TzBankAccountFrnFilter.FcCode].StringTrimValue)));
					// If no row has that ID, bankAccount stays null and is passed to
					// PaymentRun.Load as null.
					break;
				}
			}

			payment = PaymentRun.Load(
				PersonRole.OfId(paymentRow[TzPaymentFilter.PersonType].IntValue),
				bankAccount,
				paymentRunRow[TzPaymentRunFilter.ValueDate].DateValue,
				paymentRunRow[TzPaymentRunFilter.Guid].GuidValue,
				transactionRow[TzTransactionFilter.Date].DateValue,
				paymentRow[TzPaymentFilter.FcAmount].DecimalValue,
				details.Sum(d => d.FcDiscount),
				details.Sum(d => d.FcWriteOff),
				transactionRow[TzTransactionFilter.Confirmed].BooleanValue,
				details);
		}

		return Task.FromResult(payment);
	}

	public Task<Payment> Add(Payment payment, CancellationToken cancellationToken)
	{
		var netClient = _netClientProvider.TZ_CI;
		var ds_in = new System.Data.DataSet("DS");
		var ds_out = new System.Data.DataSet("DS");

		// The transaction and the payment share the domain payment's Id as their Guid.
		TzTransactionDataRow transaction = new TzTransactionDataRow();
		transaction[TzTransactionFilter.Guid].Value = payment.Id;
		transaction[TzTransactionFilter.Date].Value = payment.Date;
		transaction[TzTransactionFilter.Type].Value = TzTransactionType.Payment;
		transaction[TzTransactionFilter.isDeleted].Value = false;

		TzPaymentDataRow p = new TzPaymentDataRow();
		p[TzPaymentFilter.Guid].Value = payment.Id;
		p[TzPaymentFilter.PartyID].Value = payment.PartyId;
		p[TzPaymentFilter.PersonType].Value = payment.PersonRole.Id;
		p[TzPaymentFilter.PaymentType].Value = (int)payment.PaymentType;

		if (payment is PaymentRun)
		{
			TzPaymentRunDataRow pr = new TzPaymentRunDataRow();
			pr[TzPaymentRunFilter.Guid].Value = payment.Id;

			var paymentRun = payment as PaymentRun;

			pr[TzPaymentRunFilter.ValueDate].Value = paymentRun.ValueDate;

			// Only payment runs set the Confirmed flag on the transaction.
			transaction[TzTransactionFilter.Confirmed].Value = paymentRun.IsConfirmed;

			TzDBManager dbmRun = new TzDBManager(netClient, false);
			dbmRun.Table = TzTable.BankAccount;
			dbmRun.SelFlt = dbmRun.SelFlt.All;

			// Limiting the select to the current client keeps another client's account with the
			// same IBAN or number out of the match.
			dbmRun.Criteria.Add(
				TzBankAccountFilter.ClientID,
				TzSQLOperator.Equal,
				netClient.ClientID);

			// The IBAN is preferred; the account number is used only when the IBAN is null or
			// empty.
			if (!String.IsNullOrEmpty(paymentRun.BankAccount.IBAN))
			{
				dbmRun.Criteria.Add(
					TzBankAccountFilter.IBAN,
					TzSQLOperator.Equal,
					paymentRun.BankAccount.IBAN);
			}
			else
			{
				dbmRun.Criteria.Add(
					TzBankAccountFilter.AccountNumber,
					TzSQLOperator.Equal,
					paymentRun.BankAccount.AccountNumber);
			}

			TzDataTable dtBankAccount;
			dbmRun.dbSelect(out dtBankAccount).ThrowExceptionIfError();

			// Exactly one match is required, because the run row can store only one BankAccountId.
			if (dtBankAccount.Rows.Count == 0)
			{
				throw new BankAccountNotFoundException(_localizer.Localize("Bank account not found"));
			}
			else if (dtBankAccount.Rows.Count != 1)
			{
				throw new MultipleBankAccountsException(_localizer.Localize("There are more than one bank account with such iban/number"));
			}

			pr[TzPaymentRunFilter.BankAccountId].Value = dtBankAccount.Rows[0].ID;

			ds_in.Tables.Add(pr.ExportToFullDataTable());
		}
		else
		{
			// Manual payments are linked to a ledger account instead, found by account code within
			// the current client.
			TzDBManager dbm = new TzDBManager(netClient, false);
			dbm.Table = TzTable.Account;
			dbm.SelFlt = dbm.SelFlt.All;

			dbm.Criteria.Add(
				TzAccountFrnFilter.ClientID,
				TzSQLOperator.Equal,
				netClient.ClientID);

			dbm.Criteria.Add(
				TzAccountFrnFilter.AccountCode,
				TzSQLOperator.Equal,
				payment.Account.Code);

			TzDataTable dtAccount;
			dbm.dbSelect(out dtAccount).ThrowExceptionIfError();
			// The ID of the first returned account is stored on the payment row.
			p[TzPaymentFilter.AccountID].Value = dtAccount.Rows[0].ID;
		}

		TzDataTable paymentDetails = new TzDataTable(TzTable.PaymentDetail);

		foreach (var paymentDetail in payment.GetPaymentDetails())
		{
			TzDataRow detail = paymentDetails.NewRow();

			detail[TzPaymentDetailFilter.InvoiceGuid].Value = paymentDetail.InvoiceId;
			detail[TzPaymentDetailFilter.FcPayAmount].Value = paymentDetail.FcPayAmount;
			detail[TzPaymentDetailFilter.PayAmount].Value = paymentDetail.PayAmount;
			detail[TzPaymentDetailFilter.FcDiscount].Value = paymentDetail.FcDiscount;
			detail[TzPaymentDetailFilter.FcWriteOff].Value = paymentDetail.FcWriteOff;

			paymentDetails.Rows.Add(detail);
		}

		// The transaction and payment rows are added after the run table in the payment-run case,
		// and the detail table goes last.
		ds_in.Tables.Add(transaction.ExportToFullDataTable());
		ds_in.Tables.Add(p.ExportToFullDataTable());
		paymentDetails.ExportToDataSet(ds_in);

		OnPayment.SavePayment(ds_in, ds_out, netClient).
			ThrowExceptionIfError();

		// The saved rows supply the Guid, transaction date, amount and, for runs, the Confirmed
		// flag of the returned object.
		var paymentRow = new TzDataRow(ds_out.Tables["Payment"].Rows[0]);
		var transactionRow = new TzDataRow(ds_out.Tables["Transaction"].Rows[0]);

		if (payment is PaymentRun savedRun)
		{
			// Bank account and value date come from the passed-in run, not from the saved rows.
			return Task.FromResult((Payment)PaymentRun.Load(
				PersonRole.OfId(paymentRow[TzPaymentFilter.PersonType].IntValue),
				savedRun.BankAccount,
				savedRun.ValueDate,
				paymentRow.Guid,
				transactionRow[TzTransactionFilter.Date].DateValue,
				paymentRow[TzPaymentFilter.FcAmount].DecimalValue,
				payment.GetPaymentDetails().Sum(d => d.FcDiscount),
				payment.GetPaymentDetails().Sum(d => d.FcWriteOff),
				transactionRow[TzTransactionFilter.Confirmed].BooleanValue,
				payment.GetPaymentDetails()));
		}

		// Account and party ID are taken from the input payment. The detail sums are computed as
		// in Get, from the input's details.
		return Task.FromResult((Payment)ManualPayment.Load(
			PersonRole.OfId(paymentRow[TzPaymentFilter.PersonType].IntValue),
			payment.Account,
			paymentRow.Guid,
			payment.PartyId,
			transactionRow[TzTransactionFilter.Date].DateValue,
			paymentRow[TzPaymentFilter.FcAmount].DecimalValue,
			payment.GetPaymentDetails().Sum(d => d.FcDiscount),
			payment.GetPaymentDetails().Sum(d => d.FcWriteOff),
			payment.GetPaymentDetails()));
	}
}
