using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("DTO to create or update an invoice.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class InvoiceUpsertMsgDto : IxteRioMsgDtoBase
    {
        [Required]
        public InvoiceMsgDto Invoice { get; set; }
    }
}
