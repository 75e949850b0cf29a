using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("A query result message containing an array of resulting PaymentMsgDto objects matching the sent query criteria.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class PaymentQueryResultMsg : IxteRioMessageBase
    {
        [Required]
        [Description("The ID of the original message which is a 'stringified GUID.")]
        public string OriginalMessageId { get; set; }

        [Required]
        public PaymentMsgDto[] PaymentResults { get; set; }
    }
}
