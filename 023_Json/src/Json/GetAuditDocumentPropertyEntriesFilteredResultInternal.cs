/*
 * Holds one AuditDocumentPropertyContract array, null until a value is stored.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetAuditDocumentPropertyEntriesFilteredResultInternal
    {
        public AuditDocumentPropertyContract[] GetAuditDocumentPropertyEntriesFilteredResult;

    }
}
