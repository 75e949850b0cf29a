/*
 * Holds one EffectiveResultContract as GetEffectiveAllowedAccessResult, which is null until
 * assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetEffectiveAllowedAccessResultInternal
    {
         public  EffectiveResultContract GetEffectiveAllowedAccessResult = default(EffectiveResultContract);
    }
}
