using System;
using System.Linq;
using System.Threading;
using Obbenix.Core.Common.DTO.StandingOrders;
using Obbenix.Core.Domain;
using Obbenix.Core.Domain.Invoices;
using Obbenix.Core.Domain.Shared.ValueObjects;
using Obbenix.Core.Messages.StandingOrders;
using Xunit;

namespace Obbenix.Tests.Core
{
    // Rechnungen eines Dauerauftrags aus einer Vorlage-Rechnung, über MediatR wie im Server
    public class StandingOrderTests
    {
        private static readonly Guid TemplateId = Guid.NewGuid();

        private static StandingOrder Generate(OrderType orderType, Periodicity periodicity, int count, DateTime date, int invoiceNum = 1001, string text = "Miete 1001")
        {
            var data = new TestData();
            data.Invoices.Add(Invoice.Load(TemplateId, PersonRole.Debtor, invoiceNum,
                new PaymentMethod(1, new Account("1020", Currency.Of("CHF"))), "RF18539007547034", date, text,
                AccountingAmountBuilder.Create().WithAmount(100m).OfCurrency("CHF").Build(), AccountingAmountBuilder.Create().WithAmount(100m).OfCurrency("CHF").Build(),
                false, null, false, false, new InvoicePosition[0]));
            var mediator = CoreServices.Create(data.Register);

            var query = new GenerateStandingFromTemaplateOrderQuery { TemplateInvoiceId = TemplateId, OrderType = orderType, Periodicity = periodicity, InvoiceCount = count };
            return mediator.Send(query, CancellationToken.None).GetAwaiter().GetResult();
        }

        [Fact]
        public void Monthly_standing_order_over_a_quarter()
        {
            var order = Generate(OrderType.StandingOrder, Periodicity.P_1M, 3, new DateTime(2024, 1, 31));

            Assert.Equal(new[] { new DateTime(2024, 1, 31), new DateTime(2024, 2, 29), new DateTime(2024, 3, 31) }, order.Invoices.Select(i => i.Date).ToArray());
            Assert.All(order.Invoices, i => Assert.Equal(100m, i.Amount));
            Assert.Equal(TemplateId, order.Invoices[0].InvoiceId);
            Assert.All(order.Invoices.Skip(1), i => Assert.Equal(Guid.Empty, i.InvoiceId));
            Assert.Equal(3, order.Recurrences);
            Assert.Equal(100m, order.Amount);
        }

        [Fact]
        public void Pay_off_splits_the_amount_and_the_last_invoice_takes_the_rest()
        {
            var order = Generate(OrderType.Payoff, Periodicity.P_1M, 3, new DateTime(2024, 1, 15));

            Assert.Equal(new[] { 33.33m, 33.33m, 33.34m }, order.Invoices.Select(i => i.Amount).ToArray());
        }

        [Fact]
        public void Invoices_after_the_last_fiscal_year_are_not_generated()
        {
            var order = Generate(OrderType.StandingOrder, Periodicity.P_3M, 4, new DateTime(2024, 6, 30));

            Assert.Equal(new[] { new DateTime(2024, 6, 30), new DateTime(2024, 9, 30), new DateTime(2024, 12, 30) }, order.Invoices.Select(i => i.Date).ToArray());
        }

        [Fact]
        public void Less_than_one_invoice_is_refused()
        {
            Assert.Throws<DomainException>(() => Generate(OrderType.StandingOrder, Periodicity.P_1M, 0, new DateTime(2024, 1, 31)));
        }

        [Fact]
        public void The_invoice_number_inside_a_date_of_the_text_stays()
        {
            var order = Generate(OrderType.StandingOrder, Periodicity.P_1M, 2, new DateTime(2024, 1, 31), 24, "Miete 24 vom 01.02.2024");

            Assert.All(order.Invoices, i => Assert.EndsWith(" vom 01.02.2024", i.Text));
        }
    }
}
