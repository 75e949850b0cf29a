/*
 * For a transaction already matched to a stored payment, overwrites that payment's date, amounts
 * and, for payment runs, confirmation state with the statement's values. CanProcess accepts a pair
 * only when both sides exist and every error is about amount, confirmation or date. Process then
 * applies the statement values and saves each payment through the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Application.Providers.ClientInfos;
using Obbenix.Core.Application.Repositories;
using Obbenix.Core.Common.Reconciliation;
using Obbenix.Core.Common.Reconciliation.CompareResults;
using Obbenix.Core.Domain.Payments;

namespace Obbenix.Core.Application.Services.CamtReports.Reports.Autoprocess
{
    public class FixPaymentRunRule : IAutoprocessorRule
    {
        private readonly IPaymentRepository _paymentRepository;
        private readonly IClientInfosProvider _clientInfosProvider;
        /// <summary>
        /// Matching uses the exact runtime type, so subclasses of these errors are not counted as
        /// supported.
        /// </summary>
        private readonly Type[] _supportedErrors = { typeof(WrongAmount), typeof(WrongConfirmed), typeof(WrongDate) };

        public FixPaymentRunRule(IPaymentRepository paymentRepository, IClientInfosProvider clientInfosProvider)
        {
            this._paymentRepository = paymentRepository ?? throw new ArgumentNullException(nameof(paymentRepository));
            this._clientInfosProvider = clientInfosProvider ?? throw new ArgumentNullException(nameof(clientInfosProvider));
        }

        public Task<bool> CanProcess(StatementCompareResult statementCompareResult, TransactionCompareResult transactionCompareResult, CancellationToken cancellationToken)
        {
            if (transactionCompareResult.Source != null && transactionCompareResult.Target != null)
                return Task.FromResult(transactionCompareResult.Errors.All(e => _supportedErrors.Contains(e.GetType())));
            else
                return Task.FromResult(false);
        }

        public async Task Process(StatementCompareResult statementCompareResult, IEnumerable<TransactionCompareResult> results, CancellationToken cancellationToken)
        {
            await _clientInfosProvider.Get(cancellationToken);
            foreach (TransactionCompareResult transactionResult in results)
            {
                // The statement transaction's target holds the ID of the payment it was matched
                // to.
                Payment payment = await _paymentRepository.Get(transactionResult.Target.TransactionID, cancellationToken);
                if (payment is PaymentRun run)
                {
                    // Confirmation changes only when the stored state and the statement differ.
                    // Other payment types keep their confirmation state.
                    if (run.IsConfirmed && !transactionResult.Source.Confirmed)
                        run.UnConfirm();
                    else if (!run.IsConfirmed && transactionResult.Source.Confirmed)
                        run.Confirm();
                }
                payment.ChangeDate(transactionResult.Source.Date);
                // Date and amounts are overwritten for every payment type, not only payment runs.
                payment.ChangeAmounts(transactionResult.Source.Amount, transactionResult.Source.AmountFc, true);
                await _paymentRepository.Add(payment, cancellationToken);
            }
        }
    }
}
