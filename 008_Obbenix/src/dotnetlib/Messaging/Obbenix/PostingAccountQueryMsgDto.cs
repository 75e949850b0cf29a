/*
 * Defines the posting account types and the query payload that filters accounts by a set of those
 * types within the inherited tenant.
 */
using System.ComponentModel;

namespace IxteRio.Messaging.Obbenix
{
    public enum PostingAccountType
    {
      /// <summary>
      /// All is the zero value, so a default-initialized type reads as all types.
      /// </summary>
      All, 
      Assets, 
      Liabilities, 
      Revenue, 
      Cost
    }
    
    [Description("Query message to retrieve a list of posting accounts matching specific criteria. If no property has a value all posting accounts of the specified tenant must be returned.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class PostingAccountQueryMsgDto : IxteRioMsgDtoBase
    {
        [Description("An array of account types. If not submitted or ALL is specified, return all types.")]
        public PostingAccountType[] AccountTypes { get; set; }
    }
}
