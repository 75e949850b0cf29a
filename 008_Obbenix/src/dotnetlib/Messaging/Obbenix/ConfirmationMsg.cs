using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("Confirmation sent as the answer to a command message, or to a query message that failed.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class ConfirmationMsg : IxteRioMessageBase
    {
        [Required]
        [Description("The ID of the original message which is a 'stringified GUID.")]
        public string OriginalMessageId { get; set; }

        [Description("The type name of the original message.")]
        public string OriginalMessageType { get; set; }

        [Required]
        [Description("True if the original message was processed without error.")]
        public bool Success { get; set; }

        [Description("The kind of error if Success is false.")]
        public BbMessageErrorType ErrorType { get; set; }

        [Description("The error messages if Success is false.")]
        public string[] ErrorMessages { get; set; }
    }
}
