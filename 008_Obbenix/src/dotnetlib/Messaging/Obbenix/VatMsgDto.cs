/*
 * VAT definition payload: a code, a description, flags for inclusive and input tax, and decimal
 * rate values, scoped by the inherited TenantGuid.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace IxteRio.Messaging.Obbenix
{
    [Description("DTO describing a VAT object.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class VatMsgDto : IxteRioMsgDtoBase
    {
        [Required]
        [Description("VAT code identifying a VAT object.")]
        public string Code { get; set; }

        [Description("Human understandable description of the VAT object.")]
        public string Description { get; set; }

        [Required]
        [Description("TODO: TO BE DEFINED, maybe we can remove this..... ")]
        public bool IsInclusive { get; set; }

        [Required]
        [Description("If true it means Vorsteuer...")]
        public bool IsInputTax { get; set; }

        [Required]
        [Description("")]
        public decimal Quote { get; set; }

        /// <summary>
        /// decimal holds rates exactly in base ten, avoiding binary rounding. Because it is a value
        /// type, an omitted rate arrives as 0 despite [Required].
        /// </summary>
        [Required]
        [Description("The one and only VAT rate valid at a specific point of time")]
        public decimal Rate { get; set; }
    }
}
