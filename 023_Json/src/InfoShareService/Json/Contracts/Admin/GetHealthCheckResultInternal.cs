/*
 * Holds the health check reply as one string, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetHealthCheckResultInternal
    {
         public  string GetHealthCheckResult = default(string);
    }
}
