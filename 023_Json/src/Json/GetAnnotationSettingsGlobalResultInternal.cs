/*
 * Single AnnotationSettingsContract field, null until a value is stored.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetAnnotationSettingsGlobalResultInternal
    {
        public AnnotationSettingsContract GetAnnotationSettingsGlobalResult;

    }
}
