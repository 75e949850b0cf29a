/*
 * Holds one AnnotationSettingsContract field, which is null until it is assigned.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetAnnotationSettingsForUserResultInternal
    {
        public AnnotationSettingsContract GetAnnotationSettingsForUserResult;

    }
}
