/*
 * Holds one AuditLogonContract array; the field is null before assignment.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetAuditLogonEntriesFilteredResultInternal
    {
        public AuditLogonContract[] GetAuditLogonEntriesFilteredResult;

    }
}
