/*
 * Declares an async call that pays invoices listed as PaymentDetail entries and returns a single
 * Payment.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Domain.Payments;
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Application.Services.PaymentService
{
    public interface IPaymentService
    {
        /// <summary>
        /// The account is identified by both the IBAN and accountNum parameters.
        /// </summary>
        Task<Payment> PayInvoices(PersonRole personRole, DateTime date, string IBAN, string accountNum,  bool isConfirmed, PaymentDetail[] details, CancellationToken cancellationToken);
    }
}
