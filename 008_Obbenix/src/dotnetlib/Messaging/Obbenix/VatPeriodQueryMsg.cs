/*
 * Query envelope for VAT periods. Its payload carries only the inherited tenant, so the request
 * covers every period of that tenant.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace IxteRio.Messaging.Obbenix
{
    [Description("A query message containing a query DTO to return VAT periods currently stored in the accounting system.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class VatPeriodQueryMsg : IxteRioMessageBase
    {
        [Required]
        public VatPeriodQueryMsgDto QueryDto { get; set; }
    }
}
