/*
 * Payload marking the start of one VAT period as an epoch time, scoped by the inherited
 * TenantGuid.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace IxteRio.Messaging.Obbenix
{
    [Description("DTO describing a VAT object.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class VatPeriodMsgDto : IxteRioMsgDtoBase
    {
        /// <summary>
        /// As a long, an omitted start arrives as 0, the epoch origin, which [Required] does not
        /// reject.
        /// </summary>
        [Required]
        [Description("VAT valid since date. The date must be in EPOC format")]
        public long VatPeriodStart { get; set; }
    }
}
