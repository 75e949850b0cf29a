using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("A query message containing a query DTO to return specific payment term objects for a specific tenant.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class PaymentTermQueryMsg : IxteRioMessageBase
    {
        [Required]
        public PaymentTermQueryMsgDto QueryMsg {get;set;}
    }
}
