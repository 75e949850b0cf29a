/*
 * Returns products with a request result and a HasEditedEntries flag.
 */
namespace Com.Priterel.InfoShareService.Json {
    public class ProductsResultContract{
        public RequestResultContract RequestResult;
        public bool HasEditedEntries;
        public ProductContract[] Products;
    }
}
