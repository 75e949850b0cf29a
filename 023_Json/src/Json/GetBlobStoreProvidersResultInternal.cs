/*
 * Holds one BlobStoreProviderContract array, null until it is set.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetBlobStoreProvidersResultInternal
    {
        public BlobStoreProviderContract[] GetBlobStoreProvidersResult;

    }
}
