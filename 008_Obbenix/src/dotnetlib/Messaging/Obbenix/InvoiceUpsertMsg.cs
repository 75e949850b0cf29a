using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("Command message to create or update an invoice object.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class InvoiceUpsertMsg : IxteRioMessageBase, IBbCmdMessage
    {
        [Required]
        public InvoiceUpsertMsgDto UpsertMsgDto { get; set; }

        [Required]
        [Description("The name of the user who created the command.")]
        public string CommandCreator { get; set; }
    }
}
