/*
 * Abstract payment aggregate holding a local total, a foreign-currency total, the exchange rate
 * between them and one detail per paid invoice. PayInvoice and ChangeAmounts update the totals and
 * recompute the rate through CurrencyHelper, and ChangeAmounts then rebalances every detail at the
 * new rate. Load can be called only from subclasses and restores persisted state; until it runs,
 * Id, Date and PartyId keep their defaults.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Obbenix.Core.Domain.Helpers;
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.Payments
{
    public abstract class Payment : IAggregateRoot<Guid>
    {
        IList<PaymentDetail> _paymentDetails = new List<PaymentDetail>();

        public Payment(Account account)
        {
            Account = account;
        }

        public Guid Id { get; private set; }

        public DateTime Date { get; private set; }

        public decimal Amount { get; private set; }

        public decimal FcAmount { get; private set; }

        public decimal ExchangeRate { get; private set; }

        public Account Account { get; private set; }

        public abstract PaymentType PaymentType { get; }

        public int PartyId { get; private set; }

        public abstract PersonRole PersonRole { get; }

        public IReadOnlyCollection<PaymentDetail> GetPaymentDetails()
        {
            // The wrapper is a read-only view over the current list, so details added later by
            // PayInvoice show through it. The detail objects themselves can still be changed by
            // ChangeAmounts.
            return new ReadOnlyCollection<PaymentDetail>(_paymentDetails);
        }

        public void ChangeDate(DateTime date)
        {
            Date = date;
        }

        public void PayInvoice(Guid invoiceId, decimal fcPayAmount, decimal fcDiscount, decimal fcWriteOff, decimal payAmount)
        {
            FcAmount += fcPayAmount;
            Amount += payAmount;
            // The rate comes from the running totals, not from this invoice's amounts alone.
            ExchangeRate = CurrencyHelper.CalcRate(Amount, FcAmount);
            _paymentDetails.Add(new PaymentDetail(invoiceId, fcPayAmount, fcDiscount, fcWriteOff, payAmount));
        }

        public void ChangeAmounts(decimal amount, decimal fcAmount, bool fcDriven = true)
        {
            FcAmount = fcAmount;
            Amount = amount;
            ExchangeRate = CurrencyHelper.CalcRate(Amount, FcAmount);

            foreach(var paymentDetail in _paymentDetails)
            {
                // Details are changed in place. When fcDriven is true, each foreign amount is kept
                // and the local one recalculated; otherwise the local amount is kept and the
                // foreign one recalculated.
                if (fcDriven) paymentDetail.PayAmount = CurrencyHelper.CalcAmount(paymentDetail.FcPayAmount, ExchangeRate);
                else paymentDetail.FcPayAmount = CurrencyHelper.CalcFCAmount(paymentDetail.PayAmount, ExchangeRate);
            }
        }

        protected static Payment Load(Payment payment, Guid id, int partyId, Account account, DateTime date, decimal amount, decimal FcAmount, decimal exchangeRate, IEnumerable<PaymentDetail> paymentDetails)
        {
            payment.Id = id;
            payment.PartyId = partyId;
            payment.Account = account;
            payment.Date = date;
            payment.Amount = amount;
            payment.FcAmount = FcAmount;
            payment.ExchangeRate = exchangeRate;
            // Details are copied into a new list, so later changes to the caller's sequence do not
            // reach the payment.
            payment._paymentDetails = new List<PaymentDetail>(paymentDetails);

            return payment;
        }
    }
}
