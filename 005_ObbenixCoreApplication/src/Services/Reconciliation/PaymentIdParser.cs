using System;
using System.Data.SqlTypes;
using System.Globalization;

namespace Obbenix.Core.Application.Services.CamtReports.Reconciliation
{
    public class PaymentIdParser : IPaymentIdParser
    {
        public const string dateFromat = "yyyyMMddHHmmssfff";

        //parse the format OrderNumber-yyyyMMddHHmmssfff-paymentNum
        public bool Parse(string orderId, out int orderNumber, out DateTime orderDate, out int paymentNum)
        {
            orderNumber = -1;
            orderDate = DateTime.MinValue;
            paymentNum = -1;

            // A null orderId throws here before any check runs.
            string[] ids = orderId.Split('-');
            // Fewer than three parts fails, and any parts after the third are ignored.
            if (ids.Length < 3)
                return false;
            // A non-numeric order number does not fail the parse; it stays -1, so callers must
            // check for it.
            if (int.TryParse(ids[0], out orderNumber) == false)
                orderNumber = -1;
            // The second part must match dateFromat exactly, seventeen digits down to
            // milliseconds, under the invariant culture.
            if (DateTime.TryParseExact(ids[1], dateFromat, CultureInfo.InvariantCulture, DateTimeStyles.None, out orderDate) == false)
                return false;
            // Accepts only dates within SqlDateTime's range, years 1753 through 9999.
            if (orderDate < SqlDateTime.MinValue.Value || orderDate > SqlDateTime.MaxValue.Value)
                return false;
            if (int.TryParse(ids[2], out paymentNum) == false)
                return false;

            return true;
        }
    }
}
