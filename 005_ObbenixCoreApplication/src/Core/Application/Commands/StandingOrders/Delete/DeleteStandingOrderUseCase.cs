/*
 * Deletes a standing order together with some of its unpaid invoices. The order is read first,
 * because the invoice ids come from its invoice items. Those invoices are loaded next. The order
 * is deleted, and then the selected invoices are deleted.
 */
using Obbenix.Core.Application.Repositories;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Obbenix.Core.Application.Commands.StandingOrders.Delete
{
    public class DeleteStandingOrderUseCase : IDeleteStandingOrderUseCase
    {
        private IStandingOrderRepository _standingOrderRepository;
        private IInvoiceRepository _invoiceRepository;

        public DeleteStandingOrderUseCase(IStandingOrderRepository standingOrderRepository, IInvoiceRepository invoiceRepository)
        {
            _standingOrderRepository = standingOrderRepository;
            _invoiceRepository = invoiceRepository;
        }

        public async Task Delete(int standingOrderId, CancellationToken cancellationToken)
        {
            var standingOrder = await _standingOrderRepository.GetById(standingOrderId, cancellationToken);
            // If GetById returns null, this line throws before anything is deleted.
            var soInvoiceIds = standingOrder.GetInvoiceItems().Select(i => i.InvoiceId).ToArray();
            var invoices = await _invoiceRepository.Get(soInvoiceIds, cancellationToken);
            // Skip(1) drops the first invoice in the order the repository returns them, and only
            // then filters for unpaid ones. For example, [A unpaid, B paid, C unpaid] yields [C].
            var notPaidInvoiceIds = invoices.Skip(1).Where(i => !i.Paid).Select(i => i.Id).ToArray();

            await _standingOrderRepository.Delete(standingOrderId, cancellationToken);
            await _invoiceRepository.Delete(notPaidInvoiceIds, cancellationToken);
        }
    }
}
