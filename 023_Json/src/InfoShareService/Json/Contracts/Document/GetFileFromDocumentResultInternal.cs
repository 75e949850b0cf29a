/*
 * Holds GetFileFromDocumentResult as a string, not as a Stream like GetFileResultInternal does.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetFileFromDocumentResultInternal
    {
         public  string GetFileFromDocumentResult = default(string);
    }
}
