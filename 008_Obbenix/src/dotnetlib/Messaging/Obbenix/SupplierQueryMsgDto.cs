/*
 * Supplier query payload; SupplierNumber is its only filter, applied within the tenant given by
 * TenantGuid.
 */
using System.ComponentModel;

namespace IxteRio.Messaging.Obbenix
{
    [Description("DTO containing selection criteria for supplier objects. The server should implement an AND predicate for every property containing a value. If NO properties are provided, the server should return ALL suppliers of a specific tenant.")]
    // ReSharper disable once ClassNeverInstantiated.Global
    // ReSharper disable once UnusedAutoPropertyAccessor.Global
    public class SupplierQueryMsgDto : IxteRioMsgDtoBase
    {
        /// <summary>
        /// When null, no filter applies and the query covers all suppliers of the tenant.
        /// </summary>
        public string SupplierNumber {get;set;}
    }
}
