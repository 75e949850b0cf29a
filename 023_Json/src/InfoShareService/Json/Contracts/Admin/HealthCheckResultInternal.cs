/*
 * Has the same shape as GetHealthCheckResultInternal, but its field is named HealthCheckResult.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class HealthCheckResultInternal
    {
         public  string HealthCheckResult = default(string);
    }
}
