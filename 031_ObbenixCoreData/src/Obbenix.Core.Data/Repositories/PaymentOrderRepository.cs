/*
 * Looks up payment order details for the current client and maps the single matching row to a
 * PaymentOrderDetail that carries only its payment run id. The client id from the injected
 * accessor is applied inside the query, so results are limited to orders whose fiscal year belongs
 * to that client.
 */
using Microsoft.EntityFrameworkCore;

using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Obbenix.Core.Server.Domain.PaymentOrders;
using Obbenix.Core.Server.Domain.PaymentOrders.DTO;
using Obbenix.Core.Server.Infrastructure;

namespace Obbenix.Core.Data.Repositories
{
    public class PaymentOrderRepository : IPaymentOrderRepository
    {
        #region Fields

        private readonly ObbenixContext _context;
        private readonly IClientContextAccessor _clientContext;

        #endregion Fields

        #region Constructors

        public PaymentOrderRepository(ObbenixContext context, IClientContextAccessor clientContext)
        {
            _context = context ?? throw new ArgumentNullException(nameof(context));
            _clientContext = clientContext ?? throw new ArgumentNullException(nameof(clientContext));
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Matches on payment number, order number and exact CreationDate, so orderDate must equal
        /// the stored value including time of day. Returns null when nothing matches; with several
        /// matches and no ordering, which one is returned is not fixed.
        /// </summary>
        public async Task<PaymentOrderDetail> GetDetails(int orderNumber, DateTime orderDate, int paymentRunNum, CancellationToken cancellationToken)
        {
            return await _context.PaymentOrderDetails
                .Where(pod => pod.PaymentOrder.FiscalYear.ClientFID == _clientContext.ClientId && pod.PaymentNum == paymentRunNum 
                && pod.PaymentOrder.OrderNum == orderNumber && pod.PaymentOrder.CreationDate == orderDate)
                .Select(pd => new PaymentOrderDetail
                {
                    PaymentRunId = pd.PaymentRunFID,
                })
                .FirstOrDefaultAsync(cancellationToken);
        }

        #endregion Methods
    }
}
