/*
 * Tenant query payload; it declares its own TenantGuid instead of inheriting one from
 * IxteRioMsgDtoBase.
 */
using System.ComponentModel;

namespace IxteRio.Messaging.Obbenix
{
    [Description("Query message to retrieve details about one or all tenants. If the TenantGuid is NOT set, the server should send all tenants stored in the platform instance.")]
    public class TenantQueryMsgDto
    {
        [Description("A GUID which is a UNIQUE identifier of a tenant. The GUID is represented as a STRING")]
        public string TenantGuid { get; set; }
    }
}
