/*
 * Wraps one ServerInfoContract as the single field GetServerInfoResult, which is initially null.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetServerInfoResultInternal
    {
         public  ServerInfoContract GetServerInfoResult = default(ServerInfoContract);
    }
}
