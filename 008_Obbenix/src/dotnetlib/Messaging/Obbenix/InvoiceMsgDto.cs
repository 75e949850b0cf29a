using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("DTO containing all data about an invoice")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class InvoiceMsgDto : IxteRioMsgDtoBase
    {
        [Required]
        [Description("The invoice number (which is unique within a tenant)")]
        public string InvoiceNumber { get; set; }

        [Required]
        [Description("The number of the customer of the invoice.")]
        public string CustomerNumber { get; set; }

        [Required]
        [Description("The invoice date as UNIX EPOCH time in UTC.")]
        public long InvoiceDate { get; set; }

        [Description("The due date as UNIX EPOCH time in UTC.")]
        public long InvoiceDueDate { get; set; }

        [Description("The text of the invoice.")]
        public string InvoiceText { get; set; }

        [Required]
        [Description("The total amount including VAT.")]
        public decimal InvoiceTotal { get; set; }

        [Description("The code of the payment term.")]
        public string PaymentTermCode { get; set; }

        [Description("The name of the payment method.")]
        public string PayMethodName { get; set; }

        [Description("The payment slip reference (ESR/QR reference).")]
        public string PayslipCode { get; set; }

        [Description("The positions of the invoice.")]
        public InvoicePositionMsgDto[] InvoicePositions { get; set; }
    }
}
