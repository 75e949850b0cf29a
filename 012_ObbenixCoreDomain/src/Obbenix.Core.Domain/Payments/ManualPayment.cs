/*
 * Manual payments in two role-specific forms. Create picks the debtor subclass when the role
 * equals PersonRole.Debtor and the creditor subclass for any other role. Load builds an instance
 * through Create and then fills id, party, date, amounts, rate and details through Payment.Load.
 */
using System;
using System.Collections.Generic;
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.Payments
{
    public abstract class ManualPayment : Payment
    {
        public ManualPayment(Account account)
            : base(account)
        {
        }

        public override PaymentType PaymentType => PaymentType.Manual;

        public static ManualPayment Load(PersonRole personRole, Account account, Guid id, int partyId, DateTime date, decimal amount, decimal FcAmount, decimal exchangeRate, IEnumerable<PaymentDetail> paymentDetails)
        {
            ManualPayment manualPayment = ManualPayment.Create(personRole, account);
            Payment.Load(manualPayment, id, partyId, account, date, amount, FcAmount, exchangeRate, paymentDetails);
            return manualPayment;
        }

        public static ManualPayment Create(PersonRole personRole, Account account)
        {
           if(personRole == PersonRole.Debtor) return new DebtorManualPayment(account);
           return new CreditorManualPayment(account);
        }
    }
}
