/*
 * Creates and stores a payment run for a set of invoice payments. The bank account is looked up by
 * account number and IBAN, and exactly one must match; otherwise a localized exception is thrown.
 * The run is built for the given person role on that account. Its date and value date are both set
 * to the given date, and its confirmation state is made to match the flag. Each payment detail is
 * then added as an invoice payment, and the run is handed to the repository, whose result is
 * returned.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Obbenix.Core.Application.Exceptions;
using Obbenix.Core.Application.Providers.Invoices;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.CamtReports.Reconciliation;
using Obbenix.Core.Common.Localization;
using Obbenix.Core.Domain.Payments;
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Application.Services.PaymentService
{
    public class PaymentService : IPaymentService
    {
        private readonly IInvoicesProvider _invoicesProvider;
        private readonly IBankAccountSelector _bankAccountSelector;
        private readonly IPaymentRepository _paymentRepository;
        private readonly ITextLocalizer _localizer;
        private readonly ILogger<PaymentService> _logger;

        public PaymentService(
            IInvoicesProvider invoicesProvider,
            IBankAccountSelector bankAccountSelector,
            IPaymentRepository paymentRepository,
            ITextLocalizer localizer,
            ILogger<PaymentService> logger)
        {
            _invoicesProvider = invoicesProvider ?? throw new ArgumentNullException(nameof(invoicesProvider));
            _bankAccountSelector = bankAccountSelector ?? throw new ArgumentNullException(nameof(bankAccountSelector));
            _paymentRepository = paymentRepository ?? throw new ArgumentNullException(nameof(paymentRepository));
            _localizer = localizer ?? throw new ArgumentNullException(nameof(localizer));
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        #region IPaymentService Members

        public async Task<Payment> PayInvoices(
            PersonRole personRole,
            DateTime date,
            string IBAN,
            string accountNum,
            bool isConfirmed,
            PaymentDetail[] details,
            CancellationToken cancellationToken)
        {
            Microsoft.Extensions.Logging.LoggerExtensions.LogTrace(_logger, $"Trying to create payment on BankAccount with IBAN/AccountNumber {IBAN}/{accountNum}");
            // The selector gets both identifiers and can return any number of accounts, so the
            // count checks below decide the outcome.
            var bankAccounts = await _bankAccountSelector.GetBankAccount(accountNum, IBAN, cancellationToken);
            var numOfBankAccount = bankAccounts.Count();
            // No matching account raises BankAccountNotFoundException with a localized message,
            // after an error log.
            if (numOfBankAccount == 0)
            {
                Microsoft.Extensions.Logging.LoggerExtensions.LogError(_logger, $"Can't find Bank Account with IBAN/AccountNumber {IBAN}/{accountNum}");
                throw new BankAccountNotFoundException(_localizer.Localize("Bank account not found"));
            }
            // Two or more matches raise MultipleBankAccountsException, so the run is never built
            // on an ambiguous account.
            if (numOfBankAccount > 1)
            {
                Microsoft.Extensions.Logging.LoggerExtensions.LogError(_logger, $"There are more than one BankAccount with IBAN/AccountNumber {IBAN}/{accountNum}");
                throw new MultipleBankAccountsException(_localizer.Localize("There are more than one bank account with such iban/number"));
            }
            // The checks above leave exactly one element, so Single returns it.
            var bankAccount = bankAccounts.Single();

            // The run's BankAccount value is rebuilt from the selected account's IBAN, number and
            // Account fields.
            var payment = PaymentRun.Create(
                personRole,
                new BankAccount(bankAccount.IBAN, bankAccount.AccountNum, bankAccount.Account)
            );

            // One date serves as both the booking date and the value date.
            payment.ChangeDate(date);
            payment.ChangeValueDate(date);

            // The current state is checked first, so Confirm or UnConfirm is called only when the
            // state has to change.
            if (isConfirmed)
            {
                if (!payment.IsConfirmed)
                    payment.Confirm();
            }
            else
            {
                if (payment.IsConfirmed)
                    payment.UnConfirm();
            }

            // Details are added in array order. An empty array stores a run with no invoice
            // payments.
            foreach (var detail in details)
            {
                // Foreign pay amount, foreign discount, foreign write-off and the local pay amount
                // are passed through unchanged.
                payment.PayInvoice(detail.InvoiceId, detail.FcPayAmount, detail.FcDiscount, detail.FcWriteOff, detail.PayAmount);
            }

            return await _paymentRepository.Add(payment, cancellationToken);
        }

        #endregion
    }
}
