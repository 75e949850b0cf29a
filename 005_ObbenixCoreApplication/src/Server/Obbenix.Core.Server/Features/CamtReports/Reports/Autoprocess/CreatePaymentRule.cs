/*
 * Autoprocessor rule that turns unrecognized statement transactions into invoice payments.
 * CanProcess accepts a compare result only when every posting's reference number leads to exactly
 * one invoice for the payment's person role. Process runs those lookups again for each accepted
 * result and works out a discount and write-off for each posting. It then sends all of one
 * result's postings to the payment service in a single PayInvoices call.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Application.Services.CamtReports.Reports.Autoprocess;
using Obbenix.Core.Application.Services.PaymentService;
using Obbenix.Core.Common.Reconciliation;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.Extension;
using Obbenix.Core.Domain.Payments;

namespace Obbenix.Core.Server.Features.CamtReports.Reports.Autoprocess
{
    public class CreatePaymentRule : ICreatePaymentRule, IAutoprocessorRule
    {
        private readonly IInvoiceRepository _invoiceRepository;
        private readonly IPaymentService _paymentService;
        private readonly IReconciliationSettingsRepository _reconciliationSettingsRepository;

        public CreatePaymentRule(
            IInvoiceRepository invoiceRepository,
            IPaymentService paymentService,
            IReconciliationSettingsRepository reconciliationSettingsRepository)
        {
            _invoiceRepository = invoiceRepository ?? throw new ArgumentNullException(nameof(invoiceRepository));
            _paymentService = paymentService ?? throw new ArgumentNullException(nameof(paymentService));
            _reconciliationSettingsRepository = reconciliationSettingsRepository ?? throw new ArgumentNullException(nameof(reconciliationSettingsRepository));
        }

        public async Task<bool> CanProcess(TransactionCompareResult transactionCompareResult, CancellationToken cancellationToken)
        {
            if (transactionCompareResult.Source == null)
            {
                return false;
            }

            // Taken together with the next check, the only error allowed is a single Unrecognized
            // one. A result with any other error, or with more than one error, is left to other
            // rules.
            if (transactionCompareResult.Errors.Length > 1)
            {
                return false;
            }

            if (!transactionCompareResult.Errors.ContainsError<Unrecognized>())
            {
                return false;
            }

            // Read source - check if references are found
            if (transactionCompareResult.Source.Postings == null || transactionCompareResult.Source.Postings.Length == 0)
            {
                return false;
            }

            // If any posting has no reference number, or its reference matches zero or several
            // invoices, the whole transaction is rejected. A transaction is never paid in part.
            foreach (var statementEntryDetail in transactionCompareResult.Source.Postings)
            {
                if (string.IsNullOrWhiteSpace(statementEntryDetail.ReferenceNumber))
                {
                    return false;
                }

                // Debtor payments are matched against debtor invoices and all other payments
                // against creditor invoices. Process picks the role the same way.
                var personRole = transactionCompareResult.Source.IsDebtorPayment ? Obbenix.Core.Domain.Shared.ValueObjects.PersonRole.Debtor : Obbenix.Core.Domain.Shared.ValueObjects.PersonRole.Creditor;

                var invoices = await this._invoiceRepository.FindInvoicesByReferenceNumber(statementEntryDetail.ReferenceNumber, personRole, cancellationToken);

                if (invoices.Count() != 1)
                {
                    return false;
                }
            }

            return true;
        }

        public async Task Process(CamtStatement statement, System.Collections.Generic.IEnumerable<TransactionCompareResult> results, CancellationToken cancellationToken)
        {
            // Discount and write-off tolerances are read once and shared by every result in the
            // batch.
            var setting = await this._reconciliationSettingsRepository.Get(cancellationToken);

            foreach (var result in results)
            {
                var personRole = result.Source.IsDebtorPayment ? Obbenix.Core.Domain.Shared.ValueObjects.PersonRole.Debtor : Obbenix.Core.Domain.Shared.ValueObjects.PersonRole.Creditor;

                var paymentDetails = new System.Collections.Generic.List<PaymentDetail>();
                foreach (var posting in result.Source.Postings)
                {
                    cancellationToken.ThrowIfCancellationRequested();

                    var invoices = await this._invoiceRepository.FindInvoicesByReferenceNumber(posting.ReferenceNumber, personRole, cancellationToken);

                    if (invoices.Count() != 1)
                    {
                        // If a lookup no longer returns exactly one invoice, the method returns at
                        // once. This result and all later ones in the batch are not paid.
                        return;
                    }

                    var invoice = invoices.First();

                    decimal discount = 0;
                    decimal writeOff = 0;
                    // A shortfall is covered only when the payment is below the unconfirmed
                    // balance. For example, with a balance of 100, a payment of 90, a discount of
                    // 6, a discount tolerance of 2 and a write-off tolerance of 5, the remainder
                    // is 10. Since 8 < 10 ≤ 13, the discount is 8 and the write-off is 2. A
                    // remainder of 8 or less is booked fully as discount. A remainder above 13
                    // leaves both at zero, so the invoice is paid in part.
                    if (posting.AmountFc < invoice.FcNotConfirmedBalance)
                    {
                        // The larger of the two discounts computed for the payment date is used.
                        decimal calcDiscount = Math.Max(invoice.CalcFcDiscount(result.Source.Date), invoice.CalcRealFcDiscount(result.Source.Date));
                        var calcRemainder = invoice.FcNotConfirmedBalance - posting.AmountFc;

                        if (calcDiscount + setting.ToleranceDiscount >= calcRemainder)
                        {
                            discount = calcRemainder;
                        }
                        else if (calcDiscount + setting.ToleranceDiscount + setting.ToleranceWriteOff >= calcRemainder)
                        {
                            discount = calcDiscount + setting.ToleranceDiscount;
                            writeOff = calcRemainder - discount;
                        }
                    }

                    var paymentDetail = new PaymentDetail(invoices.First().Id, posting.AmountFc, discount, writeOff, posting.Amount);
                    paymentDetails.Add(paymentDetail);
                }

                // One call per result pays all of its postings, using the statement's IBAN and
                // account number.
                await _paymentService.PayInvoices(personRole, result.Source.Date, statement.IBAN, statement.AccountNumber, result.Source.Confirmed, paymentDetails.ToArray(), cancellationToken);
            }
        }
    }
}
