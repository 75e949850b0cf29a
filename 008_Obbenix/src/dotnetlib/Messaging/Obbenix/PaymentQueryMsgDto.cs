/*
 * Query payload for payments, filtered by a date range and an invoice number within the tenant
 * given by the inherited TenantGuid.
 */
using System.ComponentModel;

namespace IxteRio.Messaging.Obbenix
{
    [Description("Query message to retrieve specific payment objects. The server should implement an AND predicate for every property containing a value. If NO properties are provided, the server should return ALL customers of a specific tenant.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class PaymentQueryMsgDto : IxteRioMsgDtoBase
    {
        /// <summary>
        /// Both bounds are non-nullable longs, so an unset bound arrives as 0, the epoch origin,
        /// rather than as null.
        /// </summary>
        [Description("The beginning of a period within which we search for a payment. This date must be set as a UNIX EPOCH time in UTC.")]
        public long PaymentDateStart { get; set; }

        [Description("The end of a period within which we search for a payment. This date must be set as a UNIX EPOCH time in UTC.")]
        public long PaymentDateEnd { get; set; }

        /// <summary>
        /// When left null, it adds no condition to the AND filter.
        /// </summary>
        [Description("The invoice number (which is unique within a tenant)")]
        public string InvoiceNumber { get; set; }
    }
}
