using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("Query message to retrieve the invoices of a period.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class InvoiceQueryMsgDto : IxteRioMsgDtoBase
    {
        [Description("The beginning of the period as UNIX EPOCH time in UTC.")]
        public long InvoicePeriodStartDate { get; set; }

        [Description("The end of the period as UNIX EPOCH time in UTC.")]
        public long InvoicePeriodEndDate { get; set; }
    }
}
