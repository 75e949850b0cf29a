/*
 * Wraps a single AdvancedProcessStoreContract field, which is null by default.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetAdvancedProcessStoreResultInternal
    {
        public AdvancedProcessStoreContract GetAdvancedProcessStoreResult;

    }
}
