using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("A query message containing a query DTO to return the payment state of invoices.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class InvoicePaymentsQueryMsg : IxteRioMessageBase
    {
        [Required]
        public InvoicePaymentsQueryMsgDto QueryMsgDto { get; set; }
    }
}
