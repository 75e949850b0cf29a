/*
 * Wraps one VendorBankDetailsResultContract as GetVendorBankDetailsResult, which is null until
 * assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetVendorBankDetailsResultInternal
    {
         public  VendorBankDetailsResultContract GetVendorBankDetailsResult = default(VendorBankDetailsResultContract);
    }
}
