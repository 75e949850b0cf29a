/*
 * Describes an import template: a Name and ids for the linked property page template, protection
 * domain, info store, signature profile, life cycle and process template. It adds bool switches
 * that all start false.
 */
namespace Com.Priterel.InfoShareService.Json
{
    public class ImportTemplateContract
    {
         public  string Id = default(string);
         public  StringGlobalContract Name;
         public  string PropertyPageTemplateId = default(string);
         public  string ProtectionDomainId = default(string);
         public  string InfoStoreId = default(string);
         public  string SignatureProfileId = default(string);
         public  string LifeCycleId = default(string);
         public  string ProcessTemplateId = default(string);
         /// <summary>
         /// Five CanChange* flags match the ids above, from ProtectionDomainId to
         /// ProcessTemplateId. Properties, Folders and Links have no id field here.
         /// </summary>
         public  bool CanChangeProtectionDomain = default(bool);
         public  bool CanChangeInfoStore = default(bool);
         public  bool CanChangeSignatureProfile = default(bool);
         public  bool CanChangeLifeCycle = default(bool);
         public  bool CanChangeProcessTemplate = default(bool);
         public  bool CanChangeProperties = default(bool);
         public  bool CanChangeFolders = default(bool);
         public  bool CanChangeLinks = default(bool);
         public  bool StartProcessAfterImport = default(bool);
         public  bool DeleteFileAfterImport = default(bool);
    }
}
