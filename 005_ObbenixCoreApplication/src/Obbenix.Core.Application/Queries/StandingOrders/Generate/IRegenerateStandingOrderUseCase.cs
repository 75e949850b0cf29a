/*
 * Declares rebuilding a StandingOrder from scheduling and amount values plus the invoices it
 * already has; each scheduling and amount parameter is nullable, and the existing invoices are
 * passed alongside them.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.StandingOrders;

namespace Obbenix.Core.Application.Queries.StandingOrders.Generate
{
    public interface IRegenerateStandingOrderUseCase
    {
        Task<StandingOrder> Generate(OrderType? orderType, Periodicity? periodicity, int? invoiceCount,
            DateTime? startDate, decimal? amount, decimal? foreignAmount, decimal? exchangeRate, string currencyCode,
            StandingOrderInvoice[] existingInvoices, CancellationToken cancellationToken);
    }
}
