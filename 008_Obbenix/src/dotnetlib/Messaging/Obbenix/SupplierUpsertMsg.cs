/*
 * Command envelope for creating or updating a supplier. It carries the payload plus, through
 * IBbCmdMessage, the name of the user who issued the command.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Net.Mail;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("Command message to create or update a supplier object.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class SupplierUpsertMsg : IxteRioMessageBase, IBbCmdMessage
    {
        /// <summary>
        /// The tenant and the supplier data sit inside this DTO, not on the envelope.
        /// </summary>
        [Required]
        public SupplierUpsertMsgDto UpsertMsgDto { get; set; }

        [Required]
        [Description("The name of the user who created the command.")]
        public string CommandCreator { get; set; }
    }
}
