using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("A position (posting) of an invoice.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class InvoicePositionMsgDto : IxteRioMsgDtoBase
    {
        [Required]
        [Description("The posting account of the position.")]
        public string PostingAccountNumber { get; set; }

        [Description("The text of the position.")]
        public string PostingText { get; set; }

        [Required]
        [Description("The amount without VAT.")]
        public decimal AmountExVat { get; set; }

        [Description("The VAT amount.")]
        public decimal VatAmount { get; set; }

        [Description("The VAT code.")]
        public string VatCode { get; set; }

        [Description("True for a debit position.")]
        public bool IsDebit { get; set; }

        [Description("True if the amount includes the VAT.")]
        public bool IsInclusive { get; set; }
    }
}
