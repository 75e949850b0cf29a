/*
 * Declares building a StandingOrder from one template invoice, given the order type, the
 * periodicity and how many invoices to produce.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.StandingOrders;

namespace Obbenix.Core.Application.Queries.StandingOrders.Generate
{
    public interface IGenerateStandingOrderFromTemplateUseCase
    {
        Task<StandingOrder> Generate(Guid templateInvoiceId, OrderType orderType, Periodicity periodicity, int invoiceCount, CancellationToken cancellationToken);
    }
}
