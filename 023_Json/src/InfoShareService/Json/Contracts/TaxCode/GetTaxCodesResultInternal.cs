/*
 * Wraps one TaxCodesResultContract as GetTaxCodesResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetTaxCodesResultInternal
    {
         public  TaxCodesResultContract GetTaxCodesResult = default(TaxCodesResultContract);
    }
}
