using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("A payment of an invoice.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class PaymentDetailMsgDto : IxteRioMsgDtoBase
    {
        [Description("The account the payment was posted to.")]
        public string PaymentAccount { get; set; }

        [Description("The paid amount (negative for a credit).")]
        public decimal PaymentAmount { get; set; }

        [Description("The payment date as UNIX EPOCH time in UTC.")]
        public long PaymentDate { get; set; }
    }
}
