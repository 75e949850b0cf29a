/*
 * A client-side service that loads, generates, regenerates, saves and deletes standing orders by
 * sending query and command messages. Each call creates its own ObbenixProxyClient and sends with
 * the client GUID of the query manager. Every standing order returned by a query passes through
 * HandleCurrencyForInvoices. That step fills in missing invoice currency codes with the client
 * currency captured at construction and sets the key-currency flag that the invoice grid reads.
 */
using System;
using System.Threading.Tasks;
using Obbenix.Core.Common.DTO.StandingOrders;
using Obbenix.Core.Messages.StandingOrders;
using TelbeNix.Core;
using DradaVel;

namespace PelvaTor
{
    public class StandingOrderService
    {
        private IClientQueryManager _clientManager;
        /// <summary>
        /// Read once in the constructor, so a later change of the client's currency is not seen by
        /// this instance.
        /// </summary>
        private string _currencyCode;

        public StandingOrderService(IClientQueryManager manager)
        {
            _clientManager = manager;
            _currencyCode = _clientManager.Client.CurrencyCode;
        }

        public async Task<StandingOrder> GetStandingOrder(int standingOrderId)
        {
            // An id of zero or less builds a new order locally, with no server call.
            if (standingOrderId > 0)
            {
                var query = new GetStandingOrderQuery
                {
                    StandingOrderId = standingOrderId
                };
                var proxyClient = new ObbenixProxyClient(_clientManager);
                var standingOrder = await proxyClient.Send(_clientManager.ClientGUID, query);
                return HandleCurrencyForInvoices(standingOrder);
            }
            else
            {
                var standingOrder = new StandingOrder
                {
                    Name = "Standing Order",
                    Amount = 0,
                    StartDate = DateTime.Today,
                    Periodicity = Periodicity.P_1M,
                    Recurrences = 12
                };
                // New orders have no invoices, so this only sets Invoices to an empty array.
                return HandleCurrencyForInvoices(standingOrder);
            }
        }

        public async Task<StandingOrder> GenerateStandingOrderFromTemplate(Guid invoiceTemplateId, Periodicity periodicity, OrderType orderType, int invoiceCount)
        {
            var proxyClient = new ObbenixProxyClient(_clientManager);
            // The query type name is used as it stands.
            var query = new GenerateStandingFromTemaplateOrderQuery
            {
                Periodicity = periodicity,
                InvoiceCount = invoiceCount,
                TemplateInvoiceId = invoiceTemplateId,
                OrderType = orderType
            };
            var standingOrder = await proxyClient.Send(_clientManager.ClientGUID, query);
            // Generated invoices get the same currency defaults as loaded ones.
            return HandleCurrencyForInvoices(standingOrder);
        }

        public async Task<StandingOrder> RegenerateStandingOrder(
            StandingOrderInvoice[] invoices, 
            OrderType orderType, 
            Periodicity periodicity, 
            int invoiceCount, 
            DateTime date,
            decimal amount,
            decimal foreignAmount,
            decimal exchangeRate,
            string currencyCode)
        {
            var proxyClient = new ObbenixProxyClient(_clientManager);
            // Passes the current invoices together with new start date, amounts, rate and
            // currency, and returns the standing order built from the reply.
            var query = new RegenerateStadingOrderQuery
            {
                Periodicity = periodicity,
                InvoiceCount = invoiceCount,
                Invoices = invoices,
                OrderType = orderType,
                StartDate = date,
                Amount = amount,
                ForeignAmount = foreignAmount,
                ExchangeRate = exchangeRate,
                CurrencyCode = currencyCode
            };
            var standingOrder = await proxyClient.Send(_clientManager.ClientGUID, query);
            return HandleCurrencyForInvoices(standingOrder);
        }

        public async Task<int> SaveStandingOrder(StandingOrder standingOrder)
        {
            var proxyClient = new ObbenixProxyClient(_clientManager);
            var command = new SaveStandingOrderCommand
            {
                StandingOrder = standingOrder
            };
            // Returns the int produced by the reply to the save command.
            return await proxyClient.Send(_clientManager.ClientGUID, command);
        }

        public async Task<bool> DeleteStandingOrder(int standingOrderId)
        {
            var proxyClient = new ObbenixProxyClient(_clientManager);
            var command = new DeleteStandingOrderCommand
            {
                StandingOrderId = standingOrderId
            };
            bool isOK = true;
            // The callback passed to Send clears isOK and returns true. The method therefore
            // reports false whenever Send invoked that callback.
            await proxyClient.Send(_clientManager.ClientGUID, command, System.Threading.CancellationToken.None, x => { isOK = false; return true; });
            return isOK;
        }

        private StandingOrder HandleCurrencyForInvoices(StandingOrder standingOrder)
        {
            if (standingOrder == null)
                return standingOrder;
            // A null invoice list becomes an empty array, so callers can always iterate it.
            standingOrder.Invoices = (standingOrder.Invoices ?? new StandingOrderInvoice[0]);
            foreach(var invoice in standingOrder.Invoices)
            {
                // An invoice without a currency code takes the client currency and is therefore
                // flagged as key currency. An invoice in any other currency is flagged false.
                if (String.IsNullOrEmpty(invoice.CurrencyCode))
                    invoice.CurrencyCode = _currencyCode;
                invoice.IsKeyCurrency = invoice.CurrencyCode == _currencyCode;
            }
            return standingOrder;
        }

    }
}
