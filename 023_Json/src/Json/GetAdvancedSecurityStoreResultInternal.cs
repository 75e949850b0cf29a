/*
 * Holds one AdvancedSecurityStoreContract field, which is null until it is assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetAdvancedSecurityStoreResultInternal
    {
        public AdvancedSecurityStoreContract GetAdvancedSecurityStoreResult;

    }
}
