using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("DTO to create or update a customer.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class CustomerUpsertMsgDto : IxteRioMsgDtoBase
    {
        [Required]
        public CustomerMsgDto CustomerMsg { get; set; }
    }
}
