/*
 * Payment made through a bank account, with a value date and a confirmation flag set by Confirm
 * and cleared by UnConfirm. The base Payment takes the bank account's Account, so the bank account
 * must not be null. Load builds the role-specific subclass through Create, restores the common
 * state through Payment.Load with party id -1, and then sets the value date, which Payment.Load
 * does not touch.
 */
using System;
using System.Collections.Generic;
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.Payments
{
    public abstract class PaymentRun : Payment
    {
        public PaymentRun(BankAccount bankAccount)
            : base(bankAccount.Account)
        {
            BankAccount = bankAccount;
        }

        public DateTime ValueDate { get; private set; }

        public bool IsConfirmed { get; private set; }

        public BankAccount BankAccount { get; private set; }

        public override PaymentType PaymentType => PaymentType.PaymentRun;

        public void ChangeValueDate(DateTime valueDate)
        {
            ValueDate = valueDate;
        }

        public void Confirm()
        {
            IsConfirmed = true;
        }

        public void UnConfirm()
        {
            IsConfirmed = false;
        }

        public static PaymentRun Load(PersonRole personRole, BankAccount bankAccount, DateTime valueDate, Guid id, DateTime date, decimal amount, decimal FcAmount, decimal exchangeRate, bool isConfirmed, IEnumerable<PaymentDetail> paymentDetails)
        {
            PaymentRun paymentRun = PaymentRun.Create(personRole, bankAccount);
            paymentRun.IsConfirmed = isConfirmed;
            Load(paymentRun, id, -1, bankAccount.Account, date, amount, FcAmount, exchangeRate, paymentDetails);
            paymentRun.ValueDate = valueDate;
            return paymentRun;
        }

        public static PaymentRun Create(PersonRole personRole, BankAccount bankAccount)
        {
            // Any role other than PersonRole.Debtor yields a creditor run.
            if (personRole == PersonRole.Debtor) return new DebtorPaymentRun(bankAccount);
            return new CreditorPaymentRun(bankAccount);
        }
    }
}
