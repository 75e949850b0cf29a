/*
 * This rule accepts a compared transaction only when its sole mismatch is the amount, or the
 * amount together with the confirmation state, and then corrects the stored payment to match the
 * source side. CanProcess screens each result. Process loads the payment by the target's
 * TransactionID, brings a payment run's confirmation in line with the source, overwrites the
 * amounts and saves it. Process reads Source and Target without null checks, so it expects results
 * that CanProcess accepted.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Common.Reconciliation;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Common.Reconciliation.Entities;
using Obbenix.Core.Common.Reconciliation.Extension;
using Obbenix.Core.Domain.Payments;
using Obbenix.Core.Server.Features.CamtReports.Reports.Autoprocess;

namespace Obbenix.Core.Application.Services.CamtReports.Reports.Autoprocess
{
    public class FixPaymentRateRule : IAutoprocessorRule
    {
        private IPaymentRepository _paymentRepository;

        /// <summary>
        /// True only for exactly one error that is WrongAmount; for example [WrongAmount] matches,
        /// while [WrongAmount, WrongConfirmed] does not.
        /// </summary>
        private readonly Func<CompareError[], bool> wrongAmount = errors =>
            errors.Length == 1
            && errors.ContainsError<WrongAmount>();

        /// <summary>
        /// True only for exactly two errors, one WrongConfirmed and one WrongAmount, in either
        /// order.
        /// </summary>
        private readonly Func<CompareError[], bool> bothSpec = errors =>
            errors.Length == 2
            && errors.ContainsError<WrongConfirmed>()
            && errors.ContainsError<WrongAmount>();

        public FixPaymentRateRule(IPaymentRepository paymentRepository)
        {
            _paymentRepository = paymentRepository ?? throw new ArgumentNullException(nameof(paymentRepository));
        }

        public Task<bool> CanProcess(TransactionCompareResult transactionCompareResult, CancellationToken cancellationToken)
        {
            // A result that lacks either side is rejected, whatever its errors.
            if (transactionCompareResult.Source != null && transactionCompareResult.Target != null)
            {
                if (wrongAmount(transactionCompareResult.Errors))
                {
                    return Task.FromResult(true);
                }

                if (bothSpec(transactionCompareResult.Errors))
                {
                    return Task.FromResult(true);
                }
            }

            return Task.FromResult(false);
        }

        public async Task Process(CamtStatement statement, IEnumerable<TransactionCompareResult> results, CancellationToken cancellationToken)
        {
            foreach (var transactionResult in results)
            {
                var pmt = await _paymentRepository.GetPayment(transactionResult.Target.TransactionID, cancellationToken);

                // Only a PaymentRun has its confirmation adjusted; any other payment gets only its
                // amounts changed.
                if (pmt is PaymentRun)
                {
                    var run = pmt as PaymentRun;
                    // Confirmation is switched only when it differs from the source, so a run that
                    // already matches is not confirmed or unconfirmed again.
                    if (run.IsConfirmed && !transactionResult.Source.Confirmed)
                    {
                        run.UnConfirm();
                    }
                    else if (!run.IsConfirmed && transactionResult.Source.Confirmed)
                    {
                        run.Confirm();
                    }
                }

                // Both amounts come from the source and replace the stored values before the save.
                pmt.ChangeAmounts(transactionResult.Source.Amount, transactionResult.Source.AmountFc);

                await _paymentRepository.SavePayment(pmt, cancellationToken);
            }
        }
    }
}
