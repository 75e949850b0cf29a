using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Threading.Tasks;
using JalraRex.Core.Data.Mappers;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Domain.Shared.ValueObjects;
using Obbenix.Core.Domain.Transactions;
using IxtaVik;

namespace JalraRex.Core.Data.Repositories;

/// <summary>
/// Belege von Obbenix.Core (Transaction-Aggregat) in der Datenbank der Sitzung: geschrieben wie CMD_TRANSACTION_SAVE
/// über den Import (TzDataManager, TzTransactionManager: Prüfung, Belegnummer, Salden), gelesen über TzDBManager.
/// </summary>
public class TransactionRepository : ITransactionRepository
{
	private readonly INetClientProvider _netClientProvider;
	private readonly TransactionMapper _mapper = new TransactionMapper();

	public TransactionRepository(INetClientProvider netClientProvider)
	{
		_netClientProvider = netClientProvider ?? throw new ArgumentNullException(nameof(netClientProvider));
	}

	public Task Add(Transaction transaction, CancellationToken cancellationToken)
	{
		// die Sitzung selbst: ihre Verbindung und Transaktion (der Import liest weder ds_in noch schreibt er ds_out)
		var netClient = _netClientProvider.TZ_CI;

		TzDataRow transactionRow = _mapper.Map(transaction);
		IReadOnlyList<Posting> postings = transaction.GetPostings();
		DataTable postingTable = null;
		for (int i = 0; i < postings.Count; i++)
		{
			Posting posting = postings[i];
			TzDataRow row = new TzDataRow(TzTable.Posting);
			row.Guid = Guid.NewGuid();
			row[TzPostingFilter.transactionFID].Value = transaction.Id;
			row[TzPostingFilter.accountFID].Value = GetAccountID(netClient, posting.Account.Code);
			if (postings.Count == 2)
			{
				row[TzPostingFilter.contraAccountFID].Value = GetAccountID(netClient, postings[1 - i].Account.Code);
			}
			row[TzPostingFilter.isDebit].Value = posting.Side == AccountingSide.Debit;
			row[TzPostingFilter.text].Value = posting.Text ?? string.Empty;
			row[TzPostingFilter.postingIndex].Value = i + 1;

			// Netto auf dem Konto, die MWST auf dem MWST-Konto (derselben Seite)
			AccountingAmount net = posting.Amount.NetAmount;
			row[TzPostingFilter.amount].Value = net.Value;
			if (net.CurrencyAmount.Currency != Currency.Undefined)
			{
				row[TzPostingFilter.fcAmount].Value = net.CurrencyAmount.Value;
				row[TzPostingFilter.exchangeRate].Value = net.CurrencyAmount.ExchangeRate.Rate / net.CurrencyAmount.ExchangeRate.Unit;
			}

			VatAmount vatAmount = posting.Amount.VatAmount;
			if (vatAmount.Vat != Vat.Undefined)
			{
				row[TzPostingFilter.vatFID].Value = GetVatID(netClient, vatAmount.Vat.Code);
				row[TzPostingFilter.vatAccountFID].Value = GetAccountID(netClient, vatAmount.Vat.Account.Code);
				row[TzPostingFilter.vatAmount].Value = vatAmount.Value;
				row[TzPostingFilter.vatFcAmount].Value = vatAmount.CurrencyAmount.Value;
				row[TzPostingFilter.vatPercent].Value = vatAmount.Vat.Rate;
				row[TzPostingFilter.vatQuote].Value = vatAmount.Vat.Quota;
				row[TzPostingFilter.isInclusive].Value = vatAmount.Vat.Inclusive;
			}

			DataTable single = row.ExportToDataTable();
			if (postingTable == null)
			{
				postingTable = single.Clone();
			}
			postingTable.ImportRow(single.Rows[0]);
		}

		using (DataSet ds = new DataSet("DS"))
		{
			ds.Tables.Add(transactionRow.ExportToDataTable());
			if (postingTable != null)
			{
				ds.Tables.Add(postingTable);
			}

			TzDataManager im = new TzDataManager(netClient, true);
			// ein Beleg: der erste Fehler bricht ab
			im.errHandling = TzDataManager.ErrorHandling.Break;
			var error = im.Import(TzImportKind.Copy, TzFilter.EmptyFilter | TzTable.Transaction, ds);
			if (error != TzCommandError.OK)
			{
				throw new ObbenixException(netClient.LocalizeEnum(error), error);
			}
		}

		return Task.CompletedTask;
	}

