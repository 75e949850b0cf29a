/*
 * Holds the server version as a single string, which is null by default.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetServerVersionResultInternal
    {
         public  string GetServerVersionResult = default(string);
    }
}
