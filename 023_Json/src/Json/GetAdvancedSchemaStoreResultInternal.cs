/*
 * Wraps a single AdvancedSchemaStoreContract field, which is null until it is set.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetAdvancedSchemaStoreResultInternal
    {
        public AdvancedSchemaStoreContract GetAdvancedSchemaStoreResult;

    }
}
