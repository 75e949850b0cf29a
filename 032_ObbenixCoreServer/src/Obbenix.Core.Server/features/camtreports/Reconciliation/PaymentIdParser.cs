/*
 * Splits a payment id on hyphens into order number, order date, payment number and transaction
 * number, in that order. Any part that is missing or fails to parse comes back as -1, or as
 * DateTime.MinValue for the date.
 */
using System;
using System.Globalization;


namespace Obbenix.Core.Server.Features.CamtReports.Reconciliation
{
    public class PaymentIdParser : IPaymentIdParser
    {
        public const string dateFromat = "yyyyMMddHHmmssfff";

        public void Parse(string orderId, out int orderNumber, out DateTime orderDate, out int paymentNum, out int transactionNum)
        {
            orderNumber = -1;
            orderDate = DateTime.MinValue;
            paymentNum = -1;
            transactionNum = -1;

            // A null id throws here, while an empty id yields one empty part, so the order number
            // stays -1.
            string[] parts = orderId.Split('-');
            
            if(!int.TryParse(parts[0], out orderNumber))
            {
                // A failed TryParse writes 0, so the -1 marker has to be set again.
                orderNumber = -1;
            }

            if ((parts.Length > 1) && !DateTime.TryParseExact(parts[1], dateFromat, CultureInfo.InvariantCulture, DateTimeStyles.None, out orderDate))
            {
                orderDate = DateTime.MinValue;
            }
            
            if ((parts.Length > 2) && !int.TryParse(parts[2], out  paymentNum))
            {
                paymentNum = -1;
            }

            if ((parts.Length > 3) && !int.TryParse(parts[3], out transactionNum))
            {
                transactionNum = -1;
            }


        }
    }
}
