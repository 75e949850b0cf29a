/*
 * Holds per-store InfoStoreDocumentCountContract entries as an array, which is null until
 * assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetSystemDocumentCountResultInternal
    {
         public  InfoStoreDocumentCountContract[] GetSystemDocumentCountResult = default(InfoStoreDocumentCountContract[]);
    }
}
