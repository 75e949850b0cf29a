/*
 * Holds one DocumentConvertingContract array, null until a value is stored.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GetDocumentConvertingSettingsResultInternal
    {
        public DocumentConvertingContract[] GetDocumentConvertingSettingsResult;

    }
}
