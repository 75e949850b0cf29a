/*
 * Holds a file id string as GetFileIdFromDocumentResult, which is null by default.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetFileIdFromDocumentResultInternal
    {
         public  string GetFileIdFromDocumentResult = default(string);
    }
}
