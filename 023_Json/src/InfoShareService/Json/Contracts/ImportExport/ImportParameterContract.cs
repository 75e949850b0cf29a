/*
 * Six bool switches, one per area such as UsersAndGroups or CustomButtons, are all false, so a new
 * instance selects no area.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class ImportParameterContract
    {
         public  bool GlobalSettings = default(bool);
         public  bool UsersAndGroups = default(bool);
         public  bool Folders = default(bool);
         public  bool RemoteFolders = default(bool);
         public  bool ProcessTemplates = default(bool);
         public  bool CustomButtons = default(bool);
    }
}
