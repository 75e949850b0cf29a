/*
 * Holds one AuditAdministrationContract array, null until it is assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetAuditAdministrationEntriesFilteredResultInternal
    {
        public AuditAdministrationContract[] GetAuditAdministrationEntriesFilteredResult;

    }
}
