using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.Reconciliation.CompareResults;

namespace Obbenix.Core.Application.Services.CamtReports.Reports.Autoprocess
{
    // Zahlung ohne Beleg in der Buchhaltung, die zu einer offenen Rechnung passt
    public interface ICreatePaymentRule
    {
        Task<bool> CanProcess(StatementCompareResult statementCompareResult,
            TransactionCompareResult transactionCompareResult, CancellationToken cancellationToken);
    }
}
