using System;
using Obbenix.Core.Domain.Shared.ValueObjects;

namespace Obbenix.Core.Domain.StandingOrders
{
    // Dauerauftrag (jede Rechnung der volle Betrag) oder Abzahlung (Betrag auf die Rechnungen verteilt)
    public class OrderType : ValueObject
    {
        private OrderType(int id)
        {
            Id = id;
        }

        public int Id { get; }

        public static OrderType StandingOrder { get; } = new OrderType(0);
        public static OrderType PayOff { get; } = new OrderType(1);

        public static OrderType OfId(int id) =>
            id == StandingOrder.Id ? StandingOrder : id == PayOff.Id ? PayOff : throw new ArgumentException("Unknown order type", nameof(id));
    }
}
