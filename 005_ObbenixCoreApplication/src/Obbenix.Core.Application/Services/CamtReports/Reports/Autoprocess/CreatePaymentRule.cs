/*
 * Decides whether a bank statement transaction can be booked automatically as an invoice payment,
 * and then books it. CanProcess accepts a transaction only when its single error says it is
 * unrecognized or has no payment yet. Each posting must also lead to an invoice whose currency
 * fits, and while checking it tags postings with partial, over or double payment errors. Process
 * repeats the same invoice search for each posting, splits any shortfall into discount and
 * write-off within the configured tolerances, and pays all of one transaction's invoices in a
 * single PayInvoices call. Both methods load reconciliation settings and build the preferred
 * finder the same way, so the invoices they find come from the same inputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.Invoices;
using Obbenix.Core.Application.Services.Invoices.Dto;
using Obbenix.Core.Application.Services.PaymentService;
using Obbenix.Core.Common.DTO.Invoices;
using Obbenix.Core.Common.Helpers;
using Obbenix.Core.Common.Reconciliation;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.Extension;
using Obbenix.Core.Domain.Payments;
using Obbenix.Core.Domain.Shared.ValueObjects;
using PaymentDetail = Obbenix.Core.Domain.Payments.PaymentDetail;

namespace Obbenix.Core.Application.Services.CamtReports.Reports.Autoprocess
{
    public class CreatePaymentRule : ICreatePaymentRule, IAutoprocessorRule
    {
        private readonly IInvoiceFinder _invoicesFinder;
        private readonly IInvoiceReadOnlyRepository _invoicesRepository;
        private readonly IPaymentService _paymentService;
        private readonly IReconciliationSettingsRepository _reconciliationSettingsRepository;

        public CreatePaymentRule(IInvoiceFinder invoicesFinder, IInvoiceReadOnlyRepository invoicesRepository, IPaymentService paymentService, IReconciliationSettingsRepository reconciliationSettingsRepository)
        {
            this._invoicesFinder = invoicesFinder ?? throw new ArgumentNullException(nameof(invoicesFinder));
            this._invoicesRepository = invoicesRepository ?? throw new ArgumentNullException(nameof(invoicesRepository));
            this._paymentService = paymentService ?? throw new ArgumentNullException(nameof(paymentService));
            this._reconciliationSettingsRepository = reconciliationSettingsRepository ?? throw new ArgumentNullException(nameof(reconciliationSettingsRepository));
        }

        /// <summary>
        /// Besides returning the answer, this appends payment errors to the posting compare
        /// results, so calling it changes the transaction it checks.
        /// </summary>
        public async Task<bool> CanProcess(StatementCompareResult statementCompareResult, TransactionCompareResult transactionCompareResult, CancellationToken cancellationToken)
        {
            if (transactionCompareResult.Source == null)
                return false;
            // By operator precedence this rejects more than one error, and also a single error
            // that is neither Unrecognized nor PaymentNotCreated. An empty error list fails too,
            // so exactly one of those two errors must be present.
            if (transactionCompareResult.Errors.Length > 1 || !transactionCompareResult.Errors.ContainsError<Unrecognized>()
                                                       && !transactionCompareResult.Errors.ContainsError<PaymentNotCreated>())
                return false;
            if (transactionCompareResult.Source.Postings == null || transactionCompareResult.Source.Postings.Length == 0)
                return false;
            InvoicePaymentSettings setting = await _reconciliationSettingsRepository.Get(cancellationToken);
            PreferredInvoiceFinder prefferredInvoiceFinder = CreatePreffredInvoiceFinder(setting, statementCompareResult.Target);
            foreach (PostingCompareResult postingCompareResult in transactionCompareResult.PostingCompareResults)
            {
                CamtPosting posting = postingCompareResult.Source;
                // A posting with neither a reference number nor a party name gives the invoice
                // search nothing to match on, so the whole transaction is rejected.
                if (string.IsNullOrWhiteSpace(posting.ReferenceNumber) && string.IsNullOrWhiteSpace(posting.PartyName))
                    return false;
                var filter = CreateInvoiceFilter(transactionCompareResult, posting);
                var invoice = await _invoicesFinder.FindInvoice(setting, filter, prefferredInvoiceFinder, cancellationToken);
                if (invoice == null)
                    return false;
                // A null currency code is treated as empty on both sides, so a null invoice
                // currency only matches a null or empty posting currency.
                string currencyCode = invoice.CurrencyCode ?? string.Empty;
                // The statement's currency can stand in for the posting currency only when the
                // statement is in key currency and the invoice uses that same currency. Otherwise
                // the invoice must match the posting itself. Example: statement CHF key currency,
                // invoice EUR, posting CHF gives EUR != CHF and a rejection.
                if (!statementCompareResult.Target.IsKeyCurrency || currencyCode != statementCompareResult.Target.CurrencyCode)
                {
                    if (currencyCode != (posting.CurrencyCode ?? string.Empty))
                        return false;
                }
                // The amount check runs only when posting and invoice amounts are in the same
                // currency. With a CHF key-currency statement, a CHF invoice and an EUR posting,
                // the transaction is accepted but no payment error is recorded.
                if (string.IsNullOrEmpty(posting.CurrencyCode) || currencyCode == posting.CurrencyCode)
                {
                    InvoicePaymentError invoicePaymentError = CheckPaymentError(invoice, posting, transactionCompareResult.Source.Date);
                    if (invoicePaymentError != null)
                        postingCompareResult.Errors = postingCompareResult.Errors.Append(invoicePaymentError).ToArray();
                }
            }
            return true;
        }

        /// <summary>
        /// Compares the invoice's unconfirmed balance with the posting amount. With balance 100:
        /// amount 100 returns null, 60 returns PartialPayment, and 120 returns OverPayment. With
        /// balance 0, total 100 and amount 100 it returns DoublePayment, and this check must come
        /// before the over-payment one, which would otherwise catch it.
        /// </summary>
        private InvoicePaymentError CheckPaymentError(Invoice invoice, CamtPosting posting, DateTime paymentDate)
        {
            if (invoice.NotConfirmedBalance == posting.Amount)
                return null;
            if (invoice.NotConfirmedBalance == 0 && invoice.TotalAmount == posting.Amount)
                return new DoublePayment();
            if (invoice.NotConfirmedBalance > posting.Amount)
                return new PartialPayment();
            if (invoice.NotConfirmedBalance < posting.Amount)
                return new OverPayment();
            return null;
        }

        public async Task Process(StatementCompareResult statementCompareResult, IEnumerable<TransactionCompareResult> results, CancellationToken cancellationToken)
        {
            InvoicePaymentSettings setting = await _reconciliationSettingsRepository.Get(cancellationToken);
            foreach (var result in results)
            {
                // Every posting of a transaction is collected into one payment call, which uses
                // the transaction's direction, date and confirmation state.
                PersonRole personRole = result.Source.IsDebtorPayment ? PersonRole.Debtor : PersonRole.Creditor;
                List<PaymentDetail> paymentDetails = new List<PaymentDetail>();
                PreferredInvoiceFinder prefferredInvoiceFinder = CreatePreffredInvoiceFinder(setting, statementCompareResult.Target);
                foreach (CamtPosting posting in result.Source.Postings)
                {
                    cancellationToken.ThrowIfCancellationRequested();
                    var filter = CreateInvoiceFilter(result, posting);
                    var invoice = await _invoicesFinder.FindInvoice(setting, filter, prefferredInvoiceFinder, cancellationToken);
                    if (invoice == null)
                        return;
                    // The full invoice is reloaded from the repository because discount
                    // calculation and the payment method's account currency come from the stored
                    // entity, not the finder result.
                    var dbInvoice = await _invoicesRepository.Get(invoice.InvoiceId, cancellationToken);

                    AccountingAmount discount = AccountingAmount.Undefined;
                    AccountingAmount writeOff = AccountingAmount.Undefined;
                    AccountingAmountBuilder amountBuilder = AccountingAmountBuilder.Create().WithAmount(posting.Amount);
                    var currencyCode = dbInvoice.PaymentMethod.Account.Currency.Code ?? string.Empty;
                    // This is the same key-currency rule as in CanProcess, but it reads the
                    // invoice's payment account currency here.
                    var isKeyCurrency = statementCompareResult.Target.IsKeyCurrency && currencyCode == statementCompareResult.Target.CurrencyCode;
                    // In key currency the posting's local amount is also the foreign amount, with
                    // rate 1. Otherwise the posting's foreign amount, currency and exchange rate
                    // are used.
                    amountBuilder
                        .WithForeignAmount(isKeyCurrency ? posting.Amount : posting.AmountFc)
                        .OfCurrency(isKeyCurrency ? currencyCode : posting.CurrencyCode)
                        .WithExchangeRate(isKeyCurrency ? 1 : posting.ExchangeRate);
                    var paidAmount = amountBuilder.Build();
                    if (paidAmount < dbInvoice.NotConfirmedBalance)
                    {
                        // The larger of the two discount calculations for the transaction date is
                        // taken as the discount the invoice allows.
                        AccountingAmount discountAmount = dbInvoice.CalcDiscount(result.Source.Date);
                        AccountingAmount realDiscountAmount = dbInvoice.CalcRealDiscount(result.Source.Date);
                        if (discountAmount < realDiscountAmount)
                            discountAmount = realDiscountAmount;
                        AccountingAmount diff = dbInvoice.NotConfirmedBalance - paidAmount;
                        // Both tolerances from the settings are expressed in the invoice's
                        // total-amount currency and exchange rate, so they can be added to the
                        // invoice discount and compared with the shortfall.
                        AccountingAmountBuilder builder = AccountingAmountBuilder.Create()
                            .WithAmount(setting.ToleranceDiscount)
                            .WithExchangeRate(dbInvoice.TotalAmount.CurrencyAmount.ExchangeRate)
                            .OfCurrency(dbInvoice.TotalAmount.CurrencyAmount.Currency.Code);
                        AccountingAmountBuilder builder2 = AccountingAmountBuilder.Create()
                            .WithAmount(setting.ToleranceWriteOff)
                            .WithExchangeRate(dbInvoice.TotalAmount.CurrencyAmount.ExchangeRate)
                            .OfCurrency(dbInvoice.TotalAmount.CurrencyAmount.Currency.Code);
                        AccountingAmount toleranceDiscountAmount = builder.Build();
                        AccountingAmount toleranceWriteOffAmount = builder2.Build();
                        // Example: balance 100, paid 95, diff 5, allowed discount 3, discount
                        // tolerance 1, write-off tolerance 2. Since 3+1=4 < 5 and 4+2=6 >= 5,
                        // discount becomes 4 and write-off 1. Had the diff been 4, all of it would
                        // be discount. If it exceeded 6, both stay Undefined and the payment stays
                        // partial.
                        if (discountAmount + toleranceDiscountAmount >= diff)
                            discount = diff;
                        else if (discountAmount + toleranceDiscountAmount + toleranceWriteOffAmount >= diff)
                        {
                            discount = discountAmount + toleranceDiscountAmount;
                            writeOff = diff - discount;
                        }
                    }

                    // The paid amount is in the invoice's currency: the posting amount in key
                    // currency, otherwise the foreign amount. The local posting amount is passed
                    // alongside it.
                    var item = new PaymentDetail(
                        dbInvoice.Id,
                        isKeyCurrency ? posting.Amount : posting.AmountFc,
                        discount.CurrencyAmount.Value,
                        writeOff.CurrencyAmount.Value,
                        posting.Amount);
                    paymentDetails.Add(item);
                }
                await _paymentService.PayInvoices(personRole, result.Source.Date, statementCompareResult.Source.IBAN, statementCompareResult.Source.AccountNumber, result.Source.Confirmed, paymentDetails.ToArray(), cancellationToken);
            }
        }

        /// <summary>
        /// Packs the settings' tolerances and rounding flag with the statement's currency and
        /// key-currency flag. CanProcess and Process both build it this way so their invoice
        /// searches agree.
        /// </summary>
        private PreferredInvoiceFinder CreatePreffredInvoiceFinder(InvoicePaymentSettings settings, DbStatement dbStatement)
        {
            return new(settings.ToleranceDiscount, settings.ToleranceWriteOff, settings.ToleranceDays, settings.DiscountSwissRounded, dbStatement.CurrencyCode, dbStatement.IsKeyCurrency);
        }

        /// <summary>
        /// The party name is normalized before searching, and direction, value date and both
        /// amounts narrow the match.
        /// </summary>
        private Application.Providers.Invoices.InvoiceFilter CreateInvoiceFilter(TransactionCompareResult transactionCompareResult, CamtPosting posting)
        {
            return new Providers.Invoices.InvoiceFilter
            {
                PersonRole = transactionCompareResult.Source.IsDebtorPayment ? PersonRole.Debtor : PersonRole.Creditor,
                ReferenceNumber = posting.ReferenceNumber,
                PartyName = InvoiceHelper.GetNormalizedString(posting.PartyName),
                ValueDate = transactionCompareResult.Source.ValueDate,
                Amount = posting.Amount,
                AmountFc = posting.AmountFc
            };
        }
    }
}
