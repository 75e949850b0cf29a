/*
 * Turns parsed bank postings into booked transactions on one money account. Execute maps the
 * postings, gets a preview that attaches errors and a transaction id to each, checks it, loads the
 * money account, and then consumes the preview list from the front. Postings sharing a transaction
 * id become one compound transaction, and a single posting becomes a simple one. Each transaction
 * is confirmed or unconfirmed as requested and added to the transaction repository before its
 * postings leave the list. Contra accounts and VAT rate lists are fetched once per code and kept
 * in two instance dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using AutoMapper;

using Obbenix.Core.Application.Providers.Vats;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.Accounting.Synchronization;
using Obbenix.Core.Application.Services.Accounting.Synchronization.Entities;

using Obbenix.Core.Common.DTO.Accounting.Syncronization;
using Obbenix.Core.Common.Localization;
using Obbenix.Core.Domain.Shared.Amounts;
using Obbenix.Core.Domain.Shared.ValueObjects;
using Obbenix.Core.Domain.Transactions;

namespace Obbenix.Core.Application.Commands.AccountSynchronization.Synchronize
{
    public class SyncronizeUseCase : ISyncronizeUseCase
    {
        private readonly ISyncPreviewProvider _syncPreviewProvider;
        private readonly ITransactionRepository _transactionRepository;
        private readonly IAccountRepository _accountRepository;
        private readonly IVatsProvider _vatProvider;
        private readonly IMapper _mapper;
        private readonly ITextLocalizer _localizer;

        /// <summary>
        /// Case-insensitive caches filled by GetContraAccount and GetVat; nothing clears them, so
        /// they last as long as this instance.
        /// </summary>
        private readonly IDictionary<string, Account> _accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        private readonly IDictionary<string, IEnumerable<Vat>> _vats = new Dictionary<string, IEnumerable<Vat>>(StringComparer.OrdinalIgnoreCase);

        public SyncronizeUseCase(
            ISyncPreviewProvider syncPreviewProvider,
            ITransactionRepository transactionRepository,
            IAccountRepository accountRepository,
            IVatsProvider vatProvider,
            IMapper mapper,
            ITextLocalizer localizer)
        {
            _syncPreviewProvider = syncPreviewProvider ?? throw new ArgumentNullException("syncPreviewProvider");
            _transactionRepository = transactionRepository ?? throw new ArgumentNullException("transactionRepository");
            _accountRepository = accountRepository ?? throw new ArgumentNullException("accountRepository");
            _vatProvider = vatProvider ?? throw new ArgumentNullException("vatProvider");
            _mapper = mapper ?? throw new ArgumentNullException("mapper");
            _localizer = localizer ?? throw new ArgumentNullException("localizer");
        }

        /// <summary>
        /// Returns true once every preview posting is consumed; every failure is an exception, so
        /// false is never returned. Transactions added before a later exception are not undone
        /// here.
        /// </summary>
        public async Task<bool> Execute(
            string moneyAccountCode,
            bool autoResolveAccount,
            bool confirmTransaction,
            IEnumerable<ParsedPosting> postings,
            bool ignoreErrors,
            CancellationToken cancellationToken)
        {
            var sourcePostings = _mapper.Map<IEnumerable<ISourcePosting>>(postings);
            // The preview is turned into a list because the loop below removes entries from it.
            var result = (await _syncPreviewProvider.GetSyncPreview(
                moneyAccountCode,
                autoResolveAccount,
                false,
                sourcePostings,
                cancellationToken)
                .ConfigureAwait(false)).ToList();

            // Passes when each posting is error-free or has NotRecognized as its only error;
            // NotRecognized plus any second error fails.
            var validationPassed = result.All(p => p.PostingErrors.GetPostingState() == PostingErrorState.None
                || (p.PostingErrors.Length == 1 && p.PostingErrors[0] is NotRecognized));
            // With ignoreErrors set, a failed check does not stop the run, and invalid postings
            // are skipped one by one in the loop.
            if (!ignoreErrors && !validationPassed)
            {
                throw new Exception(_localizer.Localize("ID_CANT_CREATE_TRANSACTION"));
            }

            var account = await _accountRepository.GetAccountDataByCode(moneyAccountCode, cancellationToken);
            if (account == Account.Undefined)
            {
                throw new Exception(string.Format(_localizer.Localize("ID_CANT_FIND_ACCOUNT"), moneyAccountCode));
            }

            // Every pass removes at least the first entry, so the loop ends when the list is
            // empty.
            while (result.Any())
            {
                var firstPosting = result.First();
                // A posting with no errors at all produces no transaction and is only dropped.
                if (firstPosting.PostingErrors.Length == 0)
                {
                    result.RemoveAt(0);
                    continue;
                }

                // An invalid posting aborts the whole run unless ignoreErrors is set; if it is
                // set, only this posting is dropped.
                if (!firstPosting.IsValid)
                {
                    if (!ignoreErrors)
                    {
                        throw new Exception(_localizer.Localize("ID_CANT_CREATE_TRANSACTION_INVALID_POSTING"));
                    }
                    result.RemoveAt(0);
                    continue;
                }

                var transactionId = firstPosting.TransactionId;
                // A non-empty transaction id gathers every remaining posting with that id, the
                // first one included, into one group. A null or empty id makes the first posting a
                // group of its own, so the group is never empty.
                var transactionPostings = (transactionId.GetValueOrDefault() != Guid.Empty
                        ? result.Where(p => p.TransactionId == transactionId)
                        : result.Take(1))
                    .Select(x =>
                    {
                        // Calculated values replace the parsed ones only when they are present and
                        // non-zero. For example, a CalculatedAmount of 120.50 overwrites Amount,
                        // while a null or 0 CalculatedRate keeps ExchangeRate.
                        if (x.CalculatedAmount.GetValueOrDefault() != 0)
                        {
                            x.Amount = x.CalculatedAmount.Value;
                        }

                        if (x.CalculatedFcAmount.GetValueOrDefault() != 0)
                        {
                            x.FcAmount = x.CalculatedFcAmount.Value;
                        }

                        if (x.CalculatedRate.GetValueOrDefault() != 0)
                        {
                            x.ExchangeRate = x.CalculatedRate.Value;
                        }

                        return x;
                    })
                    .ToList();

                var transaction = await CreateTransaction(account, transactionPostings, cancellationToken)
                    .ConfigureAwait(false);

                if (confirmTransaction)
                {
                    transaction.Confirm();
                }
                else
                {
                    transaction.Unconfirm();
                }

                await _transactionRepository.Add(transaction, cancellationToken).ConfigureAwait(false);

                // Removes the group by the same id that gathered it, so none of its postings is
                // booked twice.
                if (transactionId.GetValueOrDefault() != Guid.Empty)
                {
                    result.RemoveAll(p => p.TransactionId == transactionId);
                }
                else
                {
                    result.RemoveAt(0);
                }
            }

            return true;
        }

        /// <summary>
        /// Two or more postings become one compound transaction, and one posting becomes a simple
        /// transaction. The caller's grouping always passes at least one posting, which First
        /// relies on.
        /// </summary>
        private async Task<Transaction> CreateTransaction(
            Account account,
            IList<IResultPosting> transactionPostings,
            CancellationToken cancellationToken)
        {
            Transaction transaction;
            if (transactionPostings.Count > 1)
            {
                transaction = await CreateCompoundTransaction(
                    account,
                    transactionPostings,
                    cancellationToken);
            }
            else
            {
                transaction = await CreateSimpleTransaction(
                    account,
                    transactionPostings.First(),
                    cancellationToken);
            }

            return transaction;
        }

        /// <summary>
        /// Adds one money-account posting that balances all the contra postings. Debits count as
        /// positive and credits as negative: a debit of 100 and a credit of 30 give 70, so the
        /// money account takes 70 on the debit side with ID_DIV_DEBIT_NOTE formatted with the count
        /// 2. A total of zero or less goes to the credit side with ID_DIV_CREDIT_NOTE, using the
        /// absolute amount.
        /// </summary>
        private async Task<CompoundTransaction> CreateCompoundTransaction(
            Account account,
            IEnumerable<IResultPosting> transactionPostings,
            CancellationToken cancellationToken)
        {
            var transaction = new CompoundTransaction();

            var grossAmount = transactionPostings.Sum(p => p.IsDebit ? p.Amount : -(p.Amount));
            var grossFcAmount = transactionPostings.Sum(p => p.IsDebit ? p.FcAmount : -p.FcAmount);
            var firstPosting = transactionPostings.First();

            // Currency and exchange rate come from the first posting only, and a missing rate
            // becomes 0.
            var divAmount = PostingAmountBuilder.Create()
                .WithAmount(Math.Abs(grossAmount))
                .WithForeignAmount(Math.Abs(grossFcAmount.GetValueOrDefault(grossAmount)))
                .OfCurrency(firstPosting.CurrencyCode)
                .WithExchangeRate(firstPosting.ExchangeRate.GetValueOrDefault())
                .Build();

            var debitCredit = grossAmount > 0;
            var postingTextKey = debitCredit
                ? "ID_DIV_DEBIT_NOTE"
                : "ID_DIV_CREDIT_NOTE";

            var postingText = string.Format(_localizer.Localize(postingTextKey), transactionPostings.Count());

            transaction.AddPosting(
                debitCredit ? AccountingSide.Debit : AccountingSide.Credit,
                account,
                divAmount,
                postingText);

            transaction.SetDate(firstPosting.Date);

            // Each contra posting is booked on the side opposite its bank posting, with the amount
            // taken as gross of the looked-up VAT. Its currency comes from the contra account, and
            // a missing foreign amount falls back to the local amount.
            foreach (var posting in transactionPostings)
            {
                var postingAccount = await GetContraAccount(posting, cancellationToken);
                var vat = await GetVat(posting, cancellationToken);

                var amount = PostingAmount.OfGrossAmount(
                    AccountingAmountBuilder.Create()
                        .WithAmount(posting.Amount)
                        .WithForeignAmount(posting.FcAmount.GetValueOrDefault(posting.Amount))
                        .OfCurrency(postingAccount.Currency.Code)
                        .WithExchangeRate(posting.ExchangeRate)
                        .Build(),
                    vat);

                transaction.AddPosting(
                    posting.IsDebit ? AccountingSide.Credit : AccountingSide.Debit,
                    postingAccount,
                    amount,
                    posting.Text);
            }

            return transaction;
        }

        /// <summary>
        /// A debit posting debits the money account and credits the contra account, and a credit
        /// posting does the reverse. VAT, when present, goes on the contra account's side: Credit
        /// for a debit posting, Debit for a credit posting. A document number is set only when the
        /// posting carries one.
        /// </summary>
        private async Task<SimpleTransaction> CreateSimpleTransaction(
            Account account,
            IResultPosting posting,
            CancellationToken cancellationToken)
        {
            var contraAccount = await GetContraAccount(posting, cancellationToken);
            var transaction = new SimpleTransaction();

            if (posting.DocNum.HasValue)
            {
                transaction.SetDocumentNumber(posting.DocNum.Value);
            }

            transaction.SetDate(posting.Date);
            if (posting.IsDebit)
            {
                transaction.SetDebitAccount(account);
                transaction.SetCreditAccount(contraAccount);
            }
            else
            {
                transaction.SetDebitAccount(contraAccount);
                transaction.SetCreditAccount(account);
            }

            var vat = await GetVat(posting, cancellationToken);
            if (vat != Vat.Undefined)
            {
                transaction.SetVat(vat, posting.IsDebit == false ? AccountingSide.Debit : AccountingSide.Credit);
            }

            var amount = AccountingAmountBuilder.Create()
                .WithAmount(posting.Amount)
                .WithForeignAmount(posting.FcAmount)
                .WithExchangeRate(posting.ExchangeRate, 1)
                .OfCurrency(posting.CurrencyCode)
                .Build();

            transaction.SetAmount(amount);
            transaction.SetText(posting.Text);

            return transaction;
        }

        /// <summary>
        /// Returns Vat.Undefined for a blank code and throws when the provider has no rate for the
        /// code. Rates are cached newest first, so the first rate starting on or before the posting
        /// date applies: with rates from day 10 and day 40, a posting on day 25 gets the day-10
        /// rate. A posting older than every rate falls back to the oldest rate.
        /// </summary>
        private async Task<Vat> GetVat(
            IResultPosting posting,
            CancellationToken cancellationToken)
        {
            if (!string.IsNullOrWhiteSpace(posting.VatCode))
            {
                if (!_vats.TryGetValue(posting.VatCode, out var vatRates))
                {
                    vatRates = await _vatProvider
                        .GetAllVatRatesByCode(posting.VatCode, cancellationToken);
                    if (!vatRates.Any())
                    {
                        throw new Exception(string.Format(_localizer.Localize("ID_CANT_FIND_VAT"), posting.VatCode));
                    }
                    vatRates = vatRates.OrderByDescending(x => x.DateFrom).ToList();
                    _vats.Add(
                        posting.VatCode,
                        vatRates);
                }

                return vatRates.FirstOrDefault(rate => rate.DateFrom <= posting.Date)
                    ?? vatRates.LastOrDefault()
                    ?? Vat.Undefined;
            }

            return Vat.Undefined;
        }

        /// <summary>
        /// Checks the cache first and asks the repository only on a miss; an unknown code throws
        /// with the code in the message. The entry is stored under the account's own Code.
        /// </summary>
        private async Task<Account> GetContraAccount(
            IResultPosting posting,
            CancellationToken cancellationToken)
        {
            if (!_accounts.TryGetValue(posting.AccountCode, out var contraAccount))
            {
                contraAccount = await _accountRepository.GetAccountDataByCode(posting.AccountCode, cancellationToken);
                if (contraAccount == Account.Undefined)
                {
                    throw new Exception(string.Format(_localizer.Localize("ID_CANT_FIND_ACCOUNT"), posting.AccountCode));
                }
                _accounts.Add(contraAccount.Code, contraAccount);
            }

            return contraAccount;
        }
    }
}
