/*
 * Holds the OpenID logoff URL as a plain string, which is null by default.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetOpenIdLogoffUrlResultInternal
    {
         public  string GetOpenIdLogoffUrlResult = default(string);
    }
}
