/*
 * Wraps one VendorsResultContract as GetVendorsResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetVendorsResultInternal
    {
         public  VendorsResultContract GetVendorsResult = default(VendorsResultContract);
    }
}
