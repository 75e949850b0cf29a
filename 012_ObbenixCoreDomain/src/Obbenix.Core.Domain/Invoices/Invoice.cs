/*
 * Keeps an invoice's amounts, positions and payment terms consistent with each other. SetAmount
 * spreads a new total over the positions in proportion to their current share, and the last
 * position takes whatever is left. DueDate is always derived as Date plus the payment term's due
 * days, and it is recomputed whenever the date or the term changes. Discounts look up the payment
 * term detail that matches the days elapsed since the invoice date. Create builds a new invoice
 * with Undefined amounts, while Load rebuilds one from stored values.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.Invoices
{
    public class Invoice : IAggregateRoot<Guid>
    {
        List<InvoicePosition> _invoicePositions;

        private Invoice()
        {
            _invoicePositions = new List<InvoicePosition>();
        }

        public Guid Id { get; private set; }

        public DateTime Date { get; set; }

        public DateTime DueDate { get; private set; }

        public int InvoiceNum { get; private set; }

        public AccountingAmount TotalAmount { get; private set; }

        public AccountingAmount NotConfirmedBalance { get; private set; }

        public string ReferenceNumber { get; private set; }

        public string Text { get; private set; }

        public PaymentTerm PaymentTerm { get; private set; }

        public PaymentMethod PaymentMethod { get; private set; }

        public bool IsDiscountSwissRounded { get; private set; }

        public bool Deleted { get; private set; }

        public bool Paid { get; private set; }

        public PersonRole PersonRole { get; private set; }

        public void SetAmount(AccountingAmount amount)
        {
            // An unchanged amount returns early and leaves the positions untouched.
            if (TotalAmount == amount) return;

            if (_invoicePositions.Count > 0)
            {
                if (_invoicePositions.Count == 1)
                {
                    // A single position simply takes the whole new amount, so no ratio or rounding
                    // is involved.
                    _invoicePositions[0] = _invoicePositions[0].CreateCopyWithNewAmount(amount);
                }
                else
                {
                    AccountingAmount restAmountToDistribute = amount;
                    // The ratio scales every position, e.g. a total of 100 changed to 150 gives
                    // 1.5. A current total of zero gives a ratio of 1, so the positions keep their
                    // gross amounts.
                    var ratio = TotalAmount.Value == decimal.Zero ? decimal.One : amount.Value / TotalAmount.Value;

                    // The loop stops before the last position, which later receives the remainder.
                    for (int i = 0; i < _invoicePositions.Count - 1; i++)
                    {
                        var position = _invoicePositions[i];
                        var distributedGrossAmount = (position.Amount.GrossAmount * ratio).Round(IsDiscountSwissRounded);
                        // The distributed amount is built with the exchange rate and currency of
                        // the new amount before it is subtracted from the rest.
                        var distributetedAmount = AccountingAmountBuilder.Create().WithAmount(distributedGrossAmount.Value)
                            .WithExchangeRate(restAmountToDistribute.CurrencyAmount.ExchangeRate.Rate, restAmountToDistribute.CurrencyAmount.ExchangeRate.Unit)
                            .OfCurrency(restAmountToDistribute.CurrencyAmount.Currency.Code)
                            .Build();
                        restAmountToDistribute -= distributetedAmount;
                        _invoicePositions[i] = position.CreateCopyWithNewAmount(distributedGrossAmount);
                    }

                    // The last position gets whatever rounding left over, so the positions add up
                    // exactly to the new amount. For example, positions of 30 and 70 with a new
                    // total of 150 become 45 and 105.
                    _invoicePositions[_invoicePositions.Count - 1] = _invoicePositions[_invoicePositions.Count - 1].CreateCopyWithNewAmount(restAmountToDistribute);

                }
            }

            TotalAmount = amount;

        }

        public void SetText(string text)
        {
            Text = text;
        }

        public void SetReferenceNumber(string referenceNumber)
        {
            ReferenceNumber = referenceNumber;
        }

        public void SetDate(DateTime date)
        {
            Date = date;
            // This needs PaymentTerm to be set, which Create does before returning.
            DueDate = Date.AddDays(PaymentTerm.DueDays);
        }

        public void SetPayterm(PaymentTerm payterm)
        {
            PaymentTerm = payterm;
            DueDate = Date.AddDays(payterm.DueDays);
        }

        public void SetPaymentMethod(PaymentMethod paymentMethod)
        {
            PaymentMethod = paymentMethod;
        }

        public void AddPosition(InvoicePosition position)
        {
            _invoicePositions.Add(position);
        }

        public IReadOnlyList<InvoicePosition> GetPositions()
        {
            return _invoicePositions.AsReadOnly();
        }

        public AccountingAmount CalcRealDiscount(DateTime date)
        {
            return CalculateDiscountAmount(date, NotConfirmedBalance, false);
        }

        public AccountingAmount CalcDiscount(DateTime date)
        {
            return CalculateDiscountAmount(date, NotConfirmedBalance, true);
        }

        AccountingAmount CalculateDiscountAmount(DateTime date, AccountingAmount balance, bool applySwissRounding)
        {
            // Only whole days count, so a partial day is dropped.
            var days = (date - Date).Days;
            var paymentTermDetail = GetPaytermDetail(days);
            // When no payment term detail matches, the discount is zero.
            var discountAmount = balance * (paymentTermDetail?.DiscountPercent ?? decimal.Zero) / 100;

            // Rounding is applied only when the caller asks for it and the invoice is flagged for
            // Swiss rounding. CalcRealDiscount therefore always returns the unrounded value.
            if (!applySwissRounding || !IsDiscountSwissRounded) return discountAmount;

            return discountAmount.Round(true);
        }

        PaymentTermDetail GetPaytermDetail(int days)
        {
            // Picks the tightest window that still covers the elapsed days. With details for 10
            // and 30 days, 15 elapsed days selects the 30-day detail, and 40 days selects none.
            return PaymentTerm.PaymentTermDetails.Where(pd => pd.WithinDays >= days).OrderBy(pd => pd.WithinDays).FirstOrDefault();
        }

        public static Invoice Create(Guid id, PersonRole personRole, PaymentMethod paymentMethod, PaymentTerm paymentTerm)
        {
            Invoice invoice = new Invoice() { Id = id, PersonRole = personRole };
            invoice.SetPaymentMethod(paymentMethod);
            invoice.SetPayterm(paymentTerm);
            invoice.TotalAmount = AccountingAmount.Undefined;
            invoice.NotConfirmedBalance = AccountingAmount.Undefined;

            return invoice;
        }

        public static Invoice Load(Guid id, PersonRole personRole, int invoiceNumber, PaymentMethod paymentMethod, string referenceNumber, Date date, string text, AccountingAmount totalAmount, AccountingAmount notConfirmedBalance, bool isDiscountSwissRounded,
            PaymentTerm paymentTerm, bool deleted, bool paid, IEnumerable<InvoicePosition> positions)
        {
                
            var invoice = new Invoice { Id = id, PersonRole = personRole, InvoiceNum = invoiceNumber, PaymentMethod = paymentMethod, ReferenceNumber = referenceNumber,
                TotalAmount = totalAmount, NotConfirmedBalance = notConfirmedBalance, PaymentTerm = paymentTerm, Date = date, IsDiscountSwissRounded = isDiscountSwissRounded,
                _invoicePositions = positions.ToList(), Text = text, Deleted = deleted, Paid = paid
            };
            // DueDate is not taken from storage but derived again here. A null term gives a
            // DueDate equal to Date.
            invoice.DueDate = invoice.Date.AddDays(paymentTerm?.DueDays ?? 0);
            return invoice;
        }
    }
}
