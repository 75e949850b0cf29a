/*
 * Wraps one SchemaStoreContract as GetSchemaStoreResult, which is null until assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetSchemaStoreResultInternal
    {
         public  SchemaStoreContract GetSchemaStoreResult = default(SchemaStoreContract);
    }
}
