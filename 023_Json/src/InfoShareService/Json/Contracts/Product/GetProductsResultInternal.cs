/*
 * Wraps one ProductsResultContract as GetProductsResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetProductsResultInternal
    {
         public  ProductsResultContract GetProductsResult = default(ProductsResultContract);
    }
}
