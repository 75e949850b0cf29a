/*
 * Splits a payment id on '-' into order number, timestamp and payment number. Any parts after the
 * third are ignored. The timestamp must match dateFromat exactly.
 */
using System;
using System.Data.SqlTypes;
using System.Globalization;

namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public class PaymentIdParser : IPaymentIdParser
    {
        public const string dateFromat = "yyyyMMddHHmmssfff";
        public bool Parse(string orderId, out int orderNumber, out DateTime orderDate, out int paymentNum)
        {
            orderNumber = -1;
            orderDate = DateTime.MinValue;
            paymentNum = -1;
            var parts = orderId.Split('-');
            if (parts.Length < 3)
                return false;

            // A non-numeric order number does not fail the parse; it leaves orderNumber at -1
            // while the other parts can still succeed.
            if (!int.TryParse(parts[0], out orderNumber))
                orderNumber = -1;

            if (!DateTime.TryParseExact(parts[1], dateFromat, CultureInfo.InvariantCulture, DateTimeStyles.None, out orderDate))
                  return false;

            // The parsed date must fit the SQL Server datetime range, or the id is rejected.
            if (orderDate < SqlDateTime.MinValue.Value || orderDate > SqlDateTime.MaxValue.Value)
                return false;

            if (!int.TryParse(parts[2], out paymentNum))
                return false;

            return true;
            
        }

        
    }
}
