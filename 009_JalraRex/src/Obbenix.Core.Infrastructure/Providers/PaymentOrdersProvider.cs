/*
 * Finds the payment run of a payment order detail within the current client's fiscal years. The
 * order is identified by its number and creation date, together with the payment number.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using Obbenix.Core.Application;
using Obbenix.Core.Application.Providers.PaymentOrders;
using Obbenix.Core.Application.Providers.PaymentOrders.DTO;

namespace Obbenix.Core.Infrastructure.Providers
{
    public class PaymentOrdersProvider : IPaymentOrdersProvider
    {
        private readonly ObbenixContext _context;
        private readonly IClientContextAccessor _clientContext;

        public PaymentOrdersProvider(
            ObbenixContext context,
            IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        public async Task<PaymentOrderDetail> GetDetails(int orderNumber, DateTime orderDate, int paymentRunNum, CancellationToken cancellationToken)
        {
            // The client check reaches the client through the order's fiscal year. CreationDate is
            // compared by exact equality, so orderDate must carry the same time part as the stored
            // value to match.
            var paymentOrderDetail = await _context
                .PaymentOrderDetails
                .Where(pod => pod.PaymentOrder.FiscalYear.ClientFID == _clientContext.ClientId &&
                              pod.PaymentNum == paymentRunNum &&
                              pod.PaymentOrder.OrderNum == orderNumber &&
                              pod.PaymentOrder.CreationDate == orderDate)
                .Select(pd => new PaymentOrderDetail
                {
                    PaymentRunId = pd.PaymentRunFID
                })
                .FirstOrDefaultAsync(cancellationToken);

            // FirstOrDefaultAsync yields null when no detail matches, so callers must handle a
            // null result.
            return paymentOrderDetail;
        }
    }
}
