/*
 * Query envelope pairing the message ids from IxteRioMessageBase with a VatQueryMsgDto payload.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace IxteRio.Messaging.Obbenix
{
    [Description("A query message containing a query DTO to return specific VAT objects.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class VatQueryMsg : IxteRioMessageBase
    {
        [Required]
        public VatQueryMsgDto QueryDto { get; set; }
    }
}
