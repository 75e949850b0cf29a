/*
 * Wraps one ServiceTypesResultContract as GetServiceTypesResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetServiceTypesResultInternal
    {
         public  ServiceTypesResultContract GetServiceTypesResult = default(ServiceTypesResultContract);
    }
}
