using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("DTO to delete a customer.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class CustomerDeleteMsgDto : IxteRioMsgDtoBase
    {
        [Required]
        [Description("The number of the customer to delete.")]
        public string CustomerNumber { get; set; }
    }
}
