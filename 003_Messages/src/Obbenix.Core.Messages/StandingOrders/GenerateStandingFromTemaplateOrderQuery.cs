/*
 * Query typed to a StandingOrder, taking a template invoice GUID plus periodicity, order type and
 * invoice count.
 */
using System;
using Obbenix.Core.Common.DTO.StandingOrders;
using MediatR;

namespace Obbenix.Core.Messages.StandingOrders
{
	public class GenerateStandingFromTemaplateOrderQuery : IRequestQuery<StandingOrder>
	{
		public Guid TemplateInvoiceId { get; set; }

		public Periodicity Periodicity { get; set; }

		public OrderType OrderType { get; set; }

		public int InvoiceCount { get; set; }
	}
}
