/*
 * Picks the invoice that an incoming payment most likely settles, then splits any shortfall
 * against the open balance into a discount and a write-off. GetPreferredPaymentDetail narrows the
 * candidates by reference number and then by party name. GetPrefferedInvoice then tries, in order:
 * an exact balance match, a gap within the discount, within the discount plus tolerance, within
 * the write-off tolerance, and finally the closest balance when allowed. _processedIds carries
 * state across calls, so one instance should serve one batch of payments, letting later payments
 * skip invoices matched earlier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Obbenix.Core.Application.Services.Invoices.Dto;
using Obbenix.Core.Common.DTO.Invoices;
using Obbenix.Core.Common.Helpers;

namespace Obbenix.Core.Application.Services.Invoices
{
    public class PreferredInvoiceFinder
    {
        /// <summary>
        /// Ids of invoices matched by this instance; it only grows, one id per successful call.
        /// </summary>
        private readonly HashSet<Guid> _processedIds = new HashSet<Guid>();

        private readonly int _toleranceDays;
        private readonly decimal _toleranceDiscount;
        private readonly decimal _toleranceWriteoff;
        private readonly bool _isDiscountSwissRounded;
        private readonly bool _isKeyKurrency;
        private readonly string _currencyCode;

        public PreferredInvoiceFinder(decimal toleranceDiscount, decimal toleranceWriteoff, int toleranceDays,
            bool isDiscountSwissRounded, string currencyCode, bool isKeyCurrency)
        {
            _toleranceDays = toleranceDays;
            _toleranceDiscount = toleranceDiscount;
            _toleranceWriteoff = toleranceWriteoff;
            _isDiscountSwissRounded = isDiscountSwissRounded;
            _isKeyKurrency = isKeyCurrency;
            _currencyCode = currencyCode;
        }

        public PaymentDetail GetPreferredPaymentDetail(IEnumerable<Invoice> inputInvoices, string reference,
            string partyName, decimal toPay, decimal toPayKc, bool returnIfAny)
        {
            // LINQ sorting is stable, so invoices with equal NotConfirmedBalance stay in ascending
            // InvoiceDate order under the descending balance sort.
            var invoices = inputInvoices.OrderBy(i => i.InvoiceDate).OrderByDescending(i => i.NotConfirmedBalance)
                .ToList();

            List<Invoice> prefInvoices = null;
            if (!string.IsNullOrWhiteSpace(reference))
                prefInvoices = invoices.Where(i => i.ReferenceNumber == reference).ToList();

            // A reference hit forces the closest-balance fallback and keeps already processed
            // invoices, so two payments with the same reference can both resolve to one invoice.
            if ((prefInvoices != null) && prefInvoices.Any())
            {
                returnIfAny = true;
                invoices = prefInvoices;
            }
            else
            {
                // Without a reference hit, invoices matched by earlier calls are dropped from the
                // candidates.
                invoices = invoices.Where(i => !_processedIds.Contains(i.InvoiceId)).ToList();
            }

            if (!string.IsNullOrWhiteSpace(partyName))
            {
                var prefInvoices1 = invoices
                    .Where(i => InvoiceHelper.AreEqualWithoutUmlauds(i.PartyName,partyName)).ToList();
                // The party-name filter only narrows the list when it leaves at least one invoice;
                // otherwise the wider list is kept.
                if (prefInvoices1.Any())
                    invoices = prefInvoices1;
            }

            var result = GetPrefferedInvoice(invoices, returnIfAny, toPay, toPayKc);
            if (result != null)
            {
                _processedIds.Add(result.InvoiceId);
                var paymentDetail = new PaymentDetail();
                paymentDetail.InvoiceId = result.InvoiceId;
                paymentDetail.PartyId = result.PartyId;
                // The amount is chosen per invoice, so toPayKc applies when the matched invoice's
                // currency is _currencyCode and _isKeyKurrency is set.
                ApplyDiscountAndWriteoff(GetAmount(toPay, toPayKc, result), result, paymentDetail);
                return paymentDetail;
            }

            return null;
        }

        private Invoice GetPrefferedInvoice(IEnumerable<Invoice> invoices, bool preferAtLeastOne, decimal toPay, decimal toPayKc)
        {
            // Among exact matches, an unprocessed invoice is preferred; a processed one can still
            // be returned, which happens only on the reference path because the other path already
            // filtered them out.
            var amountInvoices = invoices.Where(i => i.NotConfirmedBalance == GetAmount(toPay, toPayKc, i)).ToList();

            var notProcessed =
                amountInvoices.Where(x => !_processedIds.Contains(x.InvoiceId))
                    .FirstOrDefault() ?? amountInvoices.FirstOrDefault();

            if (notProcessed != null)
                return notProcessed;


            // Each tier accepts only underpayments (balance at least the amount). Example: balance
            // 100, discount 2, payment 98.5 gives a gap of 1.5, which is at most 2, so the invoice
            // is in this tier.
            var discountInvoices = invoices
                .Where(i => i.NotConfirmedBalance - GetAmount(toPay, toPayKc, i) >= 0 &&
                            i.NotConfirmedBalance - GetAmount(toPay, toPayKc, i) <= GetDiscount(i)).ToList();
            if (discountInvoices.Any())
                return GetInvoiceWithClosestBalance(discountInvoices, toPay, toPayKc);

            // Tolerance widens the discount only for invoices that have a discount, since
            // GetDiscountWithTolerance returns 0 otherwise.
            var discountToleranceInvoices = invoices.Where(i =>
                i.NotConfirmedBalance - GetAmount(toPay, toPayKc, i) >= 0 &&
                i.NotConfirmedBalance - GetAmount(toPay, toPayKc, i) <= GetDiscountWithTolerance(i)).ToList();

            if (discountToleranceInvoices.Any())
                return GetInvoiceWithClosestBalance(discountToleranceInvoices, toPay, toPayKc);

            // Only invoices without a discount get the write-off tolerance; for the others,
            // GetWriteOff is 0 and a gap of zero was already caught as an exact match.
            var withWriteoffInvoices = invoices.Where(i =>
                i.NotConfirmedBalance - GetAmount(toPay, toPayKc, i) >= 0 &&
                i.NotConfirmedBalance - GetAmount(toPay, toPayKc, i) <= GetWriteOff(i)).ToList();
            if (withWriteoffInvoices.Any())
                return GetInvoiceWithClosestBalance(withWriteoffInvoices, toPay, toPayKc);

            // Last resort: when a reference hit or the caller asked for it, the closest balance
            // wins, even for overpayments.
            if (preferAtLeastOne && invoices.Any())
                return GetInvoiceWithClosestBalance(invoices, toPay, toPayKc);

            return null;
        }

        private Invoice GetInvoiceWithClosestBalance(IEnumerable<Invoice> invoices, decimal toPay, decimal toPayKc)
        {
            // Because the comparison uses <=, ties keep the earlier invoice in list order.
            // Aggregate throws on an empty sequence, but every caller passes a non-empty list.
            return invoices.Aggregate((i1, i2) => Math.Abs(i1.NotConfirmedBalance - GetAmount(toPay, toPayKc, i1)) <=
                                                  Math.Abs(i2.NotConfirmedBalance - GetAmount(toPay, toPayKc, i2))
                ? i1
                : i2);
        }

        private decimal GetAmount(decimal toPay, decimal toPayKc, Invoice invoice)
        {
            return _isKeyKurrency && invoice.CurrencyCode == _currencyCode ? toPayKc : toPay;
        }

        private decimal GetDiscount(Invoice invoice)
        {
            return InvoiceHelper.GetInvoiceDiscount(invoice, _isDiscountSwissRounded);
        }

        private decimal GetDiscountWithTolerance(Invoice invoice)
        {
            var discount = GetDiscount(invoice);
            // With no discount, the tolerance is not added, so such invoices never match the
            // discount tiers.
            return discount != 0 ? discount + _toleranceDiscount : 0;
        }

        private decimal GetWriteOff(Invoice invoice)
        {
            // Write-off tolerance is offered only when the invoice has no discount.
            return GetDiscount(invoice) != 0 ? 0 : _toleranceWriteoff ;
        }

        /// <summary>
        /// Example: balance 100, discount 2, tolerance discount 0.5, tolerance write-off 1. Paying
        /// 97 gives a gap of 3, which is at most 3.5, so the discount is 2.5 and the write-off 0.5.
        /// Paying 96 gives a gap of 4, so the discount is 2.5, the write-off is 0, and the rest
        /// stays open. With no gap or an overpayment, Discount and WriteOff remain 0.
        /// </summary>
        private void ApplyDiscountAndWriteoff(decimal toPay, Invoice invoice, PaymentDetail paymentDetail)
        {
            var diff = invoice.NotConfirmedBalance - toPay;

            paymentDetail.ToPay = toPay;

            if (diff > 0)
            {
                var discount = InvoiceHelper.GetInvoiceDiscount(invoice, _isDiscountSwissRounded);
                decimal writeoff;
                var discountWithTolerance = discount == 0 ? 0 : discount + _toleranceDiscount;

                // When the invoice has no discount, discountWithTolerance is 0, so a positive gap
                // falls to the next branch and becomes a write-off as long as it is within
                // _toleranceWriteoff.
                if (diff <= discountWithTolerance)
                {
                    discount = diff;
                    writeoff = 0;
                }
                else if (diff <= discountWithTolerance + _toleranceWriteoff)
                {
                    discount = discountWithTolerance;
                    writeoff = diff - discountWithTolerance;
                }
                else
                {
                    discount = discountWithTolerance;
                    writeoff = 0;
                }

                paymentDetail.Discount = discount;
                paymentDetail.WriteOff = writeoff;
            }
        }
    }
}
