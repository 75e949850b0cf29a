/*
 * Wraps one TranslatedContentsResultContract as GetTranslatedContentsResult, which is null until
 * assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetTranslatedContentsResultInternal
    {
         public  TranslatedContentsResultContract GetTranslatedContentsResult = default(TranslatedContentsResultContract);
    }
}
