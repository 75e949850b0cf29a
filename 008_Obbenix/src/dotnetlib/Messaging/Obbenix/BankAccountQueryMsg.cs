using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

// ReSharper disable once CheckNamespace
namespace IxteRio.Messaging.Obbenix
{
    [Description("A query message containing a query DTO to return the bank accounts.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class BankAccountQueryMsg : IxteRioMessageBase
    {
        [Required]
        public BankAccountQueryMsgDto QueryMsg { get; set; }
    }
}
