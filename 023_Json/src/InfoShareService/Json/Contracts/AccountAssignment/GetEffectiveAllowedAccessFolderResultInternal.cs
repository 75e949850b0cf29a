/*
 * Wraps one EffectiveResultContract in the single field GetEffectiveAllowedAccessFolderResult,
 * which is null until set.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetEffectiveAllowedAccessFolderResultInternal
    {
         public  EffectiveResultContract GetEffectiveAllowedAccessFolderResult = default(EffectiveResultContract);
    }
}
