using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("DTO containing a payment of an invoice")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class PaymentMsgDto : IxteRioMsgDtoBase
    {
        [Description("The number of the customer or supplier.")]
        public string AccountCode { get; set; }

        [Description("The invoice number (which is unique within a tenant)")]
        public string InvoiceNumber { get; set; }

        [Description("The text of the payment.")]
        public string PaymentText { get; set; }

        [Description("The paid amount.")]
        public decimal PayAmount { get; set; }

        [Description("The written off amount.")]
        public decimal WriteOff { get; set; }

        [Description("The discount.")]
        public decimal Discount { get; set; }
    }
}
