/*
 * Holds user config data as one string, which is null by default.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetUserConfigDataResultInternal
    {
         public  string GetUserConfigDataResult = default(string);
    }
}
