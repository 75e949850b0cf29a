using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("The payment state of an invoice.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class InvoicePaymentsMsgDto : IxteRioMsgDtoBase
    {
        [Required]
        [Description("The invoice number (which is unique within a tenant)")]
        public string InvoiceNumber { get; set; }

        [Description("The open amount of the invoice.")]
        public decimal InvoiceBalance { get; set; }

        [Description("The reminder level of the invoice.")]
        public int ReminderLevel { get; set; }

        [Description("The time of this information as UNIX EPOCH time in UTC.")]
        public long StateInformationDate { get; set; }

        [Description("The payments of the invoice.")]
        public PaymentDetailMsgDto[] PaymentDetail { get; set; }
    }
}