	public Task<Transaction> Get(Guid id, CancellationToken cancellationToken)
	{
		var netClient = _netClientProvider.TZ_CI;

		TzDBManager dbm = new TzDBManager(netClient);
		dbm.Table = TzTable.Transaction;
		dbm.SelFlt = dbm.SelFlt.All;
		dbm.Criteria.Add(TzTransactionFilter.transactionID, TzSQLOperator.Equal, id);
		TzDataTable dtTransaction;
		dbm.dbSelect(out dtTransaction).ThrowExceptionIfError();
		if (dtTransaction.Rows.Count == 0)
		{
			return Task.FromResult<Transaction>(null);
		}

		dbm.Table = TzTable.Posting;
		dbm.SelFlt = dbm.SelFlt.All;
		dbm.FrnFlt = dbm.FrnFlt.Empty | TzPostingFrnFilter.accountCode | TzPostingFrnFilter.currencyCode | TzPostingFrnFilter.vatCode;
		dbm.Criteria.Add(TzPostingFilter.transactionFID, TzSQLOperator.Equal, id);
		dbm.Order.Add(TzPostingFilter.postingIndex);
		TzDataTable dtPosting;
		dbm.dbSelect(out dtPosting).ThrowExceptionIfError();

		var postings = new List<Posting>();
		foreach (TzDataRow row in dtPosting.Rows)
		{
			var currency = Currency.Of(row[TzPostingFrnFilter.currencyCode].StringTrimValue);
			var exchangeRate = new ExchangeRate(row[TzPostingFilter.exchangeRate].DecimalValue, 1);
			var amount = AccountingAmount.Of(row[TzPostingFilter.amount].DecimalValue, row[TzPostingFilter.fcAmount].DecimalValue, currency, exchangeRate);
			var vatAmount = VatAmount.Undefined;
			if (row[TzPostingFilter.vatFID].IntValue > 0)
			{
				var vat = new Vat(row[TzPostingFrnFilter.vatCode].StringTrimValue, new Account(GetAccountCode(netClient, row[TzPostingFilter.vatAccountFID].IntValue), currency),
					row[TzPostingFilter.vatPercent].DecimalValue, row[TzPostingFilter.vatQuote].DecimalValue, row[TzPostingFilter.isInclusive].BooleanValue, false, false);
				vatAmount = new VatAmount(vat, row[TzPostingFilter.vatAmount].DecimalValue, new CurrencyAmount(row[TzPostingFilter.vatFcAmount].DecimalValue, currency, exchangeRate));
			}

			postings.Add(new Posting(
				row[TzPostingFilter.isDebit].BooleanValue ? AccountingSide.Debit : AccountingSide.Credit,
				new Account(row[TzPostingFrnFilter.accountCode].StringTrimValue, currency),
				PostingAmount.OfNetAmount(amount, vatAmount),
				row[TzPostingFilter.text].StringTrimValue));
		}

		return Task.FromResult(_mapper.Map(dtTransaction.Rows[0], postings));
	}

	// Konto des Mandanten zum Code (Kontenplan-Element)
	private static int GetAccountID(TzNetClient netClient, string code)
	{
		TzDBManager dbm = new TzDBManager(netClient);
		dbm.Table = TzTable.Account;
		dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.accountID;
		dbm.Criteria.Add(TzAccountFrnFilter.clientFID, TzSQLOperator.Equal, netClient.ClientID);
		dbm.Criteria.Add(TzAccountFrnFilter.code, TzSQLOperator.Equal, code);
		TzDataTable dt;
		dbm.dbSelect(out dt).ThrowExceptionIfError();
		if (dt.Rows.Count == 0)
		{
			throw new ObbenixException(netClient.LocalizeEnum(TzCommandError.AT_POSTING_LINK_ACCOUNT) + " " + code, TzCommandError.AT_POSTING_LINK_ACCOUNT);
		}
		return dt.Rows[0][TzAccountFilter.accountID].IntValue;
	}

	private static string GetAccountCode(TzNetClient netClient, int accountID)
	{
		TzDBManager dbm = new TzDBManager(netClient);
		dbm.Table = TzTable.Account;
		dbm.SelFlt = dbm.SelFlt.Empty | TzAccountFilter.accountID;
		dbm.FrnFlt = dbm.FrnFlt.Empty | TzAccountFrnFilter.code;
		dbm.Criteria.Add(TzAccountFilter.accountID, TzSQLOperator.Equal, accountID);
		TzDataTable dt;
		dbm.dbSelect(out dt).ThrowExceptionIfError();
		return dt.Rows.Count == 0 ? string.Empty : dt.Rows[0][TzAccountFrnFilter.code].StringTrimValue;
	}

	// MWST-Code des Mandanten
	private static int GetVatID(TzNetClient netClient, string code)
	{
		TzDBManager dbm = new TzDBManager(netClient);
		dbm.Table = TzTable.VAT;
		dbm.SelFlt = dbm.SelFlt.Empty | TzVATFilter.vatID;
		dbm.Criteria.Add(TzVATFilter.clientFID, TzSQLOperator.Equal, netClient.ClientID);
		dbm.Criteria.Add(TzVATFilter.code, TzSQLOperator.Equal, code);
		TzDataTable dt;
		dbm.dbSelect(out dt).ThrowExceptionIfError();
		if (dt.Rows.Count == 0)
		{
			throw new ObbenixException(netClient.LocalizeEnum(TzCommandError.AT_POSTING_LINK_VAT_ACCOUNT) + " " + code, TzCommandError.AT_POSTING_LINK_VAT_ACCOUNT);
		}
		return dt.Rows[0][TzVATFilter.vatID].IntValue;
	}
}
