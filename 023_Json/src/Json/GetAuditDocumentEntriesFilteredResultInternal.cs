/*
 * Holds one AuditDocumentContract array, null until it is assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetAuditDocumentEntriesFilteredResultInternal
    {
        public AuditDocumentContract[] GetAuditDocumentEntriesFilteredResult;

    }
}
