/*
 * Wraps a single AuditConfigurationContract field, which is null by default.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetAuditConfigurationResultInternal
    {
        public AuditConfigurationContract GetAuditConfigurationResult;

    }
}
