using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("A query message containing a query DTO to return specific customer objects.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class CustomerQueryMsg : IxteRioMessageBase
    {
        [Required]
        public CustomerQueryMsgDto QueryMsgDto { get; set; }
    }
}
