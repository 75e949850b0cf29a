/*
 * Wraps a single CloudSchemaStoreContract field, which is null by default.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetCloudSchemaStoreResultInternal
    {
        public CloudSchemaStoreContract GetCloudSchemaStoreResult;

    }
}
