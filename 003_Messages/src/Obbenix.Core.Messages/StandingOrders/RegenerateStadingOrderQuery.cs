/*
 * Query typed to a StandingOrder whose scalar inputs are all nullable, so an unset value can be
 * told apart from zero or a default enum; it also carries a currency code and invoices.
 */
using System;
using Obbenix.Core.Common.DTO.StandingOrders;
using MediatR;

namespace Obbenix.Core.Messages.StandingOrders
{
	public class RegenerateStadingOrderQuery : IRequestQuery<StandingOrder>
	{
		public Periodicity? Periodicity { get; set; }

		public OrderType? OrderType { get; set; }

		public int? InvoiceCount { get; set; }

		public DateTime? StartDate { get; set; }

		public decimal? Amount { get; set; }

		public decimal? ForeignAmount { get; set; }

		public decimal? ExchangeRate { get; set; }

		public string CurrencyCode { get; set; }

		public StandingOrderInvoice[] Invoices { get; set; }
	}
}
