/*
 * Turns stored CAMT reconciliation results for one bank account into validated postings. Parse
 * resolves exactly one bank account from the filter's account number and IBAN, then loads client
 * info and the statement compare results. It fetches currency rates only when the client's key
 * currency differs from the account currency. MapParsedPostings flattens statements, transactions
 * and postings into ParsedPosting objects, optionally tracks a running balance, and fills
 * calculated amounts for accounts outside the key currency. The list then goes to the validate
 * query with the account code, and the result carries both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Queries.AccountSynchronization.Validate;
using Obbenix.Core.Application.Queries.CamtReports.ReconciliationList;
using Obbenix.Core.Application.Providers.BankAccounts.DTO;
using Obbenix.Core.Application.Providers.ClientInfos;
using Obbenix.Core.Application.Providers.Currencies;
using Obbenix.Core.Application.Providers.Currencies.DTO;
using Obbenix.Core.Application.Services.CamtReports.Reconciliation;
using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using Obbenix.Core.Common.DTO.CamtReports;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Domain.Shared.ValueObjects;
using Obbenix.Core.Messages.Accounting.Synchronization;
using BankAccount = Obbenix.Core.Application.Providers.BankAccounts.DTO.BankAccount;

namespace Obbenix.Core.Application.Queries.AccountSynchronization.ParseCamtReport
{
    public class ParseCamtReportQuery : IParseCamtReportQuery
    {
        private readonly IValidateQuery _validateQuery;
        private readonly IBankAccountSelector _bankAccountSelector;
        private IReportReconciliationListQuery _reportListQuery;
        private IClientInfosProvider _clientInfoProvider;
        private ICurrencyProvider _currencyProvider;

        /// <summary>
        /// Every dependency is required; a null argument throws ArgumentNullException at
        /// construction rather than failing later inside Parse.
        /// </summary>
        public ParseCamtReportQuery(IReportReconciliationListQuery reportListQuery, IValidateQuery validateQuery, IBankAccountSelector bankAccountSelector, IClientInfosProvider clientInfosProvider, ICurrencyProvider currencyProvider)
        {
            _reportListQuery = reportListQuery ?? throw new ArgumentNullException(nameof(reportListQuery));
            _validateQuery = validateQuery ?? throw new ArgumentNullException(nameof(validateQuery));
            _bankAccountSelector = bankAccountSelector ?? throw new ArgumentNullException(nameof(bankAccountSelector));
            _clientInfoProvider = clientInfosProvider ?? throw new ArgumentNullException(nameof(clientInfosProvider));
            _currencyProvider = currencyProvider ?? throw new ArgumentNullException(nameof(currencyProvider));
        }

        public async Task<SynchronizationResult> Parse(ReportFilter reportFilter, bool calcBalance, CancellationToken cancellationToken)
        {
            var bankAccount = await GetBankAccount(reportFilter, cancellationToken);
            var clientInfo = await _clientInfoProvider.Get(cancellationToken);

            var statements = await _reportListQuery.GetReconciliationList(reportFilter, cancellationToken);
            IReadOnlyList<CurrencyRate> rates = null;

            // Rates stay null when both currencies match. MapParsedPostings relies on that null to
            // track Amount instead of AmountFc and to write Balance instead of FcBalance.
            if (clientInfo.Currency != bankAccount.Account.Currency)
            {
                // Rates are requested up to the latest DateUntil among the statements, or up to
                // today when there are no statements.
                var date = statements.Length != 0? statements.Select(s => s.Source.DateUntil).Max(): DateTime.Today;
                rates = await _currencyProvider.GetCurrencyRates(bankAccount.Account.Currency.Code, date,  cancellationToken);
            }

            // The running balance is computed only when calcBalance is requested and the filter
            // does not limit the list to unprocessed items. A balance that starts from the
            // statement's opening amount adds up only when every posting is walked.
            var parsedPostings = MapParsedPostings(statements, rates, !reportFilter.OnlyUnprocessed & calcBalance, bankAccount.Account.Currency.Code, clientInfo.Currency.Code);

            // Validation uses the resolved account's code, which is the same code returned in the
            // result.
            var postings = await _validateQuery.Validate(bankAccount.Account.Code, parsedPostings, cancellationToken);

            return new SynchronizationResult
            {
                Postings = postings,
                AccountCode = bankAccount.Account.Code
            };
        }

        /// <summary>
        /// Flattens the statements into postings in input order. The balance is reset to
        /// BalanceFrom at the start of each statement. When calcBalance is false it stays null
        /// throughout, so Balance and FcBalance are then both null.
        /// </summary>
        private static List<ParsedPosting> MapParsedPostings(StatementCompareResult[] statements, IReadOnlyList<CurrencyRate> rates, bool calcBalance, string bankAccountCurrency, string keyCurrency)
        {
            var parsedPostings = new List<ParsedPosting>();
            decimal? balance = null;
            var isKeyCurrency = bankAccountCurrency == keyCurrency;
            foreach (var statement in statements)
            {
                if (calcBalance)
                {
                    balance = statement.Source.BalanceFrom;
                }
                // Compare results whose Source is null are skipped, here and for postings below,
                // so only entries present in the report produce postings.
                foreach (var transactionResult in statement.TransactionCompareResults.Where(t => t.Source is not null))
                {
                    var transaction = transactionResult.Source;
                    // One Guid is created per transaction and shared by all of that transaction's
                    // postings.
                    var id = Guid.NewGuid();
                    foreach (var posting in transactionResult.PostingCompareResults.Where(p => p.Source is not null))
                    {
                        var reportPosting = posting.Source;
                        // Debits raise the balance and credits lower it, and the value stored is
                        // the balance after this posting. Example: a BalanceFrom of 1000 becomes
                        // 1200 after a 200 debit, then 1150 after a 50 credit.
                        if (balance.HasValue & calcBalance)
                        {
                            // With no rates the account is in the key currency, so Amount is
                            // tracked; with rates, AmountFc is tracked instead.
                            var postingAmount = rates == null ? reportPosting.Amount : reportPosting.AmountFc;
                            if (reportPosting.IsDebit)
                            {
                                balance += postingAmount;
                            }
                            else
                            {
                                balance -= postingAmount;
                            }
                        }

                        // PersonRole becomes the debtor id for debtor payments and the creditor id
                        // otherwise. IsValid starts as true, and only one of Balance or FcBalance
                        // carries the running balance, depending on whether rates were loaded.
                        var parsing = new ParsedPosting()
                        {
                            TransactionId = id,
                            Amount = reportPosting.Amount,
                            CurrencyCode = reportPosting.CurrencyCode,
                            Date = transaction.Date,
                            IsDebit = reportPosting.IsDebit,
                            FcAmount = reportPosting.AmountFc,
                            Text = reportPosting.Text,
                            ExchangeRate = reportPosting.ExchangeRate,
                            IsValid = true,
                            PartyName = reportPosting.PartyName,
                            PersonRole = transaction.IsDebtorPayment? PersonRole.Debtor.Id:PersonRole.Creditor.Id,
                            ValueDate = transaction.ValueDate,
                            ReferenceNumber = reportPosting.ReferenceNumber,
                            AdditionalInfo = transaction.Info,
                            Balance = rates == null ? balance : null,
                            FcBalance = rates != null ? balance : null,
                            ReportId = transactionResult.Source.CamtReportId,
                            RemittanceInfo = reportPosting.RemittanceInfo,
                            IsDebtorPayment = transactionResult.Source.IsDebtorPayment
                        };

                        // For accounts outside the key currency, CalculatedFcAmount always takes
                        // Amount, while CalculatedAmount and CalculatedRate depend on the
                        // posting's own currency.
                        if (!isKeyCurrency)
                        {
                            var amount = reportPosting.Amount;
                            var fcAmount = reportPosting.AmountFc;
                            parsing.CalculatedFcAmount = amount;
                            // When the posting is already in the key currency, AmountFc is used as
                            // is and the report's rate is inverted. For example, an ExchangeRate
                            // of 0.8 gives a CalculatedRate of 1.25, while an ExchangeRate of zero
                            // throws DivideByZeroException.
                            if (reportPosting.CurrencyCode == keyCurrency)
                            {
                                parsing.CalculatedAmount = fcAmount;
                                parsing.CalculatedRate = 1M / reportPosting.ExchangeRate;
                            }
                            else
                            {
                                // Takes the last rate in list order whose DateFrom is on or before
                                // the transaction date. That is the most recent applicable rate
                                // when the provider returns rates in ascending DateFrom order. If
                                // nothing matches, CalculatedRate and CalculatedAmount are left
                                // unset.
                                var rate = rates.LastOrDefault(r => r.DateFrom <= transaction.Date);
                                if (rate is not null)
                                {
                                    parsing.CalculatedRate = rate.Rate;
                                    parsing.CalculatedAmount = AccountingAmountBuilder.Create()
                                        .WithExchangeRate(rate.Rate)
                                        .WithAmount(reportPosting.Amount)
                                        .Build().Value;
                                }
                            }
                        }

                        parsedPostings.Add(parsing);
                    }
                }
            }
            return parsedPostings;
        }

        /// <summary>
        /// Requires exactly one account matching the filter's number and IBAN. Finding none or
        /// several both throw a plain Exception, and the message tells the two cases apart.
        /// </summary>
        private async Task<BankAccount> GetBankAccount(ReportFilter reportFilter, CancellationToken cancellationToken)
        {
            IList<BankAccount> result = await _bankAccountSelector.GetBankAccount(reportFilter.BankAccountNumber, reportFilter.IBAN, cancellationToken);

            if (result.Count == 0)
            {
                throw new Exception("Can't find bank account");
            }

            if (result.Count == 1)
            {
                return result[0];
            }

            throw new Exception("There is more than one bank account");
        }
    }
}
