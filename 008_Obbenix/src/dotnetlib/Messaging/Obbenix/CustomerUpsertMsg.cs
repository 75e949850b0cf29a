using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("Command message to create or update a customer object.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class CustomerUpsertMsg : IxteRioMessageBase, IBbCmdMessage
    {
        [Required]
        public CustomerUpsertMsgDto UpsertMsgDto { get; set; }

        [Required]
        [Description("The name of the user who created the command.")]
        public string CommandCreator { get; set; }
    }
}
