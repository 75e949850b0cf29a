using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("A broadcast message containing information about a state change of a specific object sent to subscribed consumers.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class BankAccountBroadcastMsg : IxteRioMessageBase
    {
        [Required]
        [Description("Date and time of publication of this broadcast message. The date must be set as UNIX EPOCH (Unix time). The consumer may sort incoming broadcasts by this value to update the state of its objects.")]
        public long PublicationDateTime { get; set; }

        [Required]
        public BbBroadcastType BroadcastType { get; set; }

        [Description("Additional information about the information contained in a broadcast message. This is intended to be used in a GUI to inform end-user, it is not machine-readable such as an ENUM.")]
        public string AdditionalInformation { get; set; }

        [Required]
        public BankAccountMsgDto BankAccountMsgDto { get; set; }
    }
}
