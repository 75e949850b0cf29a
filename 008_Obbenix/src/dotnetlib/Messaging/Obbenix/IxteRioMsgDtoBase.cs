/*
 * Base for payload DTOs; it gives each derived DTO a TenantGuid that scopes the DTO to one tenant.
 */
namespace IxteRio.Messaging.Obbenix
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public class IxteRioMsgDtoBase
    {
        [System.ComponentModel.Description("The GUID of the tenant (Obbenix client) the DTO belongs to, as a 'stringified GUID.")]
        public string TenantGuid { get; set; }
    }
}
