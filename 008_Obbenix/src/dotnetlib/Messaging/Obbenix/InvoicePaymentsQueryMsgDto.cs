using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("Query message to retrieve the payment state of invoices.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class InvoicePaymentsQueryMsgDto : IxteRioMsgDtoBase
    {
        [Required]
        [Description("The numbers of the invoices.")]
        public string[] InvoiceNumbers { get; set; }
    }
}
