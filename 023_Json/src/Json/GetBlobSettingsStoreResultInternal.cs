/*
 * Wraps a single BlobSettingsStoreContract field, which is null by default.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetBlobSettingsStoreResultInternal
    {
        public BlobSettingsStoreContract GetBlobSettingsStoreResult;

    }
}
