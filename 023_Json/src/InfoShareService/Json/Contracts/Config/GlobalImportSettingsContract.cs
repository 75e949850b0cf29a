/*
 * Two import switches, ImportTemplateRequired and NeedsClientSideSigning, are both false by
 * default.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class GlobalImportSettingsContract
    {
         public  bool ImportTemplateRequired = default(bool);
         public  bool NeedsClientSideSigning = default(bool);
    }
}
